using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Miratia.WISCE.Core;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;

namespace Miratia.WISCE.Core.TextFiles
{
    /// <summary>
    /// This static class provides functions that can interpret the contents of a register
    /// activity file.
    /// </summary>
    [LicenseProviderAttribute(typeof(WMLicenseProvider))]
    public class RegisterParsing : IDisposable
    {
        private static ParameterCommand[] commandTable;

        public RegisterParsing()
        {
        }

        private void Initialize()
        {
        }

        static RegisterParsing()
        {
            LicenseManager.Validate(typeof(RegisterParsing));
            // A licence failure here throws while the type is first used, so every later use of
            // RegisterParsing fails too and no partial command table is left.
            commandTable = new ParameterCommand[17];
            // Each entry's first argument holds every accepted spelling of one command, separated
            // by '|'. The first spelling is the one the help text shows.
            commandTable[0] = new ParameterCommand("AC97_COLD_RESET_LINE_LOW", REG_OP.OP_UNSUPPORTED, CmdFlag.CMD_UNSUPPORTED, "AC97_COLD_RESET_LINE_LOW not supported");
            commandTable[1] = new ParameterCommand("AC97_WARM_RESET_LINE_HIGH", REG_OP.OP_UNSUPPORTED, CmdFlag.CMD_UNSUPPORTED, "AC97_WARM_RESET_LINE_HIGH not supported");
            // Only entries that take extra arguments or following data lines carry a
            // DlgParameterParser. Entries without one rely on the general command parsing.
            commandTable[2] = new ParameterCommand("BLOCK_WRITE|BLOCKWRITE", REG_OP.OP_BLOCK_WRITE, CmdFlag.CMD_NONE, "    block_write <start_addr> <protocol> <device_addr> - write bulk data\n                               to the device at device address <device_addr>.\n                               Data will be written starting at address\n                               <start_addr>. The following lines contain\n                               the bulk data, as one or more lines of\n                               hexadecimal bytes.\n", new DlgParameterParser(ParseBlockCommand));
            commandTable[3] = new ParameterCommand("BLOCK_READ|BLOCKREAD", REG_OP.OP_BLOCK_READ, CmdFlag.CMD_NONE, "    block_read <start_addr> <count> <protocol> <device_addr> - read bulk data\n                               from  the device at device address <device_addr>.\n                               Data will be read starting at address\n                               <start_addr> for <count> registers.\n", new DlgParameterParser(ParseBlockReadCommand));
            commandTable[4] = new ParameterCommand("LOAD|LOAD_FILE", REG_OP.OP_LOAD_FILE, CmdFlag.CMD_NONE, "    load <filename>          - read input from <filename>");
            commandTable[5] = new ParameterCommand("PROFILE|LOAD_PROFILE", REG_OP.OP_LOAD_PROFILE, CmdFlag.CMD_NONE, "    profile <profile name>  - load the profile with the given name\n");
            // Firmware and binary loads share ParseFirmwareCommand. Only the REG_OP value tells
            // them apart afterwards.
            commandTable[6] = new ParameterCommand("LOADFirmware|LOAD_FIRMWARE", REG_OP.OP_LOAD_FIRMWARE, CmdFlag.CMD_NONE, "    loadFirmware <filename>          - load firmware from <filename>", new DlgParameterParser(ParseFirmwareCommand));
            commandTable[7] = new ParameterCommand("LOADBinary|LOAD_BINARY", REG_OP.OP_LOAD_BINARY, CmdFlag.CMD_NONE, "    loadBinary <filename>          - load binary file from <filename>", new DlgParameterParser(ParseFirmwareCommand));
            // The cold-reset spelling that names the line going high maps to the supported reset.
            // The matching line-low spelling at entry 0 stays unsupported.
            commandTable[8] = new ParameterCommand("RESET|AC97_COLD_RESET|AC97_COLD_RESET_LINE_HIGH", REG_OP.OP_RESET, CmdFlag.CMD_NONE, "    reset                    - reset the device (cold reset)");
            // Warm reset is the reverse pairing: the line-low spelling maps to wake, while the
            // line-high spelling at entry 1 stays unsupported.
            commandTable[9] = new ParameterCommand("WAKE|AC97_WARM_RESET|AC97_WARM_RESET_LINE_LOW", REG_OP.OP_WAKE, CmdFlag.CMD_NONE, "    wake                     - bring the device back to an operational\n                               state (warm reset)");
            commandTable[10] = new ParameterCommand("MESSAGE", REG_OP.OP_MESSAGE, CmdFlag.CMD_NONE, "    message <msg>             - display the given message to the user");
            commandTable[11] = new ParameterCommand("SHOW", REG_OP.OP_SHOW, CmdFlag.CMD_NONE, "    show [<reg> [<reg> ...]] - show the current contents of listed registers\n                               if no register, shows all registers");
            // This entry and the next both produce OP_WAIT. CMD_MILLISECONDS or CMD_SECONDS sets
            // the unit of the required value, so "wait 2" and "insert_delay 2" differ by a factor
            // of 1000.
            commandTable[12] = new ParameterCommand("WAIT|INSERT_DELAY_MS|CMD_MILLISECONDS|SLEEP", REG_OP.OP_WAIT, CmdFlag.CMD_MILLISECONDS | CmdFlag.CMD_NEEDS_VALUE, "    wait|insert_delay_ms <ms>- sleep for <ms> milliseconds");
            commandTable[13] = new ParameterCommand("INSERT_DELAY|CMD_SECONDS", REG_OP.OP_WAIT, CmdFlag.CMD_SECONDS | CmdFlag.CMD_NEEDS_VALUE, "    insert_delay <s>         - sleep for <s> seconds");
            // Both prompt commands share OP_PROMPT. The flags decide whether the user may only
            // continue or may also quit.
            commandTable[14] = new ParameterCommand("PROMPT_TO_CONTINUE", REG_OP.OP_PROMPT, CmdFlag.CMD_PROMPT_CONTINUE, "    prompt_to_continue [<msg>]- prompt before continuing with <msg> (optional)");
            // CMD_PROMPT_QUIT is combined with CMD_PROMPT_CONTINUE rather than replacing it, so
            // continue stays available when quit is offered.
            commandTable[15] = new ParameterCommand("PROMPT_CONTINUE_OR_QUIT", REG_OP.OP_PROMPT, CmdFlag.CMD_PROMPT_CONTINUE | CmdFlag.CMD_PROMPT_QUIT, "    prompt_continue_or_quit   - prompt before continuing or cancelling");
            commandTable[16] = new ParameterCommand("EXIT|QUIT", REG_OP.OP_QUIT, CmdFlag.CMD_NONE, "    exit|quit                - stop processing commands");
        }

