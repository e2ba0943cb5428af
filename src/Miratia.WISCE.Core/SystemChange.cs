using System;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Describes one change to a WMSystem, passed to listeners: a connection status change or a
    /// newly created system.
    /// </summary>
    public class SystemChange : IDisposable
    {
        /// <summary>
        /// Defines the possible types of system changes that can occur
        /// </summary>
        public enum SystemChangeOp
        {
            ConnectionStatusChanged,
            SystemCreated
        }

        #region Private Members

        private SystemChangeOp m_Operation;
        private WMSystem m_WMSystem;


        #endregion Private Members

        #region Construction

        /// <summary>
        /// Constructor for a system change
        /// </summary>
        /// <param name="system">
        /// The system which has changed
        /// </param>
        /// <param name="operation">
        /// The operation causing the change
        /// </param>
        public SystemChange(WMSystem system, SystemChangeOp operation)
        {
            m_Operation = operation;
            m_WMSystem = system;
        }

        /// <summary>
        /// Constructor for a system status
        /// </summary>
        /// <param name="system">
        /// The system that has changed
        /// </param>
        public SystemChange(WMSystem system)
        {
            // A change built without an operation is treated as a connection status change.
            m_Operation = SystemChangeOp.ConnectionStatusChanged;
            m_WMSystem = system;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The operation that spawned the change
        /// </summary>
        public virtual SystemChangeOp Operation
        {
            get
            {
                return m_Operation;
            }
            set
            {
                m_Operation = value;
            }
        }

        /// <summary>
        /// The system that changed
        /// </summary>
        public WMSystem System
        {
            get
            {
                return m_WMSystem;
            }
        }
        #endregion

        #region Overrides
        public override string ToString()
        {
            // "Cnn" means a connection status change; every other operation prints as "New".
            // Throws if the system is null.
            return "System changed (" + (m_Operation==SystemChangeOp.ConnectionStatusChanged ? "Cnn" : "New") + ") [" + m_WMSystem.ToString() + "]";
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Prefix for the SystemChange topic
        /// </summary>
        /// <returns>
        /// What the SystemChangeTopic should start with.
        /// </returns>
        public static string SystemChangeTopic
        {
            get
            {
                // The type's full name plus a dot, e.g. "Miratia.WISCE.Core.SystemChange.". Topics
                // for system changes start with this prefix.
                return typeof(SystemChange) + ".";
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Holds nothing to release; the referenced WMSystem is not disposed here.
        /// </summary>
        protected virtual void Dispose(bool disposeManagedResources)
        {
        }

        /// <summary>
        /// Releases the resources held by the system change
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }   
}
