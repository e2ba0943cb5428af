namespace Miratia.WISCE.Core
{
    public class DataElementDef
    {
    }
}