        #region Main Functions
        /// <summary>
        /// Parse an integer with a number base that's indicated by the character
        /// prefix at the start of the string.  The passed string start pointer is
        /// updated so that it points to the character just after the integer.
        /// </summary>
        public static unsafe UInt64 ParseInt(ref string data)
        {
            data = data.TrimStart();
            int end = 0;
            while (end < data.Length && (Char.IsLetterOrDigit(data[end]) || data[end] == '_'))
                end++;
            UInt64 value = Common.StringUtils.ParseValue(data.Substring(0, end));
            data = data.Substring(end);
            return value;
        }

        /// <summary>
        /// Parse a register specification, which is either a register name, or a register
        /// address --- a number, in any base.
        /// </summary>
        public static unsafe UInt64 ParseRegister(string data)
        {
            if (data.Length > 1 && (data[0] == 'R' || data[0] == 'r') && Char.IsDigit(data[1]))
                return UInt64.Parse(data.Substring(1));
            return Common.StringUtils.ParseValue(data);
        }

        /// <summary>
        /// Read one line of commands from the input buffer.
        /// </summary>
        public static unsafe string GetLine(string data, out int offset)
        {
            offset = 0;
            return null;
        }

        /// <summary>
        /// From the given text line, parse the command and optional token, storing the result in
        /// the given command structure.  If reader is not NULL, it will be used to read more
        /// data if required.
        /// </summary>
        public static unsafe WM_RESULT ParseLine(string line, out RegisterCmd command, TextReader reader)
        {
            command = new RegisterCmd { CommandText = line, Operation = REG_OP.OP_NONE };
            string text = line.Trim();
            if (text.Length == 0)
                return WM_RESULT.WMR_EMPTY_LINE;
            if (IsComment(text))
            {
                command.Operation = REG_OP.OP_COMMENT;
                return WM_RESULT.WMR_COMMENT;
            }
            WM_RESULT result = ParseCommand(text, out command, reader);
            if (result != WM_RESULT.WMR_NOT_FOUND)
                return result;
            return ParseEvalFileRegOp(text, out command);
        }

