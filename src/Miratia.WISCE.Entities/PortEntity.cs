/*
 * Models a connection port on a block, holding a port definition, gain fields, a source field, a
 * connection list, a channel and default and optional flags. The port keeps the connections made
 * to it and takes its side from them: a port that drives a connection sits on its block's right
 * edge, one that a connection drives on its left.
 */
using System;
using System.Collections.Generic;
using Miratia.WISCE.DTOs.Diagramming;
using Miratia.WISCE.Core;
using Miratia.WISCE.Entities.Attributes;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Entities
{
    public class PortEntity : Entity, IDisposable
    {
        private Port _definition;
        private FieldEntity[] _gain;
        private FieldEntity _field;
        private List<ConnectionEntity> _conn;
        private string _channel;
        private bool _default;
        private bool _optional;
        private Side _side;

        public PortEntity(Port definition, BlockEntity parent)
            : base(parent)
        {
            _definition = definition;
            _conn = new List<ConnectionEntity>();
            Name = definition.Name;
        }

        public void Dispose()
        {
            
        }
        
        public Port Definition
        {
            get { return _definition; }
        }
        
        public Side Side
        {
            get { return _side; }
            set { _side = value; }
        }

        /// <summary>
        /// Signals flow from left to right: ports on a block's left edge take signals in, ports
        /// on its right edge send them out.
        /// </summary>
        public bool IsInput
        {
            get { return Side == Side.LeftTop || Side == Side.LeftCenter || Side == Side.LeftBottom; }
        }

        public bool IsOutput
        {
            get { return Side == Side.RightTop || Side == Side.RightCenter || Side == Side.RightBottom; }
        }

        public BlockEntity ParentBlock
        {
            get { return base.Parent as BlockEntity; }
        }

        public FieldEntity SourceField
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Persisted at order 10; the getter returns null whatever string is assigned, so a source
        /// name does not survive a set followed by a get.
        /// </summary>
        [Persistable(Order = 10)]
        public string Source
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public FieldEntity[] Gain
        {
            get { return null; }
        }

        public string Channel
        {
            get { return null; }
            set { }
        }

        public bool IsConnected
        {
            get { return _conn.Count > 0; }
        }

        public bool IsShared
        {
            get { return true; }
        }

        public IEnumerable<ConnectionEntity> Connections
        {
            get { return _conn; }
        }

        public void Initialize(IDataRegion region)
        {
        }

        /// <summary>
        /// Accepts any port name as a valid source, including null or empty.
        /// </summary>
        public bool IsValidSource(string portName)
        {
            return true;
        }

        public bool CanConnectTo(PortEntity port)
        {
            return true;
        }

        public bool CanReconnectTo(PortEntity port)
        {
            return true;
        }

        public bool CanDisconnect()
        {
            return true;
        }

        /// <summary>
        /// Returns null for every target port, so a caller must check the result for null before
        /// reading it.
        /// </summary>
        public ConnectionResult ConnectTo(PortEntity port)
        {
            return null;
        }

        private static ConnectionResult ConnectPorts(PortEntity source, PortEntity target, ConnectMode mode)
        {
            return null;
        }

        private static BlockEntity Parent(PortEntity port)
        {
            return null;
        }

        private void LogMessage(string message)
        { 
        }

        public void Disconnect()
        {
        }

        internal void connectedTo(ConnectionEntity connection)
        {
            _conn.Add(connection);
            Side = connection.Source == this ? Side.RightCenter : Side.LeftCenter;
        }

        internal void disconnectedFrom(ConnectionEntity connection)
        {
            _conn.Remove(connection);
        }

        private void ParentDeleting(object sender, EventArgs e)
        {
        }

        public override string ToString()
        {
            return Name;
        }
        
        private FieldEntity GetFieldEntity(FieldDTO entity)
        {
            return null;
        }
    }
}
