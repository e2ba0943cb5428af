using System;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using Miratia.WISCE.Plugins;
using Miratia.WISCE.Core.Licensing;

namespace Miratia.WISCE.Core.TextFiles 
{
    // We aim to make the overall File reading system appear as synchronous, but this class notifies the caller (e.g. main menu or something else) when loading has completed.
    //
    // We use the normal system of WMBackgroundWorker to do this on a separate thread.
    [LicenseProvider(typeof(WisceLicenseProvider))]
    public class RegisterFile : IDisposable
    {
        /// <summary>
        /// header to write to a text file when saving register changes
        /// </summary>
        public static string regFileHeader = @"*-------------------------------------------------------------------------------
* Northwind Audio device configuration file
* Created by {0} utility version {1} at {2}
*
* Devices on system: 
{3}*-------------------------------------------------------------------------------

*-------------------------------------------------------------------------------
* Register operations have the following format:
*
*      <register> <value> <access_type> <action> [<dev_addr>] [<mask>]
*
* where:
*      <register>      is the register index
*      <value>         is the data value
*      <access_type>   is one of:
*          AC97_16_bit_data
*          3wire_9_bit_data
*          2wire_9_bit_data
*      <action>        is one of
*          Write         - write the given value
*          Read          - documents the value that was read
*          RModW         - read/modify/write
*                          (newval = (currval & ~<mask>) | <value>)
*      <dev_addr>      is the 2wire device address or the SPI chip select
*      <mask>          is the mask for the RModW operation
*
* for example:
*   R12  0x1234  AC97_16_bit_data Write
*     - this would write the hex value 0x1234 to register 12 (decimal)
*       using AC97
*
*   R36  0x1F5   2wire_9_bit_data Write 0x34
*     - this would write the hexadecimal value 0x1F5 to register
*       36 (decimal) on the 2-wire device at address 0x34 (hex)
*
*   0xC  4660    AC97_16_bit_data Write
*   0x24 501     2wire_9_bit_data Write 0x34
*     - these are the same two operations using hexadecimal registers
*       and decimal values
*
* Lines beginning with// are comments and are ignored when processing
* the file.
*
* The register index can be written either in decimal format, prefixed by 'R'
* or in hexadecimal format, prefixed by '0x'.
*
* For 9-bit 2- and 3-wire operations, <value> is the actual 9 bit register
* contents, NOT the 16 bit data word.
*
* Entries in a line can be separated by spaces or tabs. The amount of
* space between each entry does not matter but entries must be arranged
* in the correct order from left to right. A file can be created in a text
* editor (e.g. Notepad), or created in Excel and saved as .txt format
* (tab separated).
*
*-------------------------------------------------------------------------------

* ----- ------ -------------------- ------- --------- ------------------------------
*  REG   DATA         ACCESS        READ OR  DEVICE
* INDEX  VALUE         TYPE          WRITE   ADDRESS  COMMENT (for information only)
* ----- ------ -------------------- ------- --------- ------------------------------";

        /// <summary>
        /// header to write to a text file when saving HDA register changes
        /// </summary>
        public static string HDAFileHeader = @"*-------------------------------------------------------------------------------
* Northwind Audio device configuration file
* Created by {0} utility version {1} at {2}
*
* Devices on system: 
{3}*-------------------------------------------------------------------------------

*-------------------------------------------------------------------------------
* High Definition Audio operations have the following format:
*
*      <node id> <verb id> <data> <action>
*
* where:
*      <node id>       is the node id
*      <verb id>       is the verb id
*      <data>          is the data value
*      <action>        is one of
*          Set         - write the given value
*          Get         - documents the value that was read
*
* for example:
*   0x02  0x00705 0x0034 Set
*     - this would set the hex value 0x34 to the ADC1_POWER_STATE verb
*
*   0x02  0x00F05 0x0033 Get
*     - this would get the hex value 0x33 from the ADC1_POWER_STATE verb
*
*   0x14  0x3A000 0x0004 Set
*     - this would set the hex value 0x04 to the BEEP_AMPLIFIER_GAIN_MUTE_LEFT verb
*
*   0x14  0xBA000 0x0004 Get
*     - this would get the hex value 0x04 from the BEEP_AMPLIFIER_GAIN_MUTE_LEFT verb
*
* Lines beginning with// are comments and are ignored when processing
* the file.
*
* The node id, verb id and payload must be written in hexadecimal format,
* prefixed by '0x'.
*
* Entries in a line can be separated by spaces or tabs. The amount of
* space between each entry does not matter but entries must be arranged
* in the correct order from left to right. A file can be created in a text
* editor (e.g. Notepad), or created in Excel and saved as .txt format
* (tab separated).
*
*-------------------------------------------------------------------------------

* ------ -------- ------- -------- ------------------------------
*  NODE    VERB    DATA    SET OR 
*   ID      ID     VALUE   GET     COMMENT (for information only)
* ------ -------- ------- -------- ------------------------------";