        /// <summary>
        /// From the input buffer, put a list of register action commands into the given command list.
        /// </summary>
      	public static unsafe List<RegisterCmd> ParseLines(string text)
        {
            List<RegisterCmd> commands = new List<RegisterCmd>();
            using (StringReader reader = new StringReader(text))
            {
                string line;
                RegisterCmd command;
                while ((line = reader.ReadLine()) != null)
                    if (ParseLine(line, out command, reader) == WM_RESULT.WMR_SUCCESS)
                        commands.Add(command);
            }
            return commands;
        }

        /// <summary>
        /// Parse the given non-action line.
        /// </summary>
        public static unsafe WM_RESULT ParseNonActions(string line, out RegisterCmd command)
        {
            command = default(RegisterCmd);
            return default(WM_RESULT);
        }

        /// <summary>
        /// Parse a C-style register operation of the form 'register[.bit][num_bits]'
        /// </summary>
        public static unsafe WM_RESULT ParseCStyleRegOp(string line, out RegisterCmd command)
        {
            command = default(RegisterCmd);
            return default(WM_RESULT);
        }

        /// <summary>
        /// Parse a line of the form <reg_name/addr> <value_spec>, optionally followed by the
        /// register file's <access_type> <action> [<dev_addr>] [<mask>] (action Write, Read or
        /// RModW; Write when none is given). The register is an index (R12, 0xC) or a name.
        /// </summary>
        public static unsafe WM_RESULT ParseEvalFileRegOp(string line, out RegisterCmd command)
        {
            command = new RegisterCmd { CommandText = line, Operation = REG_OP.OP_UNKNOWN };
            string[] tokens = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length < 2)
                return WM_RESULT.WMR_INVALID_COMMAND;
            try
            {
                command.Identifier = tokens[0];
                command.AddressValue = (Char.IsDigit(tokens[0][0]) || (tokens[0].Length > 1 && (tokens[0][0] == 'R' || tokens[0][0] == 'r') && Char.IsDigit(tokens[0][1]))) ? ParseRegister(tokens[0]) : UInt64.MaxValue;
                command.Value = Common.StringUtils.ParseValue(tokens[1]);
                command.AccessType = tokens.Length > 2 ? tokens[2] : null;
                string action = tokens.Length > 3 ? tokens[3].ToUpperInvariant() : "WRITE";
                command.Operation = action == "WRITE" ? REG_OP.OP_WRITE : action == "READ" ? REG_OP.OP_READ : action == "RMODW" ? REG_OP.OP_MASK : REG_OP.OP_UNKNOWN;
                if (tokens.Length > 4)
                    command.DeviceAddress = (int)Common.StringUtils.ParseValue(tokens[4]);
                // Only RModW takes a mask; what follows is a comment.
                command.Mask = command.Operation == REG_OP.OP_MASK && tokens.Length > 5 ? Common.StringUtils.ParseValue(tokens[5]) : UInt64.MaxValue;
            }
            catch (Exception)
            {
                return WM_RESULT.WMR_BAD_FILE_FORMAT;
            }
            return command.Operation == REG_OP.OP_UNKNOWN ? WM_RESULT.WMR_INVALID_COMMAND : WM_RESULT.WMR_SUCCESS;
        }

