namespace Miratia.WISCE.Core.TextFiles
{
    /// <summary>
    /// One command of a register file: a register operation (register, value, mask, device
    /// address) or one of the other commands (wait, message, quit ...).
    /// </summary>
    public class RegisterCmd
    {
        public REG_OP Operation { get; set; }
        public CmdFlag Flags { get; set; }
        public string CommandText { get; set; }
        public string Identifier { get; set; }
        public ulong AddressValue { get; set; }
        public ulong Value { get; set; }
        public ulong Mask { get; set; }
        public string AccessType { get; set; }
        public int DeviceAddress { get; set; }
    }

    public class RegisterCommands
    {
        public class CommandEntry
        {
        }
    }

    [System.Flags]
    public enum CmdFlag
    {
        CMD_NONE = 0,
        CMD_UNSUPPORTED = 0x1,
        CMD_NEEDS_VALUE = 0x2,
        CMD_MILLISECONDS = 0x4,
        CMD_SECONDS = 0x8,
        CMD_PROMPT_CONTINUE = 0x10,
        CMD_PROMPT_QUIT = 0x20
    }

    public enum CmdValueFlag
    {
    }

    public enum CmdSpecialValue
    {
    }
}