        /// <summary>
        /// Topic name under which text file load notifications are grouped; callers matching on it
        /// must use this exact string.
        /// </summary>
        public static string TextFileTopic = "TextFileLoad";

        /// <summary>
        /// Worker that runs the load off the calling thread so the UI stays responsive while the
        /// caller waits on CompletionEvent.
        /// </summary>
        private WMBackgroundWorker bgThread = null;
        /// <summary>
        /// Starts as null and the shown constructor does not create it, so CompletionEvent returns
        /// null on a freshly built instance.
        /// </summary>
        private ManualResetEvent    completionEvent = null;

        /// <summary>
        /// Set when a load is abandoned part way, so the outcome can be told apart from a normal
        /// finish.
        /// </summary>
        private bool cancelled = false;
        /// <summary>
        /// Holds the outcome of the last load and is read back through LoadResult once
        /// CompletionEvent is signalled; reading it earlier gives the default value.
        /// </summary>
        private Miratia.WM_RESULT result;
        /// <summary>
        /// The device region the file's register operations are applied to.
        /// </summary>
        private DataRegion region;

        static RegisterFile()
        {
            // Validate throws a LicenseException when no valid licence is granted, so the type
            // initialiser fails and every later use of RegisterFile throws
            // TypeInitializationException.
            LicenseManager.Validate(typeof(RegisterFile));
        }

        /// <summary>
        /// Used by the calling process to wait for completion - it will be signalled in all cases.
        /// </summary>
        public ManualResetEvent CompletionEvent
        {
            // Callers should wait on this before reading LoadResult, as the result is only
            // meaningful after the signal.
            get { return completionEvent; }
        }

        /// <summary>
        /// The result status of loading the file: can be used by the caller to determine success or otherwise
        /// </summary>
        public Miratia.WM_RESULT LoadResult
        {
            // Returns the stored status without waiting, so it must not be treated as final until
            // CompletionEvent is set.
            get { return result; }
        }

        public RegisterFile()
        {
        }

        public RegisterFile(DataRegion region)
        {
            this.region = region;
        }
        
        /// <summary>
        /// Start processing a register initialisation file, with filter registers specified
        /// </summary>
        /// <param name="fileName">name of file to be read</param>
        /// <param name="registers">registers to be processed from the file</param>
        /// <returns>result status to indicate whether processing could be started</returns>
        public Miratia.WM_RESULT StartFileProcessing(string fileName, List<ulong> registers)
        {
            // The return value only says whether processing could begin; LoadResult holds the
            // outcome once CompletionEvent is signalled.
            if (!File.Exists(fileName))
                return Miratia.WM_RESULT.WMR_FILE_NOT_FOUND;
            completionEvent = new ManualResetEvent(false);
            bgThread = new WMBackgroundWorker();
            bgThread.DoWork += BgThread_DoWork;
            bgThread.RunWorkerAsync(new PkgBody_RegisterFile(fileName, registers, TextFileTopic));
            return Miratia.WM_RESULT.WMR_SUCCESS;
        }
        
        
        /// <summary>
        /// Start processing a register initialisation file, with no filter registers specified
        /// </summary>
        /// <param name="fileName">name of file to be read</param>
        /// <returns>result status to indicate whether processing could be started</returns>
        public Miratia.WM_RESULT StartFileProcessing(string fileName)
        {
            return StartFileProcessing(fileName, null);
        }

        /// <summary>
        /// Process a string holding the contents of a register initialisation file
        /// </summary>
        /// <param name="fileLines">a string containing the data from a register initialisation file</param>
        /// <returns>result status of the process</returns>
        public Miratia.WM_RESULT ProcessFileString(string fileLines)
        {
            // Takes the file contents already read, so no file name is involved.
            using (StringReader reader = new StringReader(fileLines))
                return LoadFile(null, null, reader);
        }
        
