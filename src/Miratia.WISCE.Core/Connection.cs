using System;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.Core
{
    #region Namespaces
    #endregion

    [LicenseProvider(typeof(ComponentLicence))]
    public class Connection : IDisposable
    {

        #region Constructor

        static Connection()
        {
            LicenseManager.Validate(typeof(Connection));
        }

        /// <summary>
        /// Constructs a connection to the specified sink element
        /// </summary>
        /// <param name="sink">Name of the sink element</param>
        /// <param name="value">Value of the connection</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Connection(string sink, ulong value)
        {
            m_sinkelement = sink;
            m_value = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Value of the connection
        /// </summary>
        public ulong Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_value; }
        }


        /// <summary>
        /// Name of the sink this connection is associated to
        /// </summary>
        public string SinkElement
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_sinkelement; }
        }

        #endregion

        #region Private methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool bDisposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        private ulong m_value;
        private string m_sinkelement;

    }
}
