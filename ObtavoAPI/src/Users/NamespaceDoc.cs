/*
 * Declares only an empty class in the users namespace, internal by default.
 */
namespace Obtavo.API.Users {
	class NamespaceDoc {
	}
}
