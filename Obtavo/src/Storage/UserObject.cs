/*
 * Serializable per-user record combining directory identity with login state. It holds lock and
 * time-lock counters, timestamps, a challenge state, pre-ordered one-time passwords and cached
 * OATH tokens. Times are kept as tick counts in which 0 means never set, and are exposed as
 * DateTime properties. Clearing Locked cascades into TimeLocked and resets the failure counters,
 * and setting State stamps its creation time. Serialization skips the directory attributes and the
 * error message.
 */
using System;
using System.Collections.Concurrent;
using System.Collections;

using log4net;
using log4net.Config;

using Obtavo.Security;
using Obtavo.Config3;

namespace Obtavo.Storage
{
    [Serializable()]
	public class UserObject
    {
        private string username;
        private string distinguishedName = "";
        /// <summary>
        /// Set true only by the directory constructor or the Bound setter; the parameterless and
        /// error constructors leave it false.
        /// </summary>
        private bool bound = false;

        private string userStorageName = "";

        /// <summary>
        /// 0 means the user has not been stored; IsInStorage tests exactly this.
        /// </summary>
        private long createTime = 0;

        private int failedLogins = 0;
        private int timelockedLogins = 0;
        private bool timelocked = false;
        private bool locked = false;
        private bool disabled = false;
        private long lastLoginTime = 0;
        private long lastFailedTime = 0;

        private string[] preorderedOtps = null;
        private long preorderedTime = 0;

        private string state = null;
        private long stateCreateTime = 0;

        [NonSerialized()]
        private Hashtable attributes = null;

        //Cached tokens
		private OATHSettings[] oathSettings = new OATHSettings[0];

        public UserObject()
        {
            // Just allow access to members.
        }

        /// <summary>
        /// Lowercases the username, so username must not be null; the Username setter, by contrast,
        /// stores values as given.
        /// </summary>
        public UserObject(String username, String path
            , String userStorageName
			, Hashtable attributes)
		{
            this.username = username.ToLower();
            this.distinguishedName = path;
            this.userStorageName = userStorageName;
            this.attributes = attributes;
            this.bound = true;
        }

        [NonSerialized()]
        private string errorMessage = "";

        /// <summary>
        /// Builds an unbound placeholder that carries only the error text; username stays null.
        /// </summary>
        public UserObject(String errorMessage)
        {
            this.errorMessage = errorMessage;
        }

        public bool Bound
        {
            get { return bound; }
            set { bound = value; }
        }

        public string UserStorageName
        {
            get { return userStorageName; }
            set { userStorageName = value; }
        }

        public String[] PreorderedOTPs
        {
            get { return preorderedOtps; }
            set { preorderedOtps = value; }
        }

        /// <summary>
        /// An unset time reads as new DateTime(0), which is DateTime.MinValue, because 0 ticks is
        /// the "never" marker; the other DateTime properties behave the same way.
        /// </summary>
        public DateTime PreorderedTime
        {
            get { return new DateTime(preorderedTime); }
            set { preorderedTime = value.Ticks; }
        }

        public String Username
        {
            get { return username; }
            set { username = value; }
        }

        public string DistinguishedName
        {
            get { return distinguishedName; }
            set { distinguishedName = value; }
        }

        public DateTime LastLogin
        {
            get { return new DateTime(lastLoginTime); }
            set { lastLoginTime = value.Ticks; }
        }

        public long CreateTime
        {
            set { this.createTime = value;  }
            get { return createTime; }
        }

        public string State
        {
            // Setting a value stamps StateCreateTime with the current local time; setting null
            // resets it to 0.
            set
            {
                this.state = value;
                if (value == null)
                {
                    stateCreateTime = 0;
                }
                else
                {
                    stateCreateTime = DateTime.Now.Ticks;
                }
            }
            get { return state; }
        }

        public DateTime StateCreateTime
        {
            set { stateCreateTime = value.Ticks; }
            get { return new DateTime(stateCreateTime); }
        }