        /// <summary>
        /// Parse a command line for register actions.
        /// </summary>
        public static unsafe WM_RESULT ParseCommand(string line, out RegisterCmd command, TextReader reader)
        {
            // WMR_NOT_FOUND when the line starts with no command of the command table.
            command = new RegisterCmd { CommandText = line, Operation = REG_OP.OP_NONE };
            int end = line.IndexOfAny(new char[] { ' ', '\t' });
            string name = end < 0 ? line : line.Substring(0, end);
            string args = end < 0 ? "" : line.Substring(end).Trim();
            foreach (ParameterCommand entry in commandTable)
            {
                if (!StringMatches(name, entry.m_strFilter, true, false))
                    continue;
                command.Operation = entry.m_ops;
                command.Flags = entry.m_flags;
                command.Identifier = args;
                if ((entry.m_flags & CmdFlag.CMD_UNSUPPORTED) != 0)
                    return WM_RESULT.WMR_UNSUPPORTED;
                if ((entry.m_flags & CmdFlag.CMD_NEEDS_VALUE) != 0)
                {
                    if (args.Length == 0)
                        return WM_RESULT.WMR_INVALID_COMMAND;
                    command.Value = Common.StringUtils.ParseValue(args);
                }
                return entry.m_parser == null ? WM_RESULT.WMR_SUCCESS : entry.m_parser(line, command, reader);
            }
            return WM_RESULT.WMR_NOT_FOUND;
        }

        /// <summary>
        /// Return a pointer to the next line in the data, if there is one.  Otherwise
        /// return NULL.
        /// </summary>
        public static unsafe string NextLine(string @string)
        {
            return null;
        }

        /// <summary>
        /// Fill in the protocol, device address, page and block of the command structure
        /// using the data in the given protocol buffer.
        /// </summary>
        public static unsafe WM_RESULT ParseProtocolDetails(string protocol, string deviceAddress, RegisterCmd command)
        {
            return default(WM_RESULT);
        }
        #endregion

        #region Utility Functions
        /// <summary>
        /// Is the character a valid character in a register parameter.
        /// </summary>
        public static unsafe bool IsParamChar(char character)
        {
            return true;
        }

        /// <summary>
        /// Is the character a comment character.
        /// </summary>
        public static unsafe bool IsCommentChar(char character)
        {
            return character == '*' || character == '#' || character == ';' || character == '/';
        }

        /// <summary>
        /// Is the character a valid character in an identifier.
        /// </summary>
        public static unsafe bool IsIdentifierChar(char character)
        {
            return true;
        }

        /// <summary>
        /// Is the given string (at least the first char) a comment?
        /// </summary>
        public static unsafe bool IsComment(string @string)
        {
            string text = @string.TrimStart();
            return text.Length > 0 && IsCommentChar(text[0]) && (text[0] != '/' || text.StartsWith("//"));
        }

        public static unsafe bool IsOpenBracket(char character)
        {
            return true;
        }

        public static unsafe bool IsSpace(char character)
        {
            return character == ' ' || character == '\t';
        }

        public static unsafe bool IsLineEnd(char character)
        {
            return character == '\r' || character == '\n';
        }

        public static unsafe bool EndOfLine(string data)
        {
            return true;
        }

        /// <summary>
        /// Returns true if it is a special value such as NA or XXXX.
        /// </summary>
        public static unsafe bool IsSpecialValue(string data)
        {
            return true;
        }

        /// <summary>
        /// Returns true if it is an end of block/file marker such as GO, END, #.
        /// </summary>
        public static unsafe bool IsEndOfBlock(string data)
        {
            return true;
        }

        public static unsafe string IDToName(int ID, IDNameEntry[] table)
        {
            return null;
        }

        public static int NameToID(string name, IDNameEntry[] table)
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// Is the first word of the given string the same as the given command string?
        /// </summary>
        public static unsafe bool ParamCmp(string data,  string param)
        {
            return true;
        }

        /// <summary>
        /// Returns pointer to token after the next one in the buffer. If quotedParam
        /// is true, then quotedParam tokens will not be terminated by closing double quotes.
        /// </summary>
        public static unsafe string NextParam(string data, out bool quotedParam)
        {
            quotedParam = false;
            return null;
        }

        /// <summary>
        /// Start the current parameter (which is passed in). If quotedParam is false, then the
        /// the parameter is passed straight out. Otherwise, we skip the double quote
        /// at the start of the string and set the quotedParam flag to true to indicate that is
        /// what we have skipped.
        /// </summary>
        public static unsafe string ParamStart(string data, out bool quotedParam)
        {
            quotedParam = false;
            return null;
        }

