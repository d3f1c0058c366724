/*
 * Exception subclass with no state of its own, thrown bare or wrapping a cause.
 */
using System;

namespace Covi.Features.AnonymousProfile
{
    public class AnonymousSignInException : Exception
    {
        public AnonymousSignInException()
        {
        }

        /// <summary>
        /// Both arguments go unchanged to Exception, keeping the cause in InnerException.
        /// </summary>
        public AnonymousSignInException(string message, Exception innerException) : base(message, innerException)
        {
        }

    }
}
