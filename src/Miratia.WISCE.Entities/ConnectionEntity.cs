namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// A connection on the diagram from a source port to a sink port.
    /// </summary>
    public class ConnectionEntity : Entity
    {
        public ConnectionEntity(PortEntity source, PortEntity sink)
            : base(null)
        {
            Source = source;
            Sink = sink;
            source.connectedTo(this);
            sink.connectedTo(this);
        }

        public PortEntity Source { get; private set; }

        public PortEntity Sink { get; private set; }
    }

    /// <summary>
    /// The register map of a device, as presented in the register view.
    /// </summary>
    public partial class RegisterMapEntity : Entity
    {
    }

    /// <summary>
    /// The result of comparing two devices.
    /// </summary>
    public class CompareResultEntity : Entity
    {
        public CompareResultEntity(string name, Miratia.WISCE.Common.ICore.ValueDifference difference)
            : base(null)
        {
            Name = name;
            Difference = difference;
        }

        /// <summary>
        /// The register or field that differs, with its value on each device
        /// </summary>
        public Miratia.WISCE.Common.ICore.ValueDifference Difference { get; private set; }
    }

    /// <summary>
    /// Names of the topics entities publish.
    /// </summary>
    public static class Topics
    {
        public const string UnsubscribeService = "UnsubscribeService";
        public const string HandleBlockClosure = "HandleBlockClosure";
        public const string RemoveService = "RemoveService";
    }
}
