namespace Miratia.WISCE.DTOs
{
    /// <summary>
    /// Roots of the configuration documents BaseDTO.SaveDTO writes (core, AI schema, micro).
    /// </summary>
    public abstract class CoreConfigDTO : BaseDTO { }

    public abstract class AISchemaRoot : BaseDTO { }

    public abstract class MicroConfigDTO : BaseDTO { }
}
