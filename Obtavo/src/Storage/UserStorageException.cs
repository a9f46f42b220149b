/*
 * Exception carrying a Code that classifies a user storage failure; the code is ERROR unless a
 * constructor sets another. GetCode returns it, and ToString renders the code, the message and any
 * inner exception.
 */
using System;
using Obtavo.Storage;

namespace Obtavo.Storage
{
	public class UserStorageException : Exception
	{
        private Code innerCode = Code.ERROR;

        public UserStorageException(Code code)
            : base("")
        {
            this.innerCode = code;
        }

        public UserStorageException(Code code, string message)
            : base(message)
        {
            this.innerCode = code;
        }

        public UserStorageException(Code code, string message, Exception inner)
            : base(message, inner)
        {
            this.innerCode = code;
        }

        public Code GetCode()
        {
            return this.innerCode;
        }

        /// <summary>
        /// Gives, for example, UserStorageException(UNKNOWN_USER, "msg"), or with an inner
        /// exception UserStorageException(ERROR, "x") Inner:System.IO.IOException("y").
        /// </summary>
        public override string ToString()
        {
            return GetType().Name + "(" + GetCode() + ", \"" + Message
                + (InnerException != null ? 
                    "\") Inner:" + InnerException.GetType().FullName + "(\""
                    + InnerException.Message + "\")" : "\")");
        }

        /// <summary>
        /// The first four members take the implicit values 0 to 3; account codes start at 20.
        /// </summary>
        public enum Code 
        {
            UNKNOWN_USER,
            MULTIPLE_USERS,
            WRONG_USER_PASSWORD,
            MISSING_USER_ATTRIBUTE,
            ERROR = 5,
            ACCOUNT_DISABLED = 20,
            ACCOUNT_LOCKEDOUT = 21,
            ACCOUNT_EXPIRED = 22,
            MUST_CHANGE_PWD = 23,
            PWD_EXPIRES_WHEN = 24,
        }
    }
}
