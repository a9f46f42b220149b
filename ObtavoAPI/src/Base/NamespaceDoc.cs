/*
 * Declares only an empty class in the base plugin namespace, internal by default.
 */
namespace Obtavo.API.Base {
	class NamespaceDoc {
	}
}
