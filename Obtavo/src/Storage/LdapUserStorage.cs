using System;
using System.Collections;
using System.DirectoryServices;
using System.Reflection;
using System.Text;
using log4net;
using Obtavo.Config3;

namespace Obtavo.Storage
{
	/// <summary>
	/// The directory users, read over LDAP with the configured server, base DN, bind account and
	/// user attribute. The DN comes from the operational attribute entryDN.
	/// </summary>
	public class LdapUserStorage : UserStorage
	{
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private DirectorySettings settings;

		public LdapUserStorage()
			: this(ConfigurationStatic.Instance().Directory)
		{
		}

		public LdapUserStorage(DirectorySettings settings)
		{
			this.settings = settings;
		}

		/// <summary>
		/// The storage name given to the users: the LDAP path of the base DN.
		/// </summary>
		public string Name
		{
			get { return "LDAP://" + settings.Server + "/" + settings.BaseDN; }
		}

		private DirectoryEntry Entry(string dn, string bindDN, string password)
		{
			return new DirectoryEntry("LDAP://" + settings.Server + "/" + dn, bindDN, password, AuthenticationTypes.None);
		}

		/// <summary>
		/// The one entry whose user attribute is the user name, searched with the bind account.
		/// </summary>
		private SearchResult Find(string username, params string[] attributes)
		{
			try
			{
				using (DirectoryEntry root = Entry(settings.BaseDN, settings.BindDN, settings.BindPassword))
				using (DirectorySearcher searcher = new DirectorySearcher(root, "(" + settings.UserAttribute + "=" + Escape(username) + ")", attributes))
				using (SearchResultCollection results = searcher.FindAll())
				{
					if (results.Count == 0)
					{
						throw new UserStorageException(UserStorageException.Code.UNKNOWN_USER, "Unknown user: " + username);
					}
					if (results.Count > 1)
					{
						throw new UserStorageException(UserStorageException.Code.MULTIPLE_USERS, "More than one user: " + username);
					}
					return results[0];
				}
			}
			catch (UserStorageException)
			{
				throw;
			}
			catch (Exception e)
			{
				log.Error("Directory search failed for " + username, e);
				throw new UserStorageException(UserStorageException.Code.ERROR, "Directory search failed: " + e.Message, e);
			}
		}

		/// <summary>
		/// RFC 4515 escapes, so a user name cannot change the filter.
		/// </summary>
		private static string Escape(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in value ?? "")
			{
				if (c == '\\' || c == '*' || c == '(' || c == ')' || c == '\0')
				{
					sb.Append('\\').Append(((int)c).ToString("x2"));
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		private static string First(SearchResult result, string attributeName)
		{
			ResultPropertyValueCollection values = result.Properties[attributeName];
			return values != null && values.Count > 0 ? values[0].ToString() : null;
		}

		/// <summary>
		/// Binds as the user; an empty password is refused before binding, as LDAP would take it
		/// for an anonymous bind.
		/// </summary>
		public override void Authenticate(string username, string password)
		{
			if (String.IsNullOrEmpty(password))
			{
				throw new UserStorageException(UserStorageException.Code.WRONG_USER_PASSWORD, "Empty password for " + username);
			}
			string dn = GetUser(username).DistinguishedName;
			try
			{
				using (DirectoryEntry entry = Entry(dn, dn, password))
				{
					entry.RefreshCache();
				}
			}
			catch (Exception e)
			{
				log.Info("Bind refused for " + dn + ": " + e.Message);
				throw new UserStorageException(UserStorageException.Code.WRONG_USER_PASSWORD, "Bind refused for " + username, e);
			}
		}

		/// <summary>
		/// The user with every attribute but the password, which the bind account may read.
		/// </summary>
		public override UserObject GetUser(string username)
		{
			SearchResult result = Find(username, "*", "entryDN");
			Hashtable attributes = new Hashtable(StringComparer.OrdinalIgnoreCase);
			foreach (string name in result.Properties.PropertyNames)
			{
				if (!name.Equals("userPassword", StringComparison.OrdinalIgnoreCase))
				{
					attributes[name] = First(result, name);
				}
			}
			return new UserObject(username, First(result, "entryDN"), Name, attributes);
		}

		public override string GetUserAttributeValue(string username, string attributeName)
		{
			string value = First(Find(username, attributeName), attributeName);
			if (value == null)
			{
				throw new UserStorageException(UserStorageException.Code.MISSING_USER_ATTRIBUTE, username + " has no " + attributeName);
			}
			return value;
		}

		/// <summary>
		/// Binds with the bind account; throws UserStorageException ERROR when that fails.
		/// </summary>
		public override void Test()
		{
			try
			{
				using (DirectoryEntry entry = Entry(settings.BaseDN, settings.BindDN, settings.BindPassword))
				{
					entry.RefreshCache();
				}
			}
			catch (Exception e)
			{
				throw new UserStorageException(UserStorageException.Code.ERROR, "Directory bind failed: " + e.Message, e);
			}
		}
	}
}
