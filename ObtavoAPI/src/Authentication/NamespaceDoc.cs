/*
 * Declares only an empty class in the authentication namespace, internal by default.
 */
namespace Obtavo.API.Authentication {
	class NamespaceDoc {
	}
}
