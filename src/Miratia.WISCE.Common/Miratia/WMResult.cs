namespace Miratia
{
    /// <summary>
    /// This class is responsible for handling result codes for the Miratia Audio Middleware 
    /// </summary>
    public class WMResult
    {
        #region Methods
        /// <summary>
        /// Macro for detection of failed operations.
        /// </summary>
        /// <returns>Returns FALSE if the result code is a negative else TRUE;</returns>
        public static bool WM_SUCCEEDED(WM_RESULT r)
        {
            if (r >= WM_RESULT.WMR_SUCCESS)
                return true;
            return false;
        }

        /// <summary>
        /// Macro for detection of communication errors.
        /// </summary>
        /// <returns>
        /// Returns TRUE if the result indicates a communication error.  This will be useful for CODEC drivers where
        /// a given operation may be tried using the serial port and fails due to a communication error before being
        /// tried using the I2C interface.
        /// </returns>
        public static bool WM_IS_COMM_ERR(WM_RESULT result)
        {
            if ((result <= WM_RESULT.WMR_BUSY && result >= WM_RESULT.WMR_DEVICE_NOT_PRESENT) ||
                (result <= WM_RESULT.WMR_TIMEOUT && result >= WM_RESULT.WMR_DISCONNECTED))
                return true;
            return false;
        }

        public static bool Succeeded(WM_RESULT r)
        {
            return WM_SUCCEEDED(r);
        }

        public static bool IsCommErr(WM_RESULT r)
        {
            return WM_IS_COMM_ERR(r);
        }

        /// <summary>
        /// Gets the string associated with the result code
        /// </summary>
        /// <param name="r">Result Code to string</param>
        /// <returns>Returns the name of the result code</returns>
        public static string WMResultString(WM_RESULT r)
        {
            return r.ToString();
        }
        #endregion
    }
}