        /// <summary>
        /// This is a helper method to create a simple file out of a specified set of register commands (e.g. for creating startup file).
        /// </summary>
        /// <param name="filename">filename to be written</param>
        /// <param name="commands">commands to be written to the file</param>
        /// <returns>status of the process</returns>
        public static Miratia.WM_RESULT RegWriteCommands(string filename, RegisterCmd[] commands)
        {
            using (StreamWriter file = new StreamWriter(filename))
            {
                WriteFileHeader(file);
                foreach (RegisterCmd command in commands)
                    WriteToFile(file, command);
            }
            return Miratia.WM_RESULT.WMR_SUCCESS;
        }

        /// <summary>
        /// This method dumps all the registers to a given file
        /// </summary>
        /// <param name="fileName">filename to be written</param>
        /// <param name="region">region holding the registers</param>
        /// <returns>status of the process</returns>
        public static Miratia.WM_RESULT RegDumpAllRegisters(String fileName, DataRegion region)
 	    {
 	        return RegWriteCommands(fileName, region.Registers.ConvertAll(e => WriteCommand(region, e)).ToArray());
 	    }

        /// <summary>
        /// This method saves all the register changes to a given file
        /// </summary>
        /// <param name="fileName">filename to be written</param>
        /// <param name="region">region holding the registers</param>
        /// <returns>status of the process</returns>
        public static Miratia.WM_RESULT RegSaveAllChanges(String fileName, DataRegion region)
        {
            // The changed registers are those that no longer hold their default.
            return RegWriteCommands(fileName, region.Registers.FindAll(e => !e.IsDefault).ConvertAll(e => WriteCommand(region, e)).ToArray());
        }

        private static RegisterCmd WriteCommand(DataRegion region, DataElement register)
        {
            return new RegisterCmd { Operation = REG_OP.OP_WRITE, AddressValue = register.Address, Value = register.UserValue, Identifier = register.Name,
                AccessType = region.TransportDevice == null ? "Default" : region.TransportDevice.Protocol.ToString(),
                DeviceAddress = region.TransportDevice == null ? 0 : region.TransportDevice.DeviceAddress };
        }

        /// <summary>
        /// Write the file header to the given file
        /// </summary>
        /// <param name="file">the file to write the header to</param>
        /// <returns>the status of the process</returns>
        public static Miratia.WM_RESULT WriteFileHeader(StreamWriter file)
        {
            // The headers above are String.Format templates: {0} utility name, {1} version, {2}
            // time, {3} device list. {3} sits at the start of a line with no leading '*', so the
            // inserted text supplies its own '*' prefixes and trailing newline.
            System.Reflection.AssemblyName name = typeof(RegisterFile).Assembly.GetName();
            file.WriteLine(string.Format(regFileHeader, name.Name, name.Version, DateTime.Now, ""));
            return Miratia.WM_RESULT.WMR_SUCCESS;
        }

        /// <summary>
        /// Write the contents of a register command to a given file.
        /// </summary>
        /// <param name="file">file to write the contents to - assumed to be one that's appropriate for the device(s)!</param>
        /// <param name="command">command to be written to the file</param>
        /// <returns>success or error</returns>
        public static Miratia.WM_RESULT WriteToFile(StreamWriter file, RegisterCmd command)
        {
            // Writes one command line into an already open writer; the caller owns the writer.
            string action = command.Operation == REG_OP.OP_READ ? "Read" : command.Operation == REG_OP.OP_MASK ? "RModW" : "Write";
            file.WriteLine(string.Format("0x{0:X4} 0x{1:X4} {2} {3} 0x{4:X2}{5}  {6}", command.AddressValue, command.Value, command.AccessType ?? "Default", action,
                command.DeviceAddress, command.Operation == REG_OP.OP_MASK ? string.Format(" 0x{0:X}", command.Mask) : "", command.Identifier));
            return Miratia.WM_RESULT.WMR_SUCCESS;
        }

#region Loading file

        /// <summary>
        /// Validation runs in the static constructor, so a missing licence surfaces the first time
        /// a load package is created.
        /// </summary>
        [LicenseProvider(typeof(WisceLicenseProvider))]
        private class PkgBody_RegisterFile
        {
            /// <summary>
            /// Public fields mirrored by properties below; both routes read and write the same
            /// storage.
            /// </summary>
            public Miratia.WM_RESULT result;
            public string fileName;
            public string textFileSetType;
            public List<ulong> registers;

            static PkgBody_RegisterFile()
            {
                // Throws LicenseException when no licence is granted, making this nested type
                // unusable just like its outer class.
                LicenseManager.Validate(typeof(PkgBody_RegisterFile));
            }

