/*
 * Handles an exception a view caught and cannot pass on: it is written to the program's log.
 */
using System;

namespace Miratia.WISCE.UI
{
    public static class ErrorHelper
    {
        public static void HandleException(Exception exception)
        {
            Miratia.WISCE.Logging.Error(exception.GetType().Name + ": " + exception.Message);
        }
    }
}
