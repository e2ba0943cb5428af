/*
 * Loads and saves a driver file laid out as a header block followed by data blocks, where a block
 * in the NAME region is held apart as UserDefinedName. LoadDriverFile and SaveDriverFile open the
 * file, pass the stream to ReadFromFile or WriteToFile, turn exceptions into WM_RESULT codes
 * logged through Logging.InternalError, and close the stream in a finally block. Reading replaces
 * the loaded blocks. Writing emits the header, then the name block, then DataBlocks in list order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Miratia.WISCE.Common
{
    public class DriverFile
    {
        public DriverFile()
        {
            FileName = String.Empty;
            DataBlocks = new List<DriverFileDataBlock>();
            Header = new DriverFileHeaderBlock();
            // Starts null. SaveDriverFile fills it from the path if it is still null, and
            // ReadFromFile sets it only when a NAME-region block is found.
            UserDefinedName = null;
        }

        public String FileName { get; set; }
        public DriverFileHeaderBlock Header { get; set; }
        public DriverFileDataBlock UserDefinedName { get; set; }
        public List<DriverFileDataBlock> DataBlocks { get; set; }

        public WM_RESULT LoadDriverFile(string filePath)
        {
            WM_RESULT result = WM_RESULT.WMR_SUCCESS;

            // A missing file returns WMR_FILE_NOT_FOUND before FileName or any loaded block is
            // touched.
            if (!File.Exists(filePath))
            {
                Logging.InternalError("File not found: " + filePath);
                result = WM_RESULT.WMR_FILE_NOT_FOUND;
            }
            else
            {
                // FileName is set before reading, so it holds the new path even when the load then
                // fails.
                this.FileName = filePath;
                BinaryReader reader = null;

                try
                {
                    reader = new BinaryReader(File.Open(filePath, FileMode.Open, FileAccess.Read));
                    // If ReadFromFile throws partway, Header, DataBlocks and UserDefinedName keep
                    // whatever was read before the failure.
                    ReadFromFile(reader);
                }
                catch (EndOfStreamException eose)
                {
                    // Simplest catch, where the file was too small to read out as much as we expected
                    Logging.InternalError("Unexpected end of stream exception: " + eose.ToString());
                    result = WM_RESULT.WMR_BAD_FILE_FORMAT;
                }
                catch (InvalidDataException ide)
                {
                    // Slightly more complicated, where we read some data from the file and don't
                    // like it, probably because the file is not vaild in some way.
                    Logging.InternalError("Unexpected invalid data exception: " + ide.ToString());
                    result = WM_RESULT.WMR_BAD_FILE_FORMAT;
                }
                catch (ObjectDisposedException ode)
                {
                    // From the docs this is a programming bug, because we're closing the binary reader prematurely.
                    Logging.InternalError("BinaryReader was disposed prematurely: " + ode.ToString());
                    result = WM_RESULT.WMR_READ_FAILED;
                }
                catch (IOException ioe)
                {
                    // Some kind of read failure, most likely
                    if (null == reader)
                    {
                        // A null reader means File.Open or the BinaryReader constructor threw, so
                        // the IOException is reported as an open failure. Otherwise it happened
                        // while reading.
                        Logging.InternalError("Unable to open file: " + ioe.ToString());
                        result = WM_RESULT.WMR_OPEN_FAILED;
                    }
                    else
                    {
                        Logging.InternalError("Unable to read driver format file: " + ioe.ToString());
                        result = WM_RESULT.WMR_READ_FAILED;
                    }
                }
                catch (Exception e)
                {
                    Logging.InternalError("Unexpected exception: " + e.ToString());
                    result = WM_RESULT.WMR_FAILURE;
                }
                finally
                {
                    // Runs on success and on every handled failure. Closing the reader also closes
                    // the FileStream it wraps.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Saves the driver format file out to the given file.
        /// </summary>
        public WM_RESULT SaveDriverFile(string filePath)
        {
            WM_RESULT result = WM_RESULT.WMR_SUCCESS;

            this.FileName = filePath;
            // A name block is made from the path only when none exists, so a name that was loaded
            // earlier or set by the caller is kept.
            if (this.UserDefinedName == null)
            {
                this.UserDefinedName = new DriverFileDataBlock(filePath);
            }

            BinaryWriter writer = null;
            try
            {
                // FileMode.Create truncates an existing file, so a write that fails can leave it
                // partly written.
                writer = new BinaryWriter(File.Open(filePath, FileMode.Create, FileAccess.Write));
                WriteToFile(writer);
            }
            catch (IOException ioe)
            {
                // A null writer means the file could not be opened, as opposed to a failure during
                // WriteToFile.
                if (writer == null)
                {
                    Logging.InternalError("Unable to open file: " + ioe.Message);
                    result = WM_RESULT.WMR_OPEN_FAILED;
                }
                else
                {
                    Logging.InternalError("Unable to write to driver format file: " + ioe.Message);
                    result = WM_RESULT.WMR_WRITE_FAILED;
                }
            }
            catch (ObjectDisposedException ode)
            {
                // From the docs this is a programming bug, because we're closing the binary writer prematurely.
                Logging.InternalError("BinaryWriter was disposed prematurely: " + ode.Message);
                result = WM_RESULT.WMR_FAILURE;
            }
            catch (System.Security.SecurityException se)
            {
                Logging.InternalError("Insufficient permissions to create file: " + se.Message);
                result = WM_RESULT.WMR_ACCESS_DENIED;
            }
            catch (Exception e)
            {
                Logging.InternalError("Unexpected exception: " + e.Message);
                result = WM_RESULT.WMR_FAILURE;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }

            return result;
        }

        private void WriteToFile(BinaryWriter writer)
        {
            // The header has to come first because ReadFromFile reads it before looking at any
            // block.
            this.Header.WriteToFile(writer);

            if (this.UserDefinedName != null)
            {
                this.UserDefinedName.WriteToFile(writer);
            }

            foreach (DriverFileDataBlock block in this.DataBlocks)
            {
                block.WriteToFile(writer);
            }
        }

        private void ReadFromFile(BinaryReader reader)
        {
            this.Header.ReadFromFile(reader);

            // Clearing after the header is read means a reload replaces the earlier blocks instead
            // of appending to them.
            this.DataBlocks.Clear();
            this.UserDefinedName = null;

            // The loop ends only because each DriverFileDataBlock(reader) advances the stream
            // position. A block cut short by end of file surfaces as EndOfStreamException and is
            // reported as WMR_BAD_FILE_FORMAT.
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                DriverFileDataBlock block = new DriverFileDataBlock(reader);

                if (DSPMemoryRegionType.NAME == block.Region)
                {
                    // Only the first NAME block is kept. Later ones are dropped, and each drop is
                    // logged through InternalError, which also increments the shared error count.
                    if (this.UserDefinedName == null)
                    {
                        this.UserDefinedName = block; 
                    }
                    else
                    {
                        Logging.InternalError("Ignoring unexpected extra UserDefinedName block.");
                    }
                }
                else
                {
                    // Non-NAME blocks keep their file order, which WriteToFile reproduces on save.
                    this.DataBlocks.Add(block);
                }
            }
        }
    }
}
