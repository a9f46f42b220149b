/*
 * Contract for a user store: check a password, look up a user or one of their attributes, and run
 * a self-test.
 */
using System;
using Obtavo.Plugin;
using Obtavo.API.Base;

namespace Obtavo.Storage
{
	public abstract class UserStorage
	{
        public abstract void Authenticate(String username, String password);

        public abstract UserObject GetUser(String username);

        public abstract string GetUserAttributeValue(String username, String attributeName);

        public abstract void Test();
	}
}
