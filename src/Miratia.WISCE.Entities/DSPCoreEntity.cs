/*
 * Keeps a core definition that notifies listeners only when it is replaced by a different value,
 * and exposes the core manager's current device as a DSPCore, or null when no device is current.
 */
using System.Linq.Expressions;
using Miratia.WISCE.Common;
using Miratia.WISCE.Core;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// Entity Class for the Global properties
    /// </summary>
    public class DSPCoreEntity : TuningEntity
    {
        private DSPCoreDef coreDef;

        /// <summary>
        /// Gets the global settings summary
        /// </summary>
        public DSPCoreDef CoreDef 
        {
            get { return coreDef; }
            set
            {
                // Assigning the same value again raises no change notification.
                if ( value != coreDef )
                {
                    coreDef = value;
                    NotifyPropertyChanged( () => CoreDef );
                }
            }
        }

        public DSPCore Core
        {
            // The cast is a direct cast, so a current device that is not a DSPCore throws instead
            // of returning null.
            get { return Managers.CoreManager.CurrentDevice != null
                       ? (DSPCore)Managers.CoreManager.CurrentDevice
                       : null; }
        }
    }
}