        public DateTime LastFailed
        {
            set { lastFailedTime = value.Ticks; }
            get { return new DateTime(lastFailedTime); }
        }

        public bool Locked
        {
            // Unlocking also clears failedLogins and lastFailedTime, and through TimeLocked it
            // clears timelockedLogins; locking changes nothing else.
            set
            {
                locked = value;
                if (!locked)
                {
                    this.failedLogins = 0;
                    this.lastFailedTime = 0;
                    TimeLocked = false;
                }
            }
            get { return locked; }
        }

        public bool TimeLocked
        {
            // Clearing resets timelockedLogins; setting true leaves it unchanged.
            set
            {
                timelocked = value;
                if (!timelocked)
                {
                    this.timelockedLogins = 0;
                }
            }
            get { return timelocked; }
        }

        public int FailedLogins
        {
            set { this.failedLogins = value; }
            get { return failedLogins; }
        }

        public int TimelockedFailedLogins
        {
            set { this.timelockedLogins = value; }
            get { return timelockedLogins; }
        }

        public bool Disabled
        {
			set { this.disabled = value; }	
            get { return this.disabled; }
        }

        public OATHSettings[] OathSettings
        {
            get { return oathSettings; }
            set { oathSettings = value; }
        }

        public Hashtable Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }

        /// <summary>
        /// Returns null when attributes were never supplied, were skipped by serialization, or lack
        /// the name. A present value must be a string for the cast to succeed.
        /// </summary>
        public string GetCachedAttributeValue(string attributeName)
        {
            if(attributes != null && attributes.Contains(attributeName))
            {
                return (string)attributes[attributeName];
            }
            return null;
        }

        public bool IsBound()
        {
            return this.bound;
        }

        public string ErrorMessage
        {
            set
            {
                errorMessage = value;
            }
            get
            {
                return this.errorMessage;
            }
        }

		public override string ToString()
		{
            return username;
		}

        /// <summary>
        /// Builds a tab-aligned multi-line summary for display. Unset times print N/A, and the
        /// pre-ordered time also prints N/A when no non-null OTP remains. Tokens lists OATH token
        /// names joined by ", ", or N/A when there are none.
        /// </summary>
        public string ToGUIString()
        {
            int usedOtps = 0;
            // Counts only non-null entries.
            for (int i = 0; preorderedOtps != null && i < preorderedOtps.Length; i++ ){
				string otp = preorderedOtps [i];
                if (otp != null){
                     usedOtps++;
                }
            }

            string value = "Username:\t{0}\r\nUser Locks:\t{1}\r\nTime Locks:\t{2}\r\nCreated:\t\t{3}\r\nLast Login:\t{4}\r\nLast Failed:\t{5}\r\nState-less OTP?\t{6}\r\nPre-ordered OTPs:\t{7}\r\nPre-ordered Time:\t{8}\r\nDN:\t\t{9}\r\nOATH Tokens:\t{10}";
            string tokens = "N/A";
            bool first = true;
            // OathSettings must not be null here; it defaults to an empty array.
            foreach (OATHSettings os in this.OathSettings)
            {
                if (first) { first = false; tokens = os.Name; }
                else { tokens = tokens + ", " + os.Name; }
            }
            return String.Format(value, new Object[] { username, failedLogins, timelockedLogins,
                createTime == 0 ? "N/A" : new DateTime(createTime).ToString(),
                lastLoginTime == 0 ? "N/A" : new DateTime(lastLoginTime).ToString(),
                lastFailedTime == 0 ? "N/A" : new DateTime(lastFailedTime).ToString(),
                state != null,
                usedOtps,
                preorderedTime == 0 || usedOtps == 0 ? "N/A" : new DateTime(preorderedTime).ToString(),
                distinguishedName, tokens});
        }

        /// <summary>
        /// Stamps the current local time in ticks, which makes IsInStorage true.
        /// </summary>
        internal void SetCreateTime()
        {
            createTime = DateTime.Now.Ticks;
        }

        public bool IsInStorage()
        {
            return this.createTime != 0;
        }
    }
}
