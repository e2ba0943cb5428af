/*
 * Reads or writes a whole file as bytes without letting exceptions escape. A failure is reported
 * through a formatted message in the ref string, with null or false as the return value. On
 * success errorMessage is left unchanged.
 */
using System;
using System.IO;

namespace Miratia.WISCE.Common
{
    public class FileUtils
    {
        #region Constant definitions

        // Message text.
        private const string INVALID_READ_FILE = "Unable to find file \"{0}\"";
        private const string INVALID_WRITE_FILE = "Unable to open file \"{0}\"";
        private const string READ_IO_ERROR = "Unable to read data from file \"{0}\"";
        private const string WRITE_IO_ERROR = "Unable to write data to file \"{0}\"";
        private const string ACCESS_ERROR = "Unable to access file \"{0}\"";
        #endregion

        /// <summary>
        /// Returns the full file contents, or null after setting errorMessage if the read fails.
        /// </summary>
        public static byte[] ReadData(string fileName, ref string errorMessage)
        {
            try
            {
                return File.ReadAllBytes( fileName );
            }
            catch ( Exception e )
            {
                // Path and argument errors are tested before IOException because
                // DirectoryNotFoundException, FileNotFoundException and PathTooLongException
                // derive from IOException. Any other exception, such as
                // UnauthorizedAccessException, gets the generic access message.
                if ( ( e is ArgumentException ) ||
                     ( e is ArgumentNullException ) ||
                     ( e is PathTooLongException ) ||
                     ( e is DirectoryNotFoundException ) ||
                     ( e is FileNotFoundException ) ||
                     ( e is NotSupportedException )
                    )
                {
                    errorMessage = string.Format( INVALID_READ_FILE, fileName );
                }
                else if ( e is IOException )
                {
                    errorMessage = string.Format( READ_IO_ERROR, fileName );
                }
                else
                {
                    errorMessage = string.Format( ACCESS_ERROR, fileName );
                }
            }

            return null;
        }

        public static bool WriteData( string fileName, byte[] data, ref string errorMessage )
        {
            try
            {
                // FileMode.Create makes a new file or truncates an existing one. A null data array
                // makes BinaryWriter.Write throw ArgumentNullException, which is reported with the
                // open-file message.
                using ( FileStream fStream = new FileStream( fileName, FileMode.Create, FileAccess.Write ) )
                {
                    using ( BinaryWriter bStream = new BinaryWriter( fStream ) )
                    {
                        bStream.Write( data );
                        bStream.Close();
                    }
                }
                return true;
            }
            catch ( Exception e )
            {
                // Uses the same classification order as ReadData, but with the write-side
                // messages.
                if ( ( e is ArgumentException ) ||
                     ( e is ArgumentNullException ) ||
                     ( e is PathTooLongException ) ||
                     ( e is DirectoryNotFoundException ) ||
                     ( e is FileNotFoundException ) ||
                     ( e is NotSupportedException )
                    )
                {
                    errorMessage = string.Format( INVALID_WRITE_FILE, fileName );
                }
                else if ( e is IOException )
                {
                    errorMessage = string.Format( WRITE_IO_ERROR, fileName );
                }
                else
                {
                    errorMessage = string.Format( ACCESS_ERROR, fileName );
                }
            }

            return false;
        }
    }
}
