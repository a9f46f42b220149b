/*
 * Sealed exception for RADIUS parse and communication failures, optionally wrapping the underlying
 * cause.
 */
using System;

namespace Obtavo.Radius.Protocol
{
    public sealed class RadiusException : ApplicationException
    {

        public RadiusException(String message)
            : base(message)
        {
        }

        public RadiusException(String message, Exception exception)
            : base(message, exception)
        {
        }
    }
}
