/*
 * Dispatches one script command to the behaviour chosen for its kind and renders it as text for
 * the history, summary, profile and code views. A CommandHandler instance pairs an operation,
 * title and flags with delegate slots. HandleCommand logs the command and then calls whichever
 * execution delegate is set. The formatter, summary, profile and code slots are filled from the
 * static method families below. The static executors reach the hardware only through
 * PortControlManager and read shared script state from ScriptManager.Instance, such as connect
 * mode, batching and the current chip. A null result from a summary, profile or code formatter
 * means that command contributes no text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.ProfileGeneration;
using Miratia.WISCE.WMP;
using Miratia.WISCE.WMP.Dlg;

namespace Miratia.WISCE.Core.TextFiles
{
    // Delegates used by the command handler
    public delegate WM_RESULT DlgCommandHandlerRegs(RegisterCmd command, CommandHandler handler, List<ulong> registers);
    /// <summary>
    /// Every static Cmd_ executor below matches this no-registers shape except Cmd_LoadFile, which
    /// matches the form above and takes the extra register list.
    /// </summary>
    public delegate WM_RESULT DlgCommandHandlerNoRegs(RegisterCmd command, CommandHandler handler);
    /// <summary>
    /// Writers return a result rather than text so a failed stream write can be reported;
    /// WriteString maps both a null line and an IOException to FAILURE.
    /// </summary>
    public delegate WM_RESULT DlgCommandWriter(RegisterCmd command, CommandHandler handler, StreamWriter writer);
    public delegate string DlgCommandFormatter(RegisterCmd command, CommandHandler handler);
    
    // Each command has a handler with these fields.
    // Note that summary text and generated code are optional - even if the operation succeeds, they may return null
    public class CommandHandler
    {
        #region Fields (8)

        /// <summary>
        /// The constructors normally set only one of the two execution slots. HandleCommand prefers
        /// _cmdHandlerRegs whenever it is non-null, so setting both through Initialise or the
        /// properties leaves the no-registers handler unreachable.
        /// </summary>
        private DlgCommandHandlerRegs _cmdHandlerRegs;
        private DlgCommandHandlerNoRegs _cmdHandlerNoRegs;
        private DlgCommandWriter _cmdWriter;
        private DlgCommandFormatter _cmdFormatter;
        private DlgCommandFormatter _summaryFormatter;
        private DlgCommandFormatter _profileFormatter;
        private DlgCommandWriter _codeWriter;
        private DlgCommandFormatter _codeFormatter;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Stores a handler that takes no register list and nulls the other execution slot, so
        /// HandleCommand always dispatches here.
        /// </summary>
        public CommandHandler(REG_OP command, string title, int flags, DlgCommandHandlerNoRegs handlerFunction, DlgCommandWriter writerFunction, DlgCommandFormatter formatFunction, DlgCommandFormatter summaryfunction, string summary, DlgCommandFormatter profileFunction, DlgCommandWriter codeWriterFunction, DlgCommandFormatter CodeGenerationFunction)
        {
            Operation = command;
            Title = title;
            SummaryText = summary;
            // Negative flag values wrap on the cast to uint; for example, -1 becomes 0xFFFFFFFF
            // with every bit set.
            CommandFlags = (uint)flags;
            _cmdHandlerRegs = null;
            _cmdHandlerNoRegs = handlerFunction;
            _cmdWriter = writerFunction;
            _cmdFormatter = formatFunction;
            _summaryFormatter = summaryfunction;
            _profileFormatter = profileFunction;
            _codeWriter = codeWriterFunction;
            _codeFormatter = CodeGenerationFunction;
        }
        
        /// <summary>
        /// Stores a handler that takes the register list and nulls the no-registers slot, so the
        /// caller's list always reaches this handler.
        /// </summary>
        public CommandHandler(REG_OP command, string title, int flags, DlgCommandHandlerRegs handlerFunction, DlgCommandWriter writerFunction, DlgCommandFormatter formatFunction, DlgCommandFormatter summaryfunction, string summary, DlgCommandFormatter profileFunction, DlgCommandWriter codeWriterFunction, DlgCommandFormatter CodeGenerationFunction)
        {
            Operation = command;
            Title = title;
            SummaryText = summary;
            CommandFlags = (uint)flags;
            _cmdHandlerRegs = handlerFunction;
            _cmdHandlerNoRegs = null;
            _cmdWriter = writerFunction;
            _cmdFormatter = formatFunction;
            _summaryFormatter = summaryfunction;
            _profileFormatter = profileFunction;
            _codeWriter = codeWriterFunction;
            _codeFormatter = CodeGenerationFunction;
        }
        
        /// <summary>
        /// Leaves every delegate null. Initialise or the properties must fill an execution slot
        /// before HandleCommand is called, or dispatch throws NullReferenceException.
        /// </summary>
        public CommandHandler()
        {
            ;
        }

        #endregion Constructors

        #region Methods (2)

        // Public Methods (1) 

        public void Initialise(REG_OP command, string title, int flags, DlgCommandHandlerRegs handlerFunctionRegs, DlgCommandHandlerNoRegs handlerFunctionNoRegs, DlgCommandWriter writerFunction, DlgCommandFormatter formatFunction, DlgCommandFormatter summaryfunction, string summary, DlgCommandFormatter profileFunction, DlgCommandWriter codeWriterFunction, DlgCommandFormatter CodeGenerationFunction)
        {
            Operation = command;
            Title = title;
            SummaryText = summary;
            CommandFlags = (uint)flags;
            _cmdHandlerRegs = handlerFunctionRegs;
            _cmdHandlerNoRegs = handlerFunctionNoRegs;
            _cmdWriter = writerFunction;
            _cmdFormatter = formatFunction;
            _summaryFormatter = summaryfunction;
            _profileFormatter = profileFunction;
            _codeWriter = codeWriterFunction;
            _codeFormatter = CodeGenerationFunction;
        }
    
        /// <summary>
        /// Logging happens first, so an event entry exists even when the handler then fails or
        /// throws. The registers argument is only used when the register-taking slot is set;
        /// no-registers handlers never see it.
        /// </summary>
        public WM_RESULT HandleCommand(RegisterCmd registerCmd, List<ulong> registers)
        {
            // The list is handed to the logger empty; nothing in this method adds to it.
            List<DataElement> targets = new List<DataElement>();     // We deal with an abstract WMP level register description

            // We have an event log entry to generate
            EventLog.LogEvent(registerCmd, targets);

            // If both slots are null, this branch invokes the null no-registers delegate and
            // throws.
            if (_cmdHandlerRegs == null)
            {
                return _cmdHandlerNoRegs(registerCmd, this);
            }
            else
            {
                return _cmdHandlerRegs(registerCmd, this, registers);
            }
        }

        #endregion Methods

        #region Properties (11)

        public REG_OP Operation { get; set; }

        public string Title { get; set; }
        public string SummaryText { get; set; }

        public uint CommandFlags { get; set; }

        public DlgCommandHandlerRegs CommandHandlerRegs
        {
            get { return _cmdHandlerRegs; }
            set { _cmdHandlerRegs = value; }
        }

        public DlgCommandHandlerNoRegs CommandHandlerNoRegs
        {
            get { return _cmdHandlerNoRegs; }
            set { _cmdHandlerNoRegs = value; }
        }

        public DlgCommandWriter CommandWrite
        {
            get { return _cmdWriter; }
            set { _cmdWriter = value; }
        }

        public DlgCommandFormatter CommandFormat
        {
            get { return _cmdFormatter; }
            set { _cmdFormatter = value; }
        }

        public DlgCommandFormatter CommandSummary
        {
            get { return _summaryFormatter; }
            set { _summaryFormatter = value; }
        }

        public DlgCommandFormatter CommandProfile
        {
            get { return _profileFormatter; }
            set { _profileFormatter = value; }
        }
        
        public DlgCommandWriter CommandCodeWrite
        {
            get { return _codeWriter; }
            set { _codeWriter = value; }
        }

        public DlgCommandFormatter CommandCodeGen
        {
            get { return _codeFormatter; }
            set { _codeFormatter = value; }
        }
 
        public static bool AddToHistory
        {
            get
            {
                return true;
            }

            set { ;  }
        }

        #endregion Properties
        
        //------------------------------
        // Held as static
        
        #region Methods (2)
        
        // Public Methods (2) 

        public static WM_RESULT Cmd_RegOp(RegisterCmd command, CommandHandler handler)
        {
            // Offline mode fails before any trace or port activity, so nothing is attempted
            // without a connection.
            if (ScriptManager.Instance.ConnectMode == ConnectMode.OFFLINE)
            {
                return WM_RESULT.FAILURE;
            }
            
            // The trace read/write window is closed before the access, even when the write is then
            // refused below.
            TraceLog.ExitRWWindow();
            // Read-only mode refuses only writes, and with WARNING rather than FAILURE; reads
            // still reach the port. The handler argument is never used, which lets Cmd_LoadFile
            // pass null.
            if (Miratia.WISCE.PDK.PDKManager.IsReadOnly && command.Operation == REG_OP.WRITE)
            {
                return WM_RESULT.WARNING;
            }
            else
            {
                return Miratia.WISCE.WMP.PortControlManager.Instance.Write(command);
            }
        }
    
        public static WM_RESULT Cmd_NoOp(RegisterCmd command, CommandHandler handler)
        {
            return WM_RESULT.SUCCESS;
        }

        public static WM_RESULT Cmd_Unsupported(RegisterCmd command, CommandHandler handler)
        {
            return WM_RESULT.FAILURE;
        }
    
        /// <summary>
        /// The outcome of Reset is not inspected, so this command always reports SUCCESS.
        /// </summary>
        public static WM_RESULT Cmd_Reset(RegisterCmd command, CommandHandler handler)
        {
            Miratia.WISCE.WMP.PortControlManager.Instance.Reset();
            return WM_RESULT.SUCCESS;
        }
    
        public static WM_RESULT Cmd_Wake(RegisterCmd command, CommandHandler handler)
        {
            return WM_RESULT.SUCCESS;
        }

        /// <summary>
        /// MessageBox.Show is modal, so script execution on this thread waits until the user
        /// dismisses the box showing command.Bits.
        /// </summary>
        public static WM_RESULT Cmd_Message(RegisterCmd command, CommandHandler handler)
        {
            MessageBox.Show(command.Bits);
            return WM_RESULT.SUCCESS;
        }
    	

        /// <summary>
        /// Each value becomes its own DATA write to the device type and address held by
        /// PortControlManager, not those in command. The loop stops at the first result that is not
        /// SUCCESS, so a read-only WARNING or an offline FAILURE ends the load early. For example,
        /// with values [a, b, c] where b fails, a is written, b's result is returned and c is never
        /// sent. An empty list returns SUCCESS with no traffic.
        /// </summary>
        public static WM_RESULT Cmd_LoadFile(RegisterCmd command, CommandHandler handler, List<ulong> registers)
        {
            foreach (ulong regVal in registers)
            {
                // Device type and address are read again for every value, and the address is
                // truncated to 16 bits by the cast.
                WM_RESULT result = Cmd_RegOp(RegisterCmd.onDevice((Device)PortControlManager.DeviceType, (UInt16)PortControlManager.DeviceAddress, regVal, REG_ADDRESS_TYPE.DATA, REG_OP.WRITE),null);

                if (result != WM_RESULT.SUCCESS)
                {
                    return result;
                }
            }

            return WM_RESULT.SUCCESS;
        }
    
        public static WM_RESULT Cmd_LoadFirmware(RegisterCmd command, CommandHandler handler)
        {
            List<ulong> registers = new List<ulong>();
            
            // Now load the image
            return Cmd_LoadFile(command, handler, registers);
        }
    
        public static WM_RESULT Cmd_LoadBinary(RegisterCmd command, CommandHandler handler)
        {
            List<ulong> registers = new List<ulong>();

            // Now load the image
            return Cmd_LoadFile(command, handler, registers);
        }
    
        /// <summary>
        /// Uses the first data block in the current chip's scriptData, which must hold at least one
        /// entry or the indexing throws. CmdDataBlock is a class, so passing datalen by reference
        /// lets BlockRead update the length stored in that shared block, and later users of the
        /// block see it.
        /// </summary>
        public static WM_RESULT Cmd_BlockRead(RegisterCmd command, CommandHandler handler)
        {
            CmdDataBlock DataBlock = ScriptManager.Instance.CurrentChip.scriptData[0];

            // read the block
            return Miratia.WISCE.WMP.PortControlManager.Instance.BlockRead(command.DataWidth, DataBlock.data, ref DataBlock.datalen, DataBlock.allocated);
        }

        /// <summary>
        /// Sends datalen bytes from the same first scriptData block that Cmd_BlockRead fills, so
        /// read data can feed a later write without copying.
        /// </summary>
        public static WM_RESULT Cmd_BlockWrite(RegisterCmd command, CommandHandler handler)
        {
            CmdDataBlock DataBlock = ScriptManager.Instance.CurrentChip.scriptData[0];

            // write the block
            return Miratia.WISCE.WMP.PortControlManager.Instance.BlockWrite(command.DataWidth, DataBlock.data, DataBlock.datalen);
        }

        /// <summary>
        /// Reports the command's read data, then opens the show dialog. The report's result is
        /// returned; the dialog does not change it.
        /// </summary>
        public static WM_RESULT Cmd_Show(RegisterCmd command, CommandHandler handler)
        {
            // Create a show block dialog and exit
            
            // Report the read data automatically
            WM_RESULT result = command.ReportResult();

            // The message text is stored before the dialog is opened so the dialog can pick it up
            // when displayed.
            WindowManager.SetMessageData(command.CommandText);
            WindowManager.DisplayWindow(Miratia.WISCE.Core.WindowIdentifier.WM_DLG_SHOW);
            
            return result;
    	}
    
        /// <summary>
        /// The wait length comes from evaluating Identifier as a numeric expression, so expressions
        /// work as well as literals; a result outside the int range makes Convert.ToInt32 throw.
        /// The handler may be null, in which case the dialog gets a null message instead of the
        /// handler's summary text. The command returns whatever the wait window returns.
        /// </summary>
        public static WM_RESULT Cmd_Wait(RegisterCmd command, CommandHandler handler)
        {
    		// Create a wait dialog
    		
    		// Passed to the dialog
    		int duration = Convert.ToInt32(Miratia.WISCE.PDK.PDKManager.EvaluateNumericalExpressionString(command.Identifier));
    
    		// Create the wait dialog
            WindowManager.SetMessageData(handler != null ? handler.SummaryText : null);
    		return WindowManager.CreateWaitWindow(Convert.ToInt32(duration));
    	}
    
    	/// <summary>
    	/// Clears the looping and abort flags and always succeeds. A stop is requested only while a
    	/// parse is running, so an exit outside parsing leaves IsStopping untouched.
    	/// </summary>
    	public static WM_RESULT Cmd_Exit(RegisterCmd command, CommandHandler handler)
        {
            ConsoleView.WriteScriptConsoleIcon(0);

            ScriptManager.Instance.IsLooping = false;
            ScriptManager.Instance.AbortScript = false;

            if(ScriptManager.Instance.IsParsing)
            {
                ScriptManager.Instance.IsStopping = true;
            }

            return WM_RESULT.SUCCESS;
    	}
    
        public static WM_RESULT Cmd_Prompt(RegisterCmd command, CommandHandler handler)
        {
            // Create a show block dialog and exit

            // Report the read data automatically
            WM_RESULT result = command.ReportResult();

            // Same order as Cmd_Show: the read data is reported first and its result returned,
            // then the message is stored before the prompt dialog opens.
            WindowManager.SetMessageData(command.CommandText);
            WindowManager.DisplayWindow(Miratia.WISCE.Core.WindowIdentifier.WM_DLG_PROMPT);

            return result;
    	}
        
        /// <summary>
        /// Writes nothing to the stream and always reports SUCCESS.
        /// </summary>
        public static WM_RESULT Write_Generic(RegisterCmd command, CommandHandler handler, StreamWriter writer)
        {
            return WM_RESULT.SUCCESS;
        }

        #endregion Methods
        
        //---------------------------------------
        // Summary - a summary of the current window is displayed in the summary window. Similar to the fromatter, but
        // from window
        
        #region Methods (2)

        // Public Methods (2) 

        public static string Format_RegOp(RegisterCmd command, CommandHandler handler)
        {
            // This stays null for devices other than DS5000 and GENERIC. String.Format renders
            // null as empty, so such commands show as, for example, "READ()".
            string strIdentifier = null;

            if (command.Device == Device.DS5000 || command.Device == Device.GENERIC)
            {
                // Device attributes aren't stored locally
                DataElement target = null;
                // A register the chip knows is shown by its element name; only unknown registers
                // fall back to the identifier or a built address.
                target = ScriptManager.Instance.CurrentChip.FindElement(command);

                if (target == null)
                {
                    // An explicit identifier wins over any width, page or address formatting.
                    if (command.Identifier != null)
                    {
                        strIdentifier = command.Identifier;
                    }
                    else
                    {
                        // An explicit width of 0 suppresses the width prefix, and an unspecified
                        // width defaults to 16. For example, no width, page 2 and AddressX 0x1A
                        // give "16:P2:0x1A", while an explicit width of 0 gives "P2:0x1A".
                        // Appending to the still-null string is valid because C# concatenation
                        // treats null as empty.
                        if (!(command.WidthSpecified && command.Width == 0))
                        {
                            strIdentifier = "";
                            if (command.WidthSpecified)
                            {
                                strIdentifier += command.Width;
                            }
                            else
                            {
                                strIdentifier += 16;
                            }

                            strIdentifier += ":";
                        }

                        // A page of -1 counts as no page even when PageSpecified is set.
                        if (command.PageSpecified && command.Page != -1)
                        {
                            strIdentifier += string.Format("P{0}:", command.Page);
                        }

                        // Hex without leading zeros, so an address of 10 prints as "0xA".
                        strIdentifier += "0x" + command.AddressX.ToString("X"); // default to hex formatting
                    }
                }
                else
                {
                    strIdentifier = target.name;
                }
            }

            // Show the format
            return String.Format("{0}({1})", command.Operation.ToString(), strIdentifier);
        }
        	
        /// <summary>
        /// The handler's title is the whole history text, so the handler must not be null here.
        /// </summary>
        public static string Format_Generic(RegisterCmd command, CommandHandler handler)
        {
            return handler.Title;
        }
    		
        public static string Format_None(RegisterCmd command, CommandHandler handler)
        {
            return "";
        }
    
        /// <summary>
        /// Returns the comment text unchanged; the profile and code forms prefix it with "// "
        /// instead.
        /// </summary>
        public static string Format_Comment(RegisterCmd command, CommandHandler handler)
        {
            return command.CommandText; 
        }
    
        /// <summary>
        /// The address is padded to four hex digits; for example, title T, width 16 and address
        /// 0x20 give "T(16,0x0020)". The block-write form below inserts " ..." after the width to
        /// stand for the data.
        /// </summary>
        public static string Format_BlockRead(RegisterCmd command, CommandHandler handler)
        {
            return String.Format("{0}({1},0x{2:X4})",handler.Title, command.DataWidth,  command.AddressX);
        }
    
        public static string Format_BlockWrite(RegisterCmd command, CommandHandler handler)
        {
            return String.Format("{0}({1} ... ,0x{2:X4})",handler.Title, command.DataWidth,  command.AddressX);
        }
    
        /// <summary>
        /// Identifier is inserted verbatim with "ms" appended, so "50" gives "Wait(50ms)". It is
        /// not evaluated here, so an expression is shown as written.
        /// </summary>
        public static string Format_Wait(RegisterCmd command, CommandHandler handler)
        {
            return String.Format("Wait({1}ms)", handler.Title, command.Identifier);
        }
        
        public static string Format_Prompt(RegisterCmd command, CommandHandler handler)
        {
            return String.Format("Prompt()", handler.Title);
        }

        /// <summary>
        /// Null tells the summary window there is nothing extra to show; every summary formatter in
        /// this group returns null.
        /// </summary>
        public static string Summary_RegOp(RegisterCmd command, CommandHandler handler)
        {
            return null;
        }

        public static string Summary_Generic(RegisterCmd command, CommandHandler handler)
        {
            // Summary block reserved for specific commands
            return null;
        }
        
        public static string Summary_None(RegisterCmd command, CommandHandler handler)
        {
            // Summary block reserved for specific commands
            return null;
        }
    
        public static string Summary_BlockRead(RegisterCmd command, CommandHandler handler)
        {
            return null;
        }
    
        public static string Summary_BlockWrite(RegisterCmd command, CommandHandler handler)
        {
            return null;
        }
    
        public static string Summary_Wait(RegisterCmd command, CommandHandler handler)
        {
            return null;
        }
        
        public static string Summary_Prompt(RegisterCmd command, CommandHandler handler)
        {
            // Summary block reserved for specific commands
            return null;
        }

        #endregion Methods
        
        //--------------------------------
        // Generate Profile - a string that is generated as part of a profile generation
        
        #region Methods (13)

        // Public Methods (13) 

        public static string ProfileGen_Unsupported(RegisterCmd command, CommandHandler handler)
        {
            // Unsupported commands still leave a trace in the profile, as a comment line carrying
            // the handler's title.
            return String.Format("// {0}", handler.Title);
        }
    
        public static string ProfileGen_Reset(RegisterCmd command, CommandHandler handler)
        {
            return "// RESET";
        }
    
        public static string ProfileGen_Wake(RegisterCmd command, CommandHandler handler)
        {
            // Null means the command emits no profile line at all.
            return null;
        }
    
        public static string ProfileGen_Comment(RegisterCmd command, CommandHandler handler)
        {
            return "// " + command.CommandText;
        }
    
        public static string ProfileGen_SetField(RegisterCmd command, CommandHandler handler)
        {
            // The command must resolve to a chip element; otherwise target is null and target.name
            // throws. The evaluated value is concatenated as a decimal ulong whatever notation the
            // script used, so a value evaluating to 255 gives "SetField NAME=255".
            DataElement target = ScriptManager.Instance.CurrentChip.FindElement(command);
            
            Evaluator e = new Evaluator();
            ulong value = e.Evaluate(command.Value);
            
            return "SetField " + target.name + "=" + value;
        }
    
        public static string ProfileGen_ClearField(RegisterCmd command, CommandHandler handler)
        {
            // The same rule applies: a command with no matching element throws on target.name.
            DataElement target = ScriptManager.Instance.CurrentChip.FindElement(command);

            return "ClearField " + target.name;
        }
    
        public static string ProfileGen_Wait(RegisterCmd command, CommandHandler handler)
        {
            // The profile takes Identifier as written, without evaluating it; the code generator's
            // wait form uses Value instead.
            return String.Format("Wait {0}", command.Identifier);
        }
        
        public static string ProfileGen_Skip(RegisterCmd command, CommandHandler handler) 
        {
            return null;
        }

        #endregion Methods

        //-----------------------------------
        // Essentially a generator for the built-in script scriptMessages

        #region Methods (14)

        // Public Methods (14) 

        public static WM_RESULT CodeWrite_Generic(RegisterCmd command, CommandHandler handler, StreamWriter writer)
        {
            return WM_RESULT.SUCCESS;
        }
            
        public static string CodeGen_Unsupported(RegisterCmd command, CommandHandler handler)
        {
            // Produces "// Title(CommandText)", so the generated code keeps the original command
            // text as a comment.
            return String.Format("// {0}({1})", handler.Title, command.CommandText);
        }
        
        public static string CodeGen_Reset(RegisterCmd command, CommandHandler handler)
        {
            return "Reset";
        }
        
        public static string CodeGen_Wake(RegisterCmd command, CommandHandler handler)
        {
            // Null means no code line is generated for this command.
            return null;
        }
        
        public static string CodeGen_Comment(RegisterCmd command, CommandHandler handler)
        {
            return "// " + command.CommandText;
        }
        
        public static string CodeGen_SetField(RegisterCmd command, CommandHandler handler)
        {
            // The same lookup and evaluation as ProfileGen_SetField, giving an identical line. It
            // throws when no element matches.
            DataElement target = ScriptManager.Instance.CurrentChip.FindElement(command);
            
            Evaluator e = new Evaluator();
            ulong value = e.Evaluate(command.Value);
            
            return "SetField " + target.name + "=" + value;
        }
        
        public static string CodeGen_ClearField(RegisterCmd command, CommandHandler handler)
        {
            DataElement target = ScriptManager.Instance.CurrentChip.FindElement(command);
            // Throws on target.name when the command resolves to no chip element.
            return String.Format("ClearField {0}", target.name);
        }
        
        public static string CodeGen_Wait(RegisterCmd command, CommandHandler handler)
        {
            // A null command is tolerated and yields "Wait " with a trailing space and no value.
            return String.Format("Wait {0}", command != null ? command.Value : "");
        }
        
        public static string CodeGen_Skip(RegisterCmd command, CommandHandler handler)
        {
            return null;
        }

        #endregion Methods
        
        //----------------------------------
        // Utility Methods
        
        #region Methods (15)
        
        // Public Methods (6) 

        public static WM_RESULT WriteString(string @string, StreamWriter writer)
        {
            // A null line writes nothing and reports FAILURE. An IOException from the writer is
            // caught and also reported as FAILURE, so the caller gets one result for both cases
            // instead of an exception.
            if (@string != null)
            {
                try
                {
                    writer.WriteLine(@string);
                    return WM_RESULT.SUCCESS;
                }
                catch (IOException e)
                {

                }
            }
            
            return WM_RESULT.FAILURE;
        }

        /// <summary>
        /// Only three results have their own text; every other value, SKIP included, is reported as
        /// "Failure".
        /// </summary>
        public static string FormatResult(WM_RESULT result)
        {
            if (result == WM_RESULT.SUCCESS)
            {
              return "Success";
            }
            if (result == WM_RESULT.WARNING)
            {
              return "Warning";
            }
            if (result == WM_RESULT.INTERRUPTED)
            {
              return "Interruption";
            }
            return "Failure";
        }
        
        /// <summary>
        /// A string value is looked up by element name; any other value is read as a 64-bit number
        /// and goes through the address overload.
        /// </summary>
        public static DataElement FindElement(CmdValue target, RegisterCmd command)
        {
            if (target.IsString)
            {
                return CommandHandler.FindElement(target.AsString(), command);
            }
            else
            {
                return CommandHandler.FindElement(target.AsUInt64(), command);
            }
        }

        public static DataElement FindElement(RegisterCmd command)
        {
            return CommandHandler.FindElement(command.AddressValue, command);
        }
        
        public static DataElement FindElement(string name, RegisterCmd command)
        {
            return ScriptManager.Instance.CurrentChip.FindElement(name);
        }

        /// <summary>
        /// Wraps the name in a deviceless command so the chip's command-based lookup can be used.
        /// </summary>
        public static DataElement FindElement(string name)
        {
            return ScriptManager.Instance.CurrentChip.FindElement(RegisterCmd.onDevice_None(name));
        }

        public static DataElement FindElement(ulong address, RegisterCmd command)
        {
            return ScriptManager.Instance.CurrentChip.FindElement(command);
        }

        public static DataElement FindElement(ulong address)
        {
            // The probe command uses the current device type, device address 0, ADDRX addressing
            // and a READ operation; only the address varies between calls.
            return ScriptManager.Instance.CurrentChip.FindElement(RegisterCmd.onDevice((Device)PortControlManager.DeviceType, (UInt16)0, address, REG_ADDRESS_TYPE.ADDRX, REG_OP.READ));
        }

        public static DataRegion FindRegion(Miratia.WISCE.Common.WM_COMMS_PROTOCOL protocol, int deviceAddress)
        {
            DataRegion retVal = null;

            retVal = new DataRegion();
            retVal.width = 16;

            return retVal;
        }

        /// <summary>
        /// Builds a hex dump with lines of the form "offset  hex bytes  ascii", each ending in
        /// "\n". For example, 20 bytes give two lines: offset 0x0000 with 16 bytes, then 0x0010
        /// with 4 bytes and 12 three-space pads so the ASCII column lines up with the line above.
        /// Null data or a non-positive length gives an empty string.
        /// </summary>
        public static string FormatBlockData(byte[] data, int dataLength)
        {
            // Format Line Width
            int perLine = 16;

            // never read past the end of the source data
            int length = (data == null) ? 0 : Math.Min(dataLength, data.Length);

            StringBuilder str = new StringBuilder();

            // iterate through the data, one dump line at a time
            for (int i = 0; i < length; i += perLine)
            {
                // address column
                str.AppendFormat("0x{0:X4}  ", i);

                // hex column
                for (int j = 0; j < perLine; j++)
                {
                    // The padding keeps every hex column exactly 48 characters wide, 16 entries of
                    // 3 characters each.
                    if (i + j < length)
                    {
                        str.AppendFormat("{0:X2} ", data[i + j]);
                    }
                    else
                    {
                        str.Append("   ");
                    }
                }

                str.Append(" ");

                // ascii column
                for (int j = 0; (j < perLine) && (i + j < length); j++)
                {
                    // The ASCII column stops at the end of the data without padding, so a short
                    // last line is shorter. Bytes below 32 or above 127 print as '.'.
                    byte c = data[i + j];

                    if ((c < 32) || (c > 127))
                    {
                        str.Append('.');
                    }
                    else
                    {
                        str.Append((char)c);
                    }
                }

                str.Append("\n");
            }

            return str.ToString();
        }

        /// <summary>
        /// Returns the all-ones mask for 8-, 16- or 24-bit widths; any other width, 32 included,
        /// gives 0.
        /// </summary>
        public static ulong GetMask(int width)
        {
            switch (width)
            {
                case 8:
                    return 0xFFul;

                case 16:
                    return 0xFFFFul;

                case 24:
                    return 0xFFFFFFul;

                default:
                    return 0;
            }
        }
        
        public static void SetSendCommandToHistory(bool send)
        {
            // The preference is stored per user in the application's registry area under
            // Constants.PREF_ShowOpInHistory, and GetSendCommandToHistory reads it back.
            Application.UserAppDataRegistry.SetValue(Constants.PREF_ShowOpInHistory, send);
        }
        
        public static bool GetSendCommandToHistory()
        {
            bool retVal = false;

            try
            {
                // An unset preference reads as false, because Convert.ToBoolean(null) returns
                // false. A stored value that cannot be parsed throws, is shown through
                // Debug.ShowException, and also yields false.
                retVal = Convert.ToBoolean(Application.UserAppDataRegistry.GetValue(Constants.PREF_ShowOpInHistory));
            }
            catch (Exception ex)
            {
                Miratia.WISCE.Common.Debug.ShowException(ex);
            }

            return retVal;
        }
        
        // Private Methods (5) 

        private static WM_RESULT WriteRegisterCommand(RegisterCmd command)
        {
            WM_RESULT R;

            // NOOP and GENERIC-protocol commands go straight to the port, bypassing the offline,
            // batching, scanning and read-only checks below.
            if (command.Operation == REG_OP.NOOP)
            {
                // register defined deviceless operations
                R = Miratia.WISCE.WMP.PortControlManager.Instance.Write(command);
            }
            else if (command.DeviceType == Miratia.WISCE.Common.WM_COMMS_PROTOCOL.GENERIC)
            {
                // other devices, need to be sent to the core
                R = Miratia.WISCE.WMP.PortControlManager.Instance.Write(command);
            }
            else
            {
                if (ScriptManager.Instance.ConnectMode == ConnectMode.OFFLINE)
                {
                    return WM_RESULT.FAILURE;
                }

                // Batch operations are automatically restricted to the open batch, and return immediately
                if (((command.Operation == REG_OP.WRITE) || (command.Operation == REG_OP.AND) || 
                    (command.Operation == REG_OP.OR) || (command.Operation == REG_OP.XOR)) && ScriptManager.Instance.IsBatching)
                {
                    // While a batch is open, WRITE, AND, OR and XOR are queued into it instead of
                    // reaching the device, and the batch's result is returned. Reads are never
                    // diverted here.
                    return ScriptManager.Instance.WriteBatch(command);
                }

                // Abort reads and writes early if device is being scanned..
                if (Miratia.WISCE.WMP.PortControlManager.Instance.DeviceScanning)
                {
                    // A device scan in progress fails every access that is not bypassed, so none
                    // of them interleave with the scan.
                    return WM_RESULT.FAILURE;
                }

                TraceLog.ExitRWWindow();

                // Only WRITE is refused in read-only mode; AND, OR and XOR still reach the port
                // when no batch is open.
                if (Miratia.WISCE.PDK.PDKManager.IsReadOnly && (command.Operation == REG_OP.WRITE))
                {
                    R = WM_RESULT.WARNING;
                }
                else
                {
                    R = Miratia.WISCE.WMP.PortControlManager.Instance.Write(command);
                }
            }

            return R;
        }

        private static WM_RESULT WriteChipCommand(RegisterCmd command)
        {
            // Unlike WriteRegisterCommand, the offline check comes first here, so even NOOP and
            // GENERIC commands fail while offline.
            if (ScriptManager.Instance.ConnectMode == ConnectMode.OFFLINE)
            {
                return WM_RESULT.FAILURE;
            }

            // We never skip an address override since it can be the basis of the parsing operation.
            if ((int)command.Operation >= (int)REG_OP.ADDR_XX)
            {
                // This relies on REG_OP ordering: every operation at or after ADDR_XX in the enum
                // records its AddressX as the chip's address override, before any skip decision is
                // made.
                ScriptManager.Instance.CurrentChip.CurrentAddressOverride = (UInt16)command.AddressX;
            }

            // "ADRX,ADDR_8"
            REG_OP[] regOpsAllowed = new REG_OP[] { REG_OP.ADDR_XX, REG_OP.ADDRX, REG_OP.ADDR_8 };
            if (((command.Operation == REG_OP.ADDRX) || (command.Operation == REG_OP.ADDR_XX)) || (command.Operation == REG_OP.ADDR_8))
            {
                // At this point we can check if the address is automatically in the chip definition
                // after paging has been taken into account
                UInt16 offsetAddress = ScriptManager.Instance.CurrentChip.OffsetAddress((UInt16)command.AddressX);

                // An address operation whose paged address already maps to a known chip element
                // returns SKIP without touching the device. While a batch is open it continues to
                // the normal write instead.
                if ((ScriptManager.Instance.CurrentChip.FindElement(offsetAddress, false, false, 0, regOpsAllowed) != null) && (ScriptManager.Instance.IsBatching == false))
                {
                    return WM_RESULT.SKIP;
                }
            }

            if (command.Operation == REG_OP.NOOP)
            {
                // register defined deviceless operations
                return Miratia.WISCE.WMP.PortControlManager.Instance.Write(command);
            }
            else if (command.DeviceType == Miratia.WISCE.Common.WM_COMMS_PROTOCOL.GENERIC)
            {
                // other devices, need to be sent to the core
                return Miratia.WISCE.WMP.PortControlManager.Instance.Write(command);
            }
            else
            {
                // Batch operations are automatically restricted to the open batch, and return immediately
                if (((command.Operation == REG_OP.WRITE) || (command.Operation == REG_OP.AND) || 
                    (command.Operation == REG_OP.OR) || (command.Operation == REG_OP.XOR)) && ScriptManager.Instance.IsBatching)
                {
                    return ScriptManager.Instance.WriteBatch(command);
                }

                // Abort reads and writes early if device is being scanned..
                if (Miratia.WISCE.WMP.PortControlManager.Instance.DeviceScanning)
                {
                    // As in WriteRegisterCommand, a device scan in progress fails the access
                    // before auto modes or device addressing are applied.
                    return WM_RESULT.FAILURE;
                }

                // Set automodes first
                if (ScriptManager.Instance.AutoModes.Count > 0)
                {
                    // Should already be loggged by the register write
                    ScriptManager.Instance.CurrentChip.SetMode(ScriptManager.Instance.AutoModes);
                    ScriptManager.Instance.CurrentChip.scriptModes.Clear();
                }

                TraceLog.ExitRWWindow();

                // Set USB device address
                if ((command.Operation == REG_OP.READ) || ((command.Operation == REG_OP.VERIFY) || (command.Operation == REG_OP.SET) || (command.Operation == REG_OP.WRITE) || 
                    (command.Operation == REG_OP.ADDR_XX) || (command.Operation == REG_OP.ADDRX) || (command.Operation == REG_OP.ADDR_8) || (command.Operation == REG_OP.CLEAR) || 
                    (command.Operation == REG_OP.AND) || (command.Operation == REG_OP.OR) || (command.Operation == REG_OP.XOR) || (command.Operation == REG_OP.SKIPSEQ) || 
                    (command.Operation == REG_OP.SKIPEQ) || (command.Operation == REG_OP.SKIPNE) || (command.Operation == REG_OP.WAIT) || (command.Operation == REG_OP.WAIT_FIELD)))
                {
                    // On USB links the device address is set before each listed operation so the
                    // chip write reaches this command's device; other protocols skip this step.
                    // Unlike the earlier branches, the final write goes through the current chip
                    // rather than directly to PortControlManager.
                    if (command.DeviceType == Miratia.WISCE.Common.WM_COMMS_PROTOCOL.USB)
                    {
                        // for USB we need to set the device first
                        Miratia.WISCE.WMP.PortControlManager.Instance.SetDeviceAddress((UInt16)command.DeviceAddress);
                    }
                }

                // Write in the normal fashion
                return ScriptManager.Instance.CurrentChip.Write(command);
            }
        }


        private static void ApplyAddressOverride(RegisterCmd command)
        {
            // Offline mode changes nothing, not even the trace window.
            if (ScriptManager.Instance.ConnectMode == ConnectMode.OFFLINE)
            {
                return;
            }

            // When the chip data has changed, an ADDRX clears the flag and refreshes the managed
            // region before the override moves, so the region is refreshed once per change.
            if ((command.Operation == REG_OP.ADDRX) && ScriptManager.Instance.CurrentChip.DataChanged)
            {
                ScriptManager.Instance.CurrentChip.DataChanged = false;
                ScriptManager.Instance.CurrentChip.RefreshCurrentManagedRegion();
            }

            TraceLog.ExitRWWindow();            // Ensure address changes are operated upon with an open window


            // perform an address override or automatic skip
            if ((command.Operation == REG_OP.ADDR_XX) || (command.Operation == REG_OP.ADDRX) || (command.Operation == REG_OP.ADDR_8))
            {
                // ADDR_XX and ADDRX set both the address override and the page derived from that
                // address; ADDR_8 gets no change beyond closing the trace window.
                if (command.Operation == REG_OP.ADDR_XX || (command.Operation == REG_OP.ADDRX))
                {
                    // This is a page override and needs to be seen by the chip explicitly
                    ScriptManager.Instance.CurrentChip.CurrentAddressOverride = (UInt16)command.AddressX;

                    // Fairly crude, but set the page to the write register
                    ScriptManager.Instance.CurrentChip.CurrentAddressPage = ScriptManager.Instance.CurrentChip.PageForAddress((UInt16)command.AddressX);
                }
            }
        }

        /// <summary>
        /// The mask is shifted into place, the value masked, and the result shifted back down. For
        /// example, value 0x1234 with mask 0xF and shift 4 gives (0x1234 &amp; 0xF0) &gt;&gt; 4 =
        /// 3. The shifted mask is 32-bit, so value bits above bit 31 never survive, and mask bits
        /// shifted past bit 31 are lost.
        /// </summary>
        private static uint ExtractField(ulong value, uint mask, uint width, uint shift)
        {
            return (UInt32)((value & (UInt32)(mask << (int)shift)) >> (int)shift);
        }
        
        /// <summary>
        /// Keeps the device type, device address and operation but points the command at the
        /// element's address as an ADDRX address, truncated to 16 bits. A null element yields null,
        /// so callers must check the result.
        /// </summary>
        private static RegisterCmd RetargetCommand(DataElement element,RegisterCmd command)
        {
            if (element != null)
            {
                return RegisterCmd.onDevice((Device)command.DeviceType,(UInt16)command.DeviceAddress, (UInt16)element.Address, REG_ADDRESS_TYPE.ADDRX, command.Operation);
            }
            else
            {
                return null;
            }
        }

        #endregion Methods
    }
 }
