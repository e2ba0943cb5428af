using System.Collections.Generic;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// Raised when a device has loaded one of its tuning entities.
    /// </summary>
    public delegate void TuningEntityLoadedHandler(TuningEntity entity);

    /// <summary>
    /// Base of the entities that tune a device (filters, DRC, DSP cores, plugins): each supplies
    /// the coefficient registers and algorithm settings it writes.
    /// </summary>
    public abstract class TuningEntity : Entity
    {
        public abstract bool HasProfileSettings { get; }

        public abstract bool HasDriverSettings { get; }

        public abstract List<CoefficientRegister> CoefficientRegisters { get; }

        public abstract List<AlgorithmSettings> AlgorithmConfigurations { get; }

        public virtual void UpdateConfigurationSettings()
        {
        }
    }
}