            public PkgBody_RegisterFile(string fileName, List<ulong> registers, string textFileSetType)
            {
                this.fileName = fileName;
                this.registers = registers;
                this.textFileSetType = textFileSetType;
            }

            public Miratia.WM_RESULT Result
            {
                get { return result; }
                set { result = value; }
            }

            public string FileName
            {
                get { return fileName; }
                set { fileName = value; }
            }

            public string TextFileSetType
            {
                get { return textFileSetType; }
                set { textFileSetType = value; }
            }

            public List<ulong> Registers
            {
                get { return registers; }
                set { registers = value; }
            }
        }

        #region load file functions
        /// <summary>
        /// The TextReader is supplied by the caller; the registers list restricts which registers
        /// are taken from the file.
        /// </summary>
        private Miratia.WM_RESULT LoadFile(string fileName, List<ulong> registers, TextReader reader)
        {
            // Applies each register operation of the file to the region (only those on the listed
            // registers when a list is given). The result is the last failure, else success.
            Miratia.WM_RESULT status = Miratia.WM_RESULT.WMR_SUCCESS;
            string line;
            RegisterCmd command;
            while (!cancelled && (line = reader.ReadLine()) != null)
            {
                Miratia.WM_RESULT parsed = RegisterParsing.ParseLine(line, out command, reader);
                if (parsed == Miratia.WM_RESULT.WMR_COMMENT || parsed == Miratia.WM_RESULT.WMR_EMPTY_LINE)
                    continue;
                if (parsed != Miratia.WM_RESULT.WMR_SUCCESS)
                {
                    status = parsed;
                    continue;
                }
                if (command.Operation == REG_OP.OP_QUIT)
                    break;
                if (command.Operation == REG_OP.OP_WAIT)
                {
                    Thread.Sleep((int)((command.Flags & CmdFlag.CMD_SECONDS) != 0 ? command.Value * 1000 : command.Value));
                    continue;
                }
                if (command.Operation != REG_OP.OP_WRITE && command.Operation != REG_OP.OP_READ && command.Operation != REG_OP.OP_MASK)
                    continue;
                DataElement element = command.AddressValue == UInt64.MaxValue ? region.GetElement(command.Identifier) : region.GetElement((uint)command.AddressValue);
                if (element == null)
                {
                    status = Miratia.WM_RESULT.WMR_REG_NOT_PRESENT;
                    continue;
                }
                if (registers != null && !registers.Contains(element.Address))
                    continue;
                if (command.Operation == REG_OP.OP_READ)
                    element.Read(this);
                else
                {
                    ulong value = command.Operation == REG_OP.OP_MASK ? (element.Read(this) & ~command.Mask) | command.Value : command.Value;
                    element.SetValue(this, value);
                    element.Write(this);
                }
                if (element.Status != Miratia.WM_RESULT.WMR_SUCCESS)
                    status = element.Status;
            }
            return status;
        }

        /// <summary>
        /// Overload with no register filter, so every register in the file is taken.
        /// </summary>
        private Miratia.WM_RESULT LoadFile(string fileName, TextReader reader)
        {
            return LoadFile(fileName, null, reader);
        }

        /// <summary>
        /// Always returns true as written, so no file is rejected at this step.
        /// </summary>
        private bool IsValidFile(string fileName, TextReader reader)
        {
            return true;
        }

        private void FinishLoading()
        {}
        #endregion

#region worker thread functions
        /// <summary>
        /// Runs on the worker thread; anything touching UI controls from here must be marshalled
        /// back to the UI thread.
        /// </summary>
        private void BgThread_DoWork(object sender, DoWorkEventArgs e)
        {
            PkgBody_RegisterFile package = (PkgBody_RegisterFile)e.Argument;
            try
            {
                using (StreamReader reader = new StreamReader(package.FileName))
                    result = LoadFile(package.FileName, package.Registers, reader);
            }
            catch (IOException)
            {
                result = Miratia.WM_RESULT.WMR_OPEN_FAILED;
            }
            finally
            {
                completionEvent.Set();
            }
        }
#endregion
#endregion
       #region Disposable pattern

        /// <summary>
        /// Standard dispose pattern: disposing is true from Dispose() and false from a finaliser,
        /// where managed members must not be touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {}
        #region helper functions
        
        private void Initialise()
        {
        }
            

        #region IDisposable members
            
        /// <summary>
        /// Should release the worker and the completion event; callers still waiting on the event
        /// must finish before this is called.
        /// </summary>
        public void Dispose()
        {}

        #endregion

        #endregion
        #endregion
    }
}
