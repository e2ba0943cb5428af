namespace Miratia.WISCE.Core
{
    public class DSPCore
    {
    }
}
