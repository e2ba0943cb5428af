using System;
using System.ComponentModel;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Event arguments used to chain events for duplcation.
    /// </summary>
    [LicenseProvider(typeof(WLicenseProvider))]
    public class ChainedEventArgs : EventArgs
    {
        /// <summary>
        /// This can be null when the parameterless constructor is used.
        /// </summary>
        private object originator;

        /// <summary>
        /// The object that originated this chained event.
        /// </summary>
        public object Originator { get { return originator; } set { originator = value; } }

        /// <summary>
        /// Runs once per type. Creating these arguments throws a LicenseException if no licence is
        /// granted.
        /// </summary>
        static ChainedEventArgs()
        {
            LicenseManager.Validate(typeof(ChainedEventArgs));
        }

        /// <summary>
        /// Initialises an instance of the ChainedEventArgs class.
        /// </summary>
        public ChainedEventArgs()
            : base()
        {
        }
        /// <summary>
        /// Initialises an instance of the ChainedEventArgs class.
        /// </summary>
        public ChainedEventArgs(object originator)
            : this()
        {
            this.originator = originator;
        }
    }
}
