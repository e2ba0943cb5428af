namespace Miratia.WISCE.Core
{
    public class DataRegion { }
    public class DataElementDef { }
    public class DSPCore { }
}
namespace Miratia.WISCE.Core.TextFiles
{
    public class RegisterCmd { }
    public class RegisterCommands { }
    public enum CmdFlag { }
    public enum CmdValueFlag { }
    public enum CmdSpecialValue { }
}
