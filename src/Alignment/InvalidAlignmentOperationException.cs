using System;

namespace Rendario.AppliedMath.Alignment
{
    /// <summary>
    /// Exception thrown by alignment object in case that invalid operation was tried. 
    /// </summary>
    public class InvalidAlignmentOperationException : InvalidOperationException
    {
        /// <summary>
        /// Only the message constructor is public; every throw here gives a reason text.
        /// </summary>
        private InvalidAlignmentOperationException()
            : base()
        { }

        /// <summary>
        /// Creates the exception with an error message.
        /// </summary>
        /// <param name="message">Error Message</param>
        public InvalidAlignmentOperationException(string message)
            : base(message)
        { }

        private InvalidAlignmentOperationException(string message, Exception innerException)
            : base(message, innerException)
        { }

    }
}
