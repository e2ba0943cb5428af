using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Core;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.DTOs.Diagramming;
using Miratia.WISCE.Entities.Attributes;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// Defines a Block entity which is used as the 'View Model' when designing a suite.
    /// The Block entity wraps room for specific concerns such as location on the designer
    /// surface, i.e. the <see cref="Location"/> property.
    /// </summary>
    /// <remarks>
    /// The block entity references a block within the schema, the reference is via the concrete
    /// instance of the block and not an instance identifier. 
    /// The block entity also stores state for the block, e.g. whether the block is enabled or not.
    /// </remarks>
    public class BlockEntity : Entity, ISubscriber, IDisposable
    {
        #region - Members

        private ObservableCollection<ConnectionEntity> connections;
        private ObservableCollection<PortEntity> ports;
        private ObservableCollection<BlockEntity> blocks;
        private ObservableCollection<WidgetEntity> widgets;
        private SummaryEntity[] summary;
        private IDataRegion region;
        private bool isEnabled;
        private Location location;
        private Dimensions dimensions; 
        private BlockEntity[] attachments;
        private BlockEntity attachedTo;
        private Side side;
        private int enabledBlockCount;
        private bool isClosed;
        private SortingOrder sortingOrder;
        private Block definition;
        private string picture;
        private byte[] pictureBytes;
        private string caption;

        #endregion // Members

        /// <summary>
        /// The entity of a block of the schema, inside its parent (a block or the device).
        /// </summary>
        public BlockEntity(Block definition, Entity parent)
            : base(parent)
        {
            this.definition = definition;
            isEnabled = true;
            Name = definition.Name;
            Title = definition.Title;
            connections = new ObservableCollection<ConnectionEntity>();
            ports = new ObservableCollection<PortEntity>();
            blocks = new ObservableCollection<BlockEntity>();
            widgets = new ObservableCollection<WidgetEntity>();
            attachments = new BlockEntity[0];
        }

        #region <ownership>

        public void Dispose()
        {
        }

        #endregion // <ownership>

        #region - Properties

        // Refer to Entity.
        public string Title
        {
            get; set;
        }

        public virtual Block Definition
        {
            get { return definition; }
        }

        public virtual BlockEntity ParentBlock
        {
            get { return Parent as BlockEntity; }
        }

        /// <summary>
        /// Gets or sets whether the block is enabled.
        /// </summary>
        [Persistable(Order = 2)]
        public virtual bool IsEnabled
        {
            // The getter returns the state last stored by the setter.
            get { return isEnabled; }
            set
            {
                // Mandatory blocks ignore the assignment silently; no exception is raised and
                // Enable or Disable is not called.
                if (CanDisable)
                {
                    isEnabled = value;
                    if (value)
                    {
                        Enable();
                    }
                    else
                    {
                        Disable();
                    }
                }
            }
        }

        public virtual bool IsMainBlock
        {
            // A block counts as a main block when it has no parent or when the parent's definition
            // is not compatible with this one.
            get { return (ParentBlock == null || !ParentBlock.Definition.IsCompatibleWith(Definition)); }
        }

        protected virtual bool CanDisable
        {
            get { return !Definition.IsMandatory; }
        }

        /// <summary>
        /// Gets or sets the location of the block.
        /// </summary>
        [Persistable(Order = 4, UseDefaultValue = true)]
        public virtual Location Location
        {
            get { return location; }
            set
            {
                location = value;
            }
        }

        /// <summary>
        /// Gets or sets the dimensions of the block.
        /// </summary>
        [Persistable(Order = 5, UseDefaultValue = true)]
        public virtual Dimensions Dimensions
        {
            get { return dimensions; }
            set
            {
                dimensions = value;
            }
        }

        /// <summary>
        /// Gets or sets the location of the picture.
        /// </summary>
        public virtual string Picture
        {
            get { return picture; }
            set { picture = value; }
        }

        public virtual byte[] PictureBytes
        {
            get { return pictureBytes; }
        }

        /// <summary>
        /// Gets the list of ports on the block.
        /// </summary>
        [Persistable(Order = 8)]
        public virtual ObservableCollection<PortEntity> Ports
        {
            get { return ports; }
        }

        /// <summary>
        /// Gets the list of block on the block.
        /// </summary>
        [Persistable(Order = 7)]
        public virtual ObservableCollection<BlockEntity> Blocks
        {
            get { return blocks; }
        }

        public virtual ObservableCollection<ConnectionEntity> Connections
        {
            get { return connections; }
        }

        public virtual ObservableCollection<WidgetEntity> Widgets
        {
            get { return widgets; }
        }

        /// <summary>
        /// Gets a list of the unique widgets on the block so that only unique widgets
        /// are displayed on summary page.
        /// </summary>
        [Persistable(Order = 8)]
        public virtual List<WidgetEntity> UniqueWidgetsFields
        {
            get
            {
                // Widgets sharing a Title are collapsed to the first one in collection order, so a
                // later widget with the same title never appears on the summary page. A null Title
                // forms its own group like any other key.
                return Widgets.GroupBy(group => group.Title)
                .Select(group => group.First()).ToList();
            }
        }

        /// <summary>
        /// Gets the summary of key items of interest on the block.
        /// For example, for the initialization block, this would be the odp name etc.
        /// </summary>
        public SummaryEntity[] Summary
        {
            get { return summary; }
        }

        public bool HasSummaryItems
        {
            get
            {
                if (Summary != null)
                {
                    // Null summary array and an array of only empty items both report false; any
                    // single non-empty item is enough for true.
                    return (Summary.Count(summaryEntity => !summaryEntity.IsEmpty) > 0);
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the count of blocks that are enabled.
        /// </summary>
        public int EnabledBlockCount { get; protected set; }

        public IDataRegion Region
        {
            get { return region; }
        }

        /// <summary>
        /// Gets or sets the list of blocks attached to this block.
        /// Used to attach utility blocks.
        /// </summary>
        [Persistable(Order = 9)]
        public BlockEntity[] Attachments
        {
            get { return attachments; }
            set { attachments = value; }
        }

        /// <summary>
        /// Gets or sets the block to which this block is attached.
        /// </summary>
        public BlockEntity AttachedTo
        {
            get { return attachedTo; }
            set { attachedTo = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Channel { get; set; }

        /// <summary>
        /// Gets or sets the side upon which the block will be placed within the panel
        /// that is within the column.
        /// </summary>
        public Side Side
        {
            get { return side; }
            set
            {
                side = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the block is collapsible.
        /// </summary>
        public bool Collapsible
        {
            // Reads through to the definition, so Definition must be set before this is used.
            get { return Definition.DTO.Collapsible; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the block is collapsed.
        /// </summary>
        public bool IsCollapsed
        {
            get { return Definition.DTO.IsCollapsed; }
            // Writes straight through to the shared definition, so every entity referencing the
            // same Block instance sees the change.
            set { Definition.DTO.IsCollapsed = value; }
        }

        public bool IsConnected
        {
            // True when at least one connection is held in this block's own Connections
            // collection; port connections are not counted.
            get { return Connections.Count > 0; }
        }

        public SortingOrder SortingOrder
        {
            get { return sortingOrder; }
            set
            {
                sortingOrder = value;
            }
        }
        #endregion // Properties

        #region - Methods

        /// <summary>
        /// Expands a block onto the designer surface.
        /// </summary>
        public void Expand()
        {
            foreach (Port port in Definition.Ports)
                Ports.Add(new PortEntity(port, this));
            foreach (Block block in Definition.Blocks)
            {
                BlockEntity entity = new BlockEntity(block, this);
                entity.Initialize(Region);
                entity.Expand();
                Blocks.Add(entity);
            }

            // a port names the ports it drives as "block.port" among this block's children
            foreach (PortEntity source in Blocks.SelectMany(block => block.Ports).ToList())
            {
                foreach (string name in source.Definition.DTO.Connections)
                {
                    string[] parts = name.Split('.');
                    BlockEntity block = Blocks.FirstOrDefault(b => b.Name == parts[0]);
                    PortEntity sink = (block == null || parts.Length < 2) ? null : block.FindPortByName(parts[1]);
                    if (sink != null)
                        Connections.Add(new ConnectionEntity(source, sink));
                }
            }
        }

        public void Initialize(IDataRegion region)
        {
            this.region = region;
        }

        /// <summary>
        /// Gets all of the ports on the block and on any of its child blocks.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<PortEntity> GetAllPorts()
        {
            // Recurses depth-first through child blocks, returning this block's own ports before
            // those of its children. The sequence is lazy, so changes to Ports or Blocks before
            // enumeration are reflected in the result.
            return Ports.Concat(Blocks.SelectMany(block => block.GetAllPorts()));
        }

        public PortEntity FindPortByName(string name)
        {
            PortEntity port = FindPortInContext(name);

            // The block's own ports take priority; attachments are only searched when no own port
            // matches.
            if (port == null)
            {
                // Only attachments in the same data region as this block are searched, in array
                // order, and the first match wins. Attachments must not be null here or this
                // throws.
                foreach (BlockEntity attach in Attachments.Where(attach => attach.Region == Region))
                {
                    port = attach.FindPortInContext(name);

                    if (port != null)
                    {
                        break;
                    }
                }
            }

            return port;
        }

        public PortEntity FindPortInContext(string name)
        {
            // SingleOrDefault throws if two ports on the block share the name, so port names must
            // be unique per block. Ports on child blocks and attachments are not searched.
            return Ports.SingleOrDefault(port => port.Name == name);
        }

        public ConnectionEntity FindConnection(PortEntity source, PortEntity sink)
        {
            // Matches on both endpoints by reference equality of the port entities. More than one
            // connection with the same source and sink makes this throw.
            return Connections.SingleOrDefault(connection => ((connection.Sink == sink) && (connection.Source == source)));
        }

        public BlockEntity GetAvailableBlock(string type)
        {
            return null;
        }

        /// <summary>
        /// Gets the blocks which act as a source for the block.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<BlockEntity> GetSourceBlocks()
        { 
            // Only input ports contribute, and each connection yields its source's owner, so a
            // block connected twice appears twice; callers needing distinct blocks must filter.
            // Child block ports are not included.
            foreach (PortEntity port in Ports.Where(port => port.IsInput))
            {
                foreach (BlockEntity block in port.Connections.Select(connection => connection.Source.ParentBlock))
                {
                    yield return block;
                }
            }
        }

        public IEnumerable<BlockEntity> GetSinkBlocks()
        {
            // Mirror of GetSourceBlocks over output ports, yielding each connection's sink owner
            // with duplicates kept.
            foreach (PortEntity port in Ports.Where(port => port.IsOutput))
            {
                foreach (BlockEntity block in port.Connections.Select(connection => connection.Sink.ParentBlock))
                {
                    yield return block;
                }
            }
        }

        /// <summary>
        /// Enables the block.
        /// </summary>
        protected virtual void Enable()
        {
        }

        /// <summary>
        /// Disables the block.
        /// </summary>
        protected virtual void Disable()
        {
        }

        public override void NotifyClosing()
        {
            // The flag makes closing idempotent, so base.NotifyClosing runs at most once per
            // instance even if called repeatedly.
            if (!isClosed)
            {
                isClosed = true;
                base.NotifyClosing();
            }
        }

        /// <summary>
        /// Performs a clean up of the block entity and block which it represents.
        /// </summary>
        private void Cleanup()
        {
            // Unsubscribe is dispatched first so that no further messages reach this block while
            // closure and service removal are handled.
            DispatchMessage(Topics.UnsubscribeService, new TopicMessage(this));
            DispatchMessage(Topics.HandleBlockClosure, new TopicMessage(this));
            DispatchMessage(Topics.RemoveService, new TopicMessage(this));

            // Child blocks are cleaned up after this block's own messages have been dispatched and
            // before its UI properties are cleared.
            foreach (BlockEntity block in Blocks)
            {
                block.Cleanup();
            }

            ClearUIProperties();
        }

        #region Models

        public object Owner
        {
            get { return null; }
        }

        public MessageHandler OnMessage
        {
            get;
            set;
        }

        private void HandleModelChanged(object sender, ITopicMessage args)
        {
        }

        private bool IsUnset(SummaryEntity entity)
        {
            return true;
        }

        private bool AreUnset(SummaryEntity entity)
        {
            return true;
        }

        private SummaryEntity GetSummaryEntity(IGrouping<string, BlockEntity> group)
        {
            // The summary takes its block text from the first member of the group and its count
            // from the whole group; a group is never empty, so First cannot throw here.
            BlockEntity instance = group.First();

            SummaryEntity entity = new SummaryEntity();
            entity.Block = instance.ToString();
            entity.Description = group.Key;
            // Flag and Instance are left null because the entry describes a group of blocks rather
            // than one instance.
            entity.Flag = null;
            entity.Instance = null;
            entity.Count = group.Count();

            return entity;
        }
        #endregion // Models

        #endregion // Methods
        public BlockEntity GetMainBlock()
        {
            BlockEntity block = this;
            while (block.ParentBlock != null)
                block = block.ParentBlock;
            return block;
        }

        public void BuildSummary()
        {
        }

        public override string ToString()
        {
            return Title ?? Name;
        }
    }
}
