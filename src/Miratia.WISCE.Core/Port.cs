using System;
using System.Collections.Generic;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.Diagramming;
using Miratia.WISCE.Common.ICore;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.Core
{
    #region Namespaces
    #endregion

    [LicenseProvider(typeof(ComponentLicence))]
    public partial class Port : IElementListener, IDisposable
    {

        #region Constructor

        static Port()
        {
            LicenseManager.Validate(typeof(Port));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Port(Block parent, PortDTO portDTO, DataRegion region)
        {
            m_portDTO = portDTO;
            portDTO.ElementChanged += this.OnElementChanged;

            foreach (KeyValuePair<string, ulong> source in portDTO.Sources)
            {
                Connection conn = new Connection(source.Key, source.Value);
                m_connections.Add(conn);
            }

            m_parent = parent;

            // set block region
            m_region = (region == null) ? (parent == null) ? region : parent.Region : region;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Port(string name, string title)
        {
            m_portDTO = new PortDTO(name, title);
            ((PortDTO)m_portDTO).ElementChanged += this.OnElementChanged;
        }


        #endregion

        #region Properties

        public List<Connection> Connections
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_connections; }
        }


        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_portDTO.Title; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_portDTO.Title = value; }
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_portDTO.Name; }
        }

        public PortDTO DTO
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_portDTO; }
        }

        public Block Parent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_parent; }
        }

        public bool IsShared
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_portDTO.IsShared; }
        }

        public bool IsConnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_portDTO.Connections.Count > 0; }
        }

           #endregion

        #region Methods


        private void OnElementChanged(object sender, EventArgs e)
        {
            NotifyElementChange(sender);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void NotifyElementChange(object sender)
        {
            Payload payload = (Payload)((PortDTO)sender).Tag;
            payload.BlockState = BlockState.PORTCHANGED;
        }


        /// <summary>
        /// Verifies if the name is a valid source for this port
        /// </summary>
        /// <param name="portName">Source port name</param>
        /// <returns>True if the name is a valid source</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsValidSource(string portName)
        {
            return true;
        }

        /// <summary>
        /// Verifies if the port can connect to specified target port and returns result in M_RESULT
        /// </summary>
        /// <param name="port">Target port to connect</param>
        /// <returns>OK if the ports can connect</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WM_RESULT CanConnectTo(Port port)
        {
            return WM_RESULT.WMR_SUCCESS;
           
        }

        /// <summary>
        /// Establishes a connection to the specified port
        /// </summary>
        /// <param name="port">Target port to connect</param>
        /// <returns>OK if the connection is established</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WM_RESULT Connect(Port port,bool test)
        {
            return WM_RESULT.WMR_SUCCESS;
        }

        /// <summary>
        /// Returns the value of the port's connection to the specified source port
        /// </summary>
        /// <param name="sourceName">Source port name</param>
        /// <returns>Value of the connection with source port</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ulong GetValue(string sourceName)
        {
            return 0x00;
        }

        /// <summary>
        /// Merges the specified ports
        /// </summary>
        /// <param name="localPort"></param>
        /// <param name="mergePort"></param>
        /// <param name="commit"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WM_RESULT MergePorts(Port localPort, Port mergePort, bool commit)
        {
           return WM_RESULT.WMR_SUCCESS;
        }


        #endregion
        #region Load Methods for Xml File

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize(Block e, PortDTO t, DataRegion x)
        {
            m_portDTO = t;
            m_portDTO.ElementChanged += this.OnElementChanged;

            foreach (KeyValuePair<string, ulong> source in t.Sources)
            {
                Connection conn = new Connection(source.Key, source.Value);
                m_connections.Add(conn);
            }

            m_parent = e;

            // set block region
            m_region = (x == null) ? (e == null) ? x : e.Region : x;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Block GetParent()
        {
            return m_parent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Block GetOwner()
        {
            return m_parent;
        }

        #endregion



        #region Private methods

        /// <summary>
        /// This method is to free memory allocations for a block,better to include this object
        /// in "using" construct for all memory tobe deallocated
        /// </summary>
        /// <param name="bDisposing">Indicates if disposing is in progess</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing && m_portDTO != null)
            {
                m_portDTO.ElementChanged -= this.OnElementChanged;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        private PortDTO m_portDTO;
        internal BlockDTO m_blockDTO;
        private DataRegion m_region;
        private List<Connection> m_connections = new List<Connection>();
        private string m_name;
        private string m_title;
        internal DataElement m_dataElement;
        private Block m_parent;
    }
}
