namespace Miratia.WISCE.DTOs.Fields
{
    /// <summary>
    /// Read/write access of a field, as given by the algorithm packager.
    /// </summary>
    [System.Flags]
    public enum ReadWriteAccess
    {
        Read = 1,
        Write = 2,
        ReadWrite = Read | Write
    }
}
