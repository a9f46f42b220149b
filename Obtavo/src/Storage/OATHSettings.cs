/*
 * Holds one OATH token's settings for a user and stays serializable. The secret is stored only
 * encrypted; its decrypted text is cached in a field that serialization skips. The counter
 * remembers the first value it was given. The client platform decides the code scheme: IsHOTP
 * covers eight platforms, IsMTP one, and IsTOTP never holds.
 */
using System;
using System.Xml.Serialization;
using Obtavo.Util;
using log4net;
using log4net.Config;

using Obtavo.Security;
using Obtavo.Config3;

namespace Obtavo.Storage
{
    [Serializable()]
    public class OATHSettings
    {
        private string secret = null;
        [NonSerialized()]
        private string tmpSecret = null; //NOTE: Not persisted, a fix when serializing this class.
        /// <summary>
        /// -1 marks a counter that has never been set; the Counter setter uses it to capture
        /// InitialCounter.
        /// </summary>
        private long counter = -1;
        private long initialCounter = 0;
        private int truncationOffset = 16;
        private bool addChecksum = false;
        private int codeDigits;
        private OATHClientPlatform type = OATHClientPlatform.Hardware;
        private bool disabled = false;
        private long createTime;

        private string name;

        public OATHSettings()
		{
            createTime = DateTime.Now.Ticks;
        }

        /// <summary>
        /// A null or empty stored secret reads as "" without decrypting. Otherwise the first read
        /// decrypts through SecurityHandler and caches the result; after deserialization the cache
        /// is empty, so the next read decrypts again.
        /// </summary>
        public string Secret
        {
            get
            {
                if (String.IsNullOrEmpty(secret))
                {
                    return "";
                }
                if(tmpSecret != null)
                {
                    return tmpSecret;
                }
                tmpSecret = SecurityHandler.Instance().decrypt(secret); return tmpSecret;
            }
            // null is ignored; any other value is cached as plain text and stored encrypted.
            set { if (value != null){ tmpSecret = value;  secret = SecurityHandler.Instance().encrypt(value); } }
        }

        public long Counter
        {
            get { return counter; }
            // Only the first assignment sets InitialCounter: setting 5 and then 9 leaves
            // InitialCounter 5 and Counter 9.
            set {
                if (counter == -1)
                {
                    initialCounter = value;
                }
                this.counter = value; }
        }

        public long InitialCounter
        {
            get { return initialCounter; }
        }

        public int TruncationOffset
        {
            get { return truncationOffset; }
            set { truncationOffset = value; }
        }

        public bool AddChecksum
        {
            get { return addChecksum; }
            set { addChecksum = value; }
        }

        public int CodeDigits
        {
            get { return codeDigits; }
            set { codeDigits = value; }
        }

        public bool Disabled
        {
            get { return disabled; }
            set { disabled = value; }
        }

        /// <summary>
        /// Ticks of the local time taken when the object was constructed.
        /// </summary>
        public DateTime CreateTime
        {
            get { return new DateTime(this.createTime); }
        }

        public OATHClientPlatform ClientPlatform
        {
            // Reading rewrites a stored HardwareOLD to Hardware, so the field is upgraded on first
            // access.
            get {
                if (type == OATHClientPlatform.HardwareOLD)
                {
                    type = OATHClientPlatform.Hardware;
                }
                return type; 
            }
            set { type = value; }
        }


        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Returns Name, which is null until set.
        /// </summary>
        public override String ToString()
        {
            return Name;
        }

        public bool IsHOTP()
        {
            return ClientPlatform == OATHClientPlatform.Java
                || ClientPlatform == OATHClientPlatform.Hardware
                || ClientPlatform == OATHClientPlatform.SymbianS60
                || ClientPlatform == OATHClientPlatform.SymbianUIQ
                || ClientPlatform == OATHClientPlatform.Windows_Mobile
                || ClientPlatform == OATHClientPlatform.WindowsDesktop
                || ClientPlatform == OATHClientPlatform.Android
                || ClientPlatform == OATHClientPlatform.IPhone;
        }
        
        public bool IsMTP()
        {
            return ClientPlatform == OATHClientPlatform.MTP;
        }

        public bool IsTOTP()
        {
            return false;
        }
    }
}
