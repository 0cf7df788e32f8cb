/*
 * Exception that carries an integer error code alongside its message and optional inner exception;
 * the code is 0 when the parameterless constructor is used and can still be set after
 * construction.
 */
using System;

namespace Alerts
{
    internal class ErrorCodeException : Exception
    {
        public int ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        private int errorCode = 0;

        public ErrorCodeException()
        {

        }

        public ErrorCodeException(string message, int errorCode) : base(message)
        {
            this.errorCode = errorCode;
        }

        public ErrorCodeException(string message, int errorCode, Exception innerException) : base(message, innerException)
        {
            this.errorCode = errorCode;
        }
    }
}
