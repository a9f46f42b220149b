/*
 * Declares only an empty class in the notification namespace, internal by default.
 */
namespace Obtavo.API.Notification {
	class NamespaceDoc {
	}
}