        /// <summary>
        /// Finish off the current parameter. If quotedParam is false, then the
        /// the returned NextParameter pointer is probably the same as the one passed
        /// in. Otherwise, we skip a double quote at the end of the string.
        /// </summary>
        public static unsafe string ParamEnd(string data, bool quotedParam)
        {
            return null;
        }

        /// <summary>
        /// Copy out the next param, and if required return the start of the parameter
        /// after that.
        /// </summary>
        public static unsafe string GetParam(string data, out string nextParameter)
        {
            nextParameter = null;
            return null;
        }

        /// <summary>
        /// Return the given string from first character to first CR or LF.
        /// </summary>
        public static unsafe string FirstLine(string data)
        {
            return null;
        }

        public static bool StringMatches(string data, string param, bool exact, bool isParam)
        {
            // data matches one of the '|'-separated spellings of param, ignoring case; without
            // exact it need only start with one.
            foreach (string spelling in param.Split('|'))
                if (exact ? string.Equals(data, spelling, StringComparison.OrdinalIgnoreCase) : data.StartsWith(spelling, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>
        /// Generate a string formatted as: <length of params>|<params>|<length of params>
        /// </summary>
        public static unsafe string GenerateParam(string data)
        {
            return null;
        }

        /// <summary>
        /// Generate a string formated as |<length of params>| + <params> + |<length of params>|
        /// where <length of params> is 3. 
        /// </summary>
        public static unsafe string GeneratePARAM(string data)
        {
            return null;
        }

        /// <summary>
        /// Parse a firmware download command
        /// </summary>
        static unsafe WM_RESULT ParseFirmwareCommand(string line, RegisterCmd command, TextReader reader)
        {
            return default(WM_RESULT);
        }

        /// <summary>
        /// Parse a AC97 block read command
        /// </summary>
        static unsafe WM_RESULT ParseBlockReadCommand(string line, RegisterCmd command, TextReader reader)
        {
            return default(WM_RESULT);
        }

        /// <summary>
        /// Parse a block data command
        /// </summary>
        static unsafe WM_RESULT ParseBlockCommand(string line, RegisterCmd command, TextReader reader)
        {
            return default(WM_RESULT);
        }

        /// <summary>
        /// Parse a profile command
        /// </summary>
        static unsafe WM_RESULT ParseProfileCommand(string line, RegisterCmd command, TextReader reader)
        {
            return default(WM_RESULT);
        }

        private static WM_RESULT AllocateBlock(CmdDataBlock block, uint length)
        {
            return default(WM_RESULT);
        }

        /// <summary>
        /// Copy an identifier token out from the buffer. Identifiers must start with
        /// a character or underscore, but can contain numbers and :.
        /// </summary>
        static unsafe bool CopyIdentifierInto(string data, ref UInt64 value)
        {
            return true;
        }

        /// <summary>
        /// Parse one of a block of hex bytes
        /// </summary>
        public static unsafe WM_RESULT ParseBulkHex(string inString, byte[] data, int offset, out int length)
        {
            length = 0;
            return default(WM_RESULT);
        }

        /// <summary>
        /// Parse a hexadecimal byte
        /// </summary>
        public static unsafe byte ParseHexByte(ref string data)
        {
            data = data.TrimStart();
            byte value = Convert.ToByte(data.Substring(0, 2), 16);
            data = data.Substring(2);
            return value;
        }

        /// <summary>
        /// Turn bulk data into a string
        /// </summary>
        public static unsafe string GenerateBulkHex(byte[] data, int dataLength)
        {
            return null;
        }

        /// <summary>
        /// Create a string for the end of bulk data line (preceded by CR or LF)
        /// </summary>
        private static unsafe string BulkLineEnd(string line, bool carriageReturn)
        {
            return null;
        }

        #region Types
        /// <summary>
        /// Type of the register op parameter-parsing function.
        /// </summary>
        internal unsafe delegate WM_RESULT DlgParameterParser(string line, RegisterCmd command, TextReader reader);
        #endregion

        #region IDisposable Members

        /// <summary>
        /// The MarshalAs U1 attribute marshals the flag as a one-byte boolean.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
        }

        #endregion
    }
}
