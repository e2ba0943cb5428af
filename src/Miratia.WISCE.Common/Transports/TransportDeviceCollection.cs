using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Miratia.WISCE.Common.Transports
{
    /// <summary>
    /// A read-only collection of devices owned by a transport
    /// </summary>
    [ComVisible(false)]
    public class TransportDeviceCollection : ReadOnlyCollection<ITransportDevice>, ITransportDeviceCollection
    {
        /// <summary>
        /// Constructor - populate with all devices supported by the transport.
        /// </summary>
        /// <param name="devices">The devices to be managed by the collection.</param>
        public TransportDeviceCollection(ITransportDevice[] devices)
            : base(devices)
        {
        }

        /// <summary>
        /// Returns the device at the given index in the collection
        /// </summary>
        /// <param name="index">The index of the device required.</param>
        /// <returns>The device at <paramref name="index"/>.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if <paramref name="index"/> is out of
        /// range.</exception>
        ITransportDevice ITransportDeviceCollection.this[int index]
        {
            get
            {
                return base[index];
            }
        }
    }
}
