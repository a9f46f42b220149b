/*
 * Directory user storage that also lets subclasses change a password, given the old one.
 */
using System.DirectoryServices.Protocols;
using Obtavo.Util;
using Obtavo.Auth;
using Obtavo.Config3;

namespace Obtavo.Storage
{
	public abstract class ChangePasswordStorage : DirectoryUserStorage
	{
		public abstract bool ChangePassword(string username, string oldPassword, string newPassword);
    }
}
