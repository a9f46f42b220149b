using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Web.Services;
using log4net;
using Obtavo.API.Users;
using Obtavo.Plugin;
using Obtavo.Storage;
using Obtavo.Util;

namespace PSIDServer
{
	/// <summary>
	/// The BriroTro ID users (FileStorage, keyed by the lower-cased user name), created from the
	/// directory (LdapUserStorage), and their OATH tokens.
	/// </summary>
	[WebService(Namespace = "http://brirotro.com/ws/user")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	public class UserService : PSIDWebService
	{
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static readonly object sync = new object();
		private const int DefaultWindow = 10;

		private Storage storage = new FileStorage();
		private UserStorage directory = new LdapUserStorage();

		private static string Key(string username)
		{
			return username.ToLower();
		}

		private UserObject Read(string username)
		{
			if (String.IsNullOrEmpty(username))
			{
				return null;
			}
			StorageObject so = storage.Read(Key(username));
			return so == null ? null : (UserObject)so.Object;
		}

		private void Store(UserObject user)
		{
			storage.Update(new StorageObject(Key(user.Username), user.Username, user));
		}

		[WebMethod]
		public User Get(string username)
		{
			return ToUser(Read(username));
		}

		/// <summary>
		/// The directory's user, not stored; null when the directory has no such user.
		/// </summary>
		[WebMethod]
		public User GetStorageUser(string username)
		{
			try
			{
				return ToUser(directory.GetUser(username));
			}
			catch (UserStorageException e) when (e.GetCode() == UserStorageException.Code.UNKNOWN_USER)
			{
				return null;
			}
		}

		[WebMethod]
		public User Create(string username)
		{
			UserObject user;
			try
			{
				user = directory.GetUser(username);
			}
			catch (UserStorageException e) when (e.GetCode() == UserStorageException.Code.UNKNOWN_USER)
			{
				log.Info("Create - not in the directory: " + username);
				return null;
			}
			user.CreateTime = DateTime.Now.Ticks;
			lock (sync)
			{
				storage.Create(new StorageObject(Key(user.Username), user.Username, user));
			}
			AdminLog("User created: " + user.Username + " (" + user.DistinguishedName + ")");
			return ToUser(user);
		}

		/// <summary>
		/// Takes over the locks and Disabled through UserObject's setters, each only when changed
		/// (so unlocking resets the counters and the time lock), and keeps the tokens still named.
		/// </summary>
		[WebMethod]
		public bool Update(User user)
		{
			lock (sync)
			{
				UserObject stored = user == null ? null : Read(user.Username);
				if (stored == null)
				{
					return false;
				}
				if (stored.TimeLocked != user.TimeLocked)
				{
					stored.TimeLocked = user.TimeLocked;
				}
				if (stored.Locked != user.Locked)
				{
					stored.Locked = user.Locked;
				}
				stored.Disabled = user.Disabled;
				List<string> names = new List<string>();
				foreach (UserToken t in user.Tokens ?? new UserToken[0])
				{
					names.Add(t.Name);
				}
				stored.OathSettings = Array.FindAll(stored.OathSettings, os => names.Contains(os.Name));
				Store(stored);
				AdminLog("User updated: " + stored.Username + " (locked: " + stored.Locked + ", time-locked: "
					+ stored.TimeLocked + ", disabled: " + stored.Disabled + ", tokens: " + String.Join(", ", names) + ")");
				return true;
			}
		}

		[WebMethod]
		public bool Delete(User user)
		{
			lock (sync)
			{
				if (user == null || Read(user.Username) == null)
				{
					return false;
				}
				storage.Delete(Key(user.Username));
			}
			AdminLog("User deleted: " + user.Username.ToLower());
			return true;
		}

		/// <summary>
		/// Looks the OTP up from the stored counter over the window (0: 10 codes); on a match the
		/// counter moves past it. Answers starting with "Failed" say it did not work.
		/// </summary>
		[WebMethod]
		public string ResyncToken(string username, string tokenName, string otp, int window)
		{
			if (window <= 0)
			{
				window = DefaultWindow;
			}
			lock (sync)
			{
				UserObject user = Read(username);
				if (user == null)
				{
					return "Failed: unknown user " + username + ".";
				}
				OATHSettings token = Array.Find(user.OathSettings, os => os.Name == tokenName);
				if (token == null)
				{
					return "Failed: " + username + " has no token " + tokenName + ".";
				}
				long counter = Math.Max(token.Counter, 0);
				long found = HOTP.Find(HOTP.FromHex(token.Secret), counter, window, token.CodeDigits,
					token.AddChecksum, token.TruncationOffset, (otp ?? "").Trim());
				if (found < 0)
				{
					return "Failed: the OTP is not one of the next " + window + " codes of " + tokenName + ".";
				}
				token.Counter = found + 1;
				Store(user);
				AdminLog("Token resynced: " + user.Username + " " + tokenName + " (counter " + token.Counter + ")");
				return "Token " + tokenName + " resynchronized (counter " + token.Counter + ").";
			}
		}

		/// <summary>
		/// A new soft token with a random 20-byte secret; the name gets "_2", "_3" ... when the user
		/// has it already. Returns the token's provisioning data, or null for an unknown user.
		/// </summary>
		[WebMethod]
		public string AddUserToken(string username, UserTokenPlatform platform, string name, int codeDigits)
		{
			byte[] seed = new byte[20];
			using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
			{
				rng.GetBytes(seed);
			}
			OATHSettings token = new OATHSettings();
			token.Secret = BitConverter.ToString(seed).Replace("-", "");
			token.Counter = 0;
			token.CodeDigits = codeDigits;
			token.ClientPlatform = ToClientPlatform(platform);
			lock (sync)
			{
				UserObject user = Read(username);
				if (user == null)
				{
					return null;
				}
				token.Name = name;
				for (int i = 2; Array.Exists(user.OathSettings, os => os.Name == token.Name); i++)
				{
					token.Name = name + "_" + i;
				}
				AddToken(user, token);
			}
			return CryptoUtils.CreatePOPPData(seed, token.Counter, token.TruncationOffset, token.CodeDigits, token.AddChecksum);
		}

		/// <summary>
		/// A hardware or MTP token from the OATH token plugin that knows the serial number; false
		/// when none does, the user is unknown or has the token already.
		/// </summary>
		[WebMethod]
		public bool AddUserTokenBySerialNumber(string username, string serialNumber, bool mtp)
		{
			foreach (IOATHTokenPlugin plugin in PluginHandler.Instance().GetOATHTokenPlugins())
			{
				string secret;
				long counter;
				int codeDigits;
				int truncation;
				bool checksum;
				if (!plugin.GetTokenData(serialNumber, out secret, out counter, out codeDigits, out truncation, out checksum))
				{
					continue;
				}
				OATHSettings token = new OATHSettings();
				token.Name = serialNumber;
				token.Secret = secret;
				token.Counter = counter;
				token.CodeDigits = codeDigits;
				token.TruncationOffset = truncation;
				token.AddChecksum = checksum;
				token.ClientPlatform = mtp ? OATHClientPlatform.MTP : OATHClientPlatform.Hardware;
				lock (sync)
				{
					UserObject user = Read(username);
					if (user == null || Array.Exists(user.OathSettings, os => os.Name == serialNumber))
					{
						return false;
					}
					AddToken(user, token);
				}
				return true;
			}
			log.Info("No OATH token plugin knows serial number " + serialNumber);
			return false;
		}

		private void AddToken(UserObject user, OATHSettings token)
		{
			List<OATHSettings> tokens = new List<OATHSettings>(user.OathSettings);
			tokens.Add(token);
			user.OathSettings = tokens.ToArray();
			Store(user);
			AdminLog("Token added: " + user.Username + " " + token.Name + " (" + token.ClientPlatform + ", "
				+ token.CodeDigits + " digits)");
		}

		private static OATHClientPlatform ToClientPlatform(UserTokenPlatform platform)
		{
			return platform == UserTokenPlatform.WindowsMobile ? OATHClientPlatform.Windows_Mobile
				: (OATHClientPlatform)Enum.Parse(typeof(OATHClientPlatform), platform.ToString());
		}

		private static UserTokenPlatform ToUserTokenPlatform(OATHClientPlatform platform)
		{
			return (UserTokenPlatform)Enum.Parse(typeof(UserTokenPlatform), platform.ToString().Replace("_", ""));
		}

		private static User ToUser(UserObject uo)
		{
			if (uo == null)
			{
				return null;
			}
			User user = new User();
			user.Username = uo.Username;
			user.DistinguishedName = uo.DistinguishedName;
			user.CreateTime = uo.CreateTime;
			user.LastLogin = uo.LastLogin.Ticks;
			user.Locked = uo.Locked;
			user.TimeLocked = uo.TimeLocked;
			user.Disabled = uo.Disabled;
			List<UserToken> tokens = new List<UserToken>();
			foreach (OATHSettings os in uo.OathSettings ?? new OATHSettings[0])
			{
				UserToken t = new UserToken();
				t.Name = os.Name;
				t.Platform = ToUserTokenPlatform(os.ClientPlatform);
				tokens.Add(t);
			}
			user.Tokens = tokens.ToArray();
			return user;
		}
	}

	/// <summary>
	/// A user as the web application's proxy reads it; times are DateTime ticks.
	/// </summary>
	public class User
	{
		public string Username { get; set; }

		public string DistinguishedName { get; set; }

		public long CreateTime { get; set; }

		public long LastLogin { get; set; }

		public bool Locked { get; set; }

		public bool TimeLocked { get; set; }

		public bool Disabled { get; set; }

		public UserToken[] Tokens { get; set; }
	}

	public class UserToken
	{
		public string Name { get; set; }

		public UserTokenPlatform Platform { get; set; }
	}

	/// <summary>
	/// OATHClientPlatform's names as the proxy knows them (Windows_Mobile is WindowsMobile).
	/// </summary>
	public enum UserTokenPlatform
	{
		WindowsMobile,
		SymbianUIQ,
		SymbianS60,
		Java,
		MTP,
		Hardware,
		WindowsDesktop,
		HardwareOLD
	}
}
