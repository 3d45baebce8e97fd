using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace FileConverter.Classes
{
    /// <summary>
    /// Description of NoSystemMenuException.
    /// </summary>
    [Serializable]
    public class NoSystemMenuException : Exception
    {
        /// <summary>
        /// System menu exceptions.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The SerializationFormatter demand applies to callers of this override. It adds no
            // fields, so only the base Exception data is serialized.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Get the innerexception.
        /// </summary>
        public new Exception InnerException
        {
            //Inner Exception.
            get
            {
                // The new modifier hides the base property, but it returns the same value. Code
                // holding an Exception reference reads the base property directly.
                return base.InnerException;
            }
        }

        /// <summary>
        /// constructor of no system menu exception.
        /// </summary>
        public NoSystemMenuException()
        {
        }

        /// <summary>
        /// system menu exceptions with message.
        /// </summary>
        /// <param name="message">Error message.</param>
        public NoSystemMenuException(string message) : base(message)
        {
        }

        /// <summary>
        /// system menu exceptions with message and innerexception.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Exception details.</param>
        public NoSystemMenuException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// system menu exceptions with serialized info and streaming context.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected NoSystemMenuException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }   
    }
}
