// Stand-in for IxridexLib.Function.AppError, the maker's holder of the last error.
using System;

namespace IxridexLib.Function
{
    public static class AppError
    {
        private static Exception exception;

        public static string Message { get; set; }

        /// <summary>
        /// Setting it also sets Message to the exception's message.
        /// </summary>
        public static Exception Exception
        {
            get { return exception; }
            set
            {
                exception = value;
                Message = value == null ? null : value.Message;
            }
        }
    }
}
