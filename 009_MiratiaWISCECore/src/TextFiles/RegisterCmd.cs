namespace Miratia.WISCE.Core.TextFiles
{
    public class RegisterCmd
    {
    }

    public class RegisterCommands
    {
        public class CommandEntry
        {
        }
    }

    public enum CmdFlag
    {
    }

    public enum CmdValueFlag
    {
    }

    public enum CmdSpecialValue
    {
    }
}
