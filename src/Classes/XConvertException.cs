using System;
using System.Runtime.Serialization;

namespace FileConverter.Classes
{
    /// <summary>
    /// The exception of the File Converter program; its handlers log it through
    /// XConvertUtilityClass.LogErrors.
    /// </summary>
    [Serializable]
    public class XConvertException : Exception
    {
        /// <summary>
        /// constructor of the File Converter exception.
        /// </summary>
        public XConvertException()
        {
        }

        /// <summary>
        /// File Converter exception with message.
        /// </summary>
        /// <param name="message">Error message.</param>
        public XConvertException(string message) : base(message)
        {
        }

        /// <summary>
        /// File Converter exception with message and innerexception.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Exception details.</param>
        public XConvertException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// File Converter exception with serialized info and streaming context.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected XConvertException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
