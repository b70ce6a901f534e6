/*
 * Declares a serializable exception that adds no state of its own and passes any message and inner
 * exception straight to System.Exception.
 */
using System;
using System.Runtime.Serialization;

namespace AltaRio.Core.Licensing
{
    [Serializable]
    public class LicenseServerConnectionException : Exception
    {
        public LicenseServerConnectionException()
        {
        }

        public LicenseServerConnectionException(string message) : base(message)
        {
        }

        public LicenseServerConnectionException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data through the base Exception constructor, so
        /// its message and inner exception are restored.
        /// </summary>
        protected LicenseServerConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
