/*
 * Describes one diagram block as a serializable record: its own layout and state flags, plus three
 * child arrays of ports, nested blocks and attachments. Every write through the Ports, Blocks or
 * Attachments setters rebuilds the name index m_elements and raises CollectionChanged. GetElement,
 * GetLocation and SimpleCopyInPorts see the current children only when changes go through those
 * setters. Setup sorts all children together by index and splits them back by type. Clone makes a
 * deep copy of the child tree without tags, listeners or the attachment link, while the
 * constructor links each child to the core object it came from through Tag.
 */
#pragma warning disable

namespace Miratia.WISCE.DTOs.Diagramming
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    public class BlockDTO : DiagrammingBaseDTO
    {
        
        private PortDTO[] ports;
        
        private BlockDTO[] blocks;
        
        private BlockDTO[] attachments;
        
        private string picture;
        
        private System.Nullable<bool> squared;

        private System.Nullable<Location> location;
        
        private System.Nullable<Dimensions> dimensions;
        
        private Side side;
        
        private System.Nullable<bool> dock;
        
        private System.Nullable<bool> enabled;

        private System.Nullable<bool> readOnly;

        private System.Nullable<bool> isFixed;

        private System.Nullable<int> portCount;

        private System.Nullable<int> portChannel;

        private Side portSide;

        private System.Nullable<int> blockCount;

        private string blockChannel;

        private bool rightToLeft;

        private bool collapsible;

        private bool isCollapsed;

        private System.Nullable<SortingOrder> sortingOrder;

        /// <summary>
        /// Filled only by AddAction; Clone copies the list, so a copy and its original can gain
        /// actions independently.
        /// </summary>
        private List<ActionDTO> actions = new List<ActionDTO>();

        /// <summary>
        /// Set only through AttachedTo and cleared by CloneElement, so a copied block is never
        /// linked to the original's host.
        /// </summary>
        private BlockDTO attachedTo;

        /// <summary>
        /// The direct children (ports, blocks, attachments) by name.
        /// </summary>
        internal Dictionary<string, DiagrammingBaseDTO> m_elements = new Dictionary<string, DiagrammingBaseDTO>();

        /// <summary>
        /// Raised when the ports, blocks or attachments are replaced or added to.
        /// </summary>
        public event EventHandler CollectionChanged;
        
        public BlockDTO()
        {
        }

        /// <summary>
        /// Builds a block from the core objects its parts stand for: each block or port gives its part
        /// and becomes that part's tag; each connection gives a sink and value.
        /// </summary>
        public BlockDTO(string name, string title, Core.Block[] blocks, Core.Port[] ports,
                        Core.Block[] attachedBlocks, Core.Connection[] connections)
        {
            this.Name = name;
            this.Title = title;
            // Each of these setters rebuilds m_elements, so after the three lines the index holds
            // all children; a null input array gives an empty child array, not null.
            this.Blocks = Parts(blocks, b => b.DTO);
            this.Ports = Parts(ports, p => p.DTO);
            this.Attachments = Parts(attachedBlocks, b => b.DTO);
            // A connection whose SinkElement repeats an earlier one overwrites that value; a null
            // connections array adds nothing.
            foreach (Core.Connection connection in connections ?? new Core.Connection[0])
            {
                this.Connections[connection.SinkElement] = connection.Value;
            }
        }

        /// <summary>
        /// Calls part on each owner and stores the owner in the result's Tag so the DTO can be
        /// traced back, keeping input order; a null owners array yields an empty array.
        /// </summary>
        private static T[] Parts<O, T>(O[] owners, Func<O, T> part) where T : DiagrammingBaseDTO
        {
            List<T> parts = new List<T>();
            foreach (O owner in owners ?? new O[0])
            {
                T dto = part(owner);
                dto.Tag = owner;
                parts.Add(dto);
            }
            return parts.ToArray();
        }
        
        /// <summary>
        /// Overrides the base count to read and write blockCount, the same field as BlockCount, so
        /// setting either changes both and the base count field is not used for blocks.
        /// </summary>
        [ResolveAttribute(OverriddenBy="BlockCount", DefineToken="count")]
        public override System.Nullable<int> Count
        {
            get
            {
                return this.blockCount;
            }
            set
            {
                this.blockCount = value;
            }
        }
        
        /// <summary>
        /// Reads and writes blockChannel, the same field as BlockChannel, so the two properties
        /// always agree.
        /// </summary>
        [ResolveAttribute(OverriddenBy="BlockChannel", DefineToken="channel")]
        public override string Channel
        {
            get
            {
                return this.blockChannel;
            }
            set
            {
                this.blockChannel = value;
            }
        }
        
        public PortDTO[] Ports
        {
            get
            {
                return this.ports;
            }
            set
            {
                // Assign a whole new array to change children: editing entries of the current
                // array in place leaves m_elements stale and listeners uninformed.
                this.ports = value;
                this.UpdateElements();
            }
        }
        
        public BlockDTO[] Blocks
        {
            get
            {
                return this.blocks;
            }
            set
            {
                this.blocks = value;
                this.UpdateElements();
            }
        }
        
        public BlockDTO[] Attachments
        {
            get
            {
                return this.attachments;
            }
            set
            {
                this.attachments = value;
                this.UpdateElements();
            }
        }

        /// <summary>
        /// The blocks attached to this one; never null.
        /// </summary>
        [XmlIgnore]
        public BlockDTO[] AttachedBlocks
        {
            // Gives a fresh empty array when there are none, so callers can iterate without a null
            // check.
            get { return this.attachments ?? new BlockDTO[0]; }
        }

        /// <summary>
        /// The block this one is attached to, or null.
        /// </summary>
        [XmlIgnore]
        public BlockDTO AttachedTo
        {
            get { return this.attachedTo; }
            set { this.attachedTo = value; }
        }

        /// <summary>
        /// Sink name to value of the block's connections.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, ulong> Connections { get; private set; } = new Dictionary<string, ulong>();

        /// <summary>
        /// False only when the block is marked disabled.
        /// </summary>
        [XmlIgnore]
        public bool IsEnabled
        {
            // Null, meaning unset, counts as enabled; only an explicit false disables.
            get { return this.enabled ?? true; }
        }

        /// <summary>
        /// A direct child by name, or null.
        /// </summary>
        public DiagrammingBaseDTO GetElement(string name)
        {
            DiagrammingBaseDTO element;
            // A null name is answered with null here because Dictionary rejects null keys; with
            // duplicate child names the result is whichever child UpdateElements wrote last.
            return name != null && this.m_elements.TryGetValue(name, out element) ? element : null;
        }

        /// <summary>
        /// The location of a child block by name; empty when it has none.
        /// </summary>
        public Location GetLocation(string name)
        {
            return this.GetLocation(this.GetElement(name));
        }

        /// <summary>
        /// The location of a child block; empty when it has none.
        /// </summary>
        public Location GetLocation(DiagrammingBaseDTO element)
        {
            BlockDTO block = element as BlockDTO;
            // Ports, unknown names and blocks without a Location all give Location.Empty, so the
            // caller cannot tell these apart from a block whose location equals Empty.
            return block != null && block.Location.HasValue ? block.Location.Value : Diagramming.Location.Empty;
        }

        /// <summary>
        /// A copy of the block and its children, without tags, listeners or attachment link.
        /// </summary>
        public object Clone()
        {
            return this.CloneElement();
        }

        protected override DiagrammingBaseDTO CloneElement()
        {
            // The base copy is shallow, so each reference field below is replaced to keep the copy
            // from sharing state with this block.
            BlockDTO copy = (BlockDTO)base.CloneElement();
            // Cleared before UpdateElements runs; otherwise the copy's rebuild would raise the
            // original's CollectionChanged subscribers.
            copy.CollectionChanged = null;
            copy.attachedTo = null;
            // New containers holding the same ActionDTO objects and connection values; the actions
            // themselves are shared.
            copy.actions = new List<ActionDTO>(this.actions);
            copy.Connections = new Dictionary<string, ulong>(this.Connections);
            // The static generic CloneElement dispatches virtually, so nested blocks recurse
            // through this override and the whole tree is copied; null arrays stay null.
            copy.ports = this.ports?.Select(CloneElement).ToArray();
            copy.blocks = this.blocks?.Select(CloneElement).ToArray();
            copy.attachments = this.attachments?.Select(CloneElement).ToArray();
            // The memberwise copy still points at the original's dictionary, which UpdateElements
            // would otherwise clear and refill with the copy's children.
            copy.m_elements = new Dictionary<string, DiagrammingBaseDTO>();
            copy.UpdateElements();
            return copy;
        }

        /// <summary>
        /// Copies the other block's ports in: a port of the same name takes the other's connections
        /// and sources, a port this block lacks is added as a copy.
        /// </summary>
        public void SimpleCopyInPorts(BlockDTO other)
        {
            // New ports are collected and appended once at the end, so m_elements is rebuilt and
            // CollectionChanged raised at most once per call.
            List<PortDTO> added = new List<PortDTO>();
            foreach (PortDTO port in other.Ports ?? new PortDTO[0])
            {
                // If the name belongs to a nested block or attachment, the as-cast gives null and
                // the port is added as a copy; added ports are not yet indexed, so two same-named
                // ports in other are both added.
                PortDTO local = this.GetElement(port.Name) as PortDTO;
                if (local == null)
                {
                    added.Add(CloneElement(port));
                    continue;
                }
                // Connections gets a new list, while Sources is cleared and refilled in place, so
                // any holder of the local Sources dictionary sees the new entries.
                local.Connections = new List<string>(port.Connections);
                local.Sources.Clear();
                foreach (KeyValuePair<string, ulong> source in port.Sources)
                {
                    local.Sources[source.Key] = source.Value;
                }
            }
            if (added.Count > 0)
            {
                // Goes through the Ports setter so the added ports enter m_elements; a block whose
                // Ports was null ends up with just the added ones.
                this.Ports = (this.ports ?? new PortDTO[0]).Concat(added).ToArray();
            }
        }

        private void UpdateElements()
        {
            // Full rebuild: children are indexed in the order ports, blocks, attachments, so on a
            // name clash an attachment wins over a block and a block over a port; unnamed children
            // are left out of the index.
            this.m_elements.Clear();
            foreach (DiagrammingBaseDTO element in ((IEnumerable<DiagrammingBaseDTO>)this.ports ?? new PortDTO[0])
                         .Concat(this.blocks ?? new BlockDTO[0]).Concat(this.attachments ?? new BlockDTO[0]))
            {
                if (element.Name != null)
                {
                    this.m_elements[element.Name] = element;
                }
            }
            // Raised on every rebuild, even when the new array holds the same children as before.
            this.CollectionChanged?.Invoke(this, EventArgs.Empty);
        }
        
        public string Picture
        {
            get
            {
                return this.picture;
            }
            set
            {
                this.picture = value;
            }
        }
        
        [ResolveAttribute(DefaultValue=false)]
        public System.Nullable<bool> Squared
        {
            get
            {
                return this.squared;
            }
            set
            {
                this.squared = value;
            }
        }
        
        public System.Nullable<Location> Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;
            }
        }
        
        public System.Nullable<Dimensions> Dimensions
        {
            get
            {
                return this.dimensions;
            }
            set
            {
                this.dimensions = value;
            }
        }
        
        public Side Side
        {
            get
            {
                return this.side;
            }
            set
            {
                this.side = value;
            }
        }
        
        [ResolveAttribute(DefaultValue=false)]
        public System.Nullable<bool> Dock
        {
            get
            {
                return this.dock;
            }
            set
            {
                this.dock = value;
            }
        }
        
        public System.Nullable<bool> Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }
        
        [ResolveAttribute(DefaultValue=false)]
        public System.Nullable<bool> ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
                this.readOnly = value;
            }
        }
        
        public System.Nullable<bool> Fixed
        {
            get
            {
                return this.isFixed;
            }
            set
            {
                this.isFixed = value;
            }
        }
        
        public System.Nullable<int> PortCount
        {
            get
            {
                return this.portCount;
            }
            set
            {
                this.portCount = value;
            }
        }
        
        public System.Nullable<int> PortChannel
        {
            get
            {
                return this.portChannel;
            }
            set
            {
                this.portChannel = value;
            }
        }
        
        public Side PortSide
        {
            get
            {
                return this.portSide;
            }
            set
            {
                this.portSide = value;
            }
        }
        
        public System.Nullable<int> BlockCount
        {
            get
            {
                return this.blockCount;
            }
            set
            {
                this.blockCount = value;
            }
        }
        
        public string BlockChannel
        {
            get
            {
                return this.blockChannel;
            }
            set
            {
                this.blockChannel = value;
            }
        }
        
        public bool RightToLeft
        {
            get
            {
                return this.rightToLeft;
            }
            set
            {
                this.rightToLeft = value;
            }
        }
        
        public bool Collapsible
        {
            get
            {
                return this.collapsible;
            }
            set
            {
                this.collapsible = value;
            }
        }
        
        public bool IsCollapsed
        {
            get
            {
                return this.isCollapsed;
            }
            set
            {
                this.isCollapsed = value;
            }
        }
        
        public System.Nullable<SortingOrder> SortingOrder
        {
            get
            {
                return this.sortingOrder;
            }
            set
            {
                this.sortingOrder = value;
            }
        }
        
        /// <summary>
        /// Adds an action this block offers.
        /// </summary>
        public void AddAction(ActionDTO action)
        {
            // No null check or duplicate check, so the same action can be added twice.
            this.actions.Add(action);
        }

        public override void Setup()
        {
            // The base hook runs first; the children are only reordered here, and Setup is not
            // called on them.
            base.Setup();
            List<DiagrammingBaseDTO> list = new List<DiagrammingBaseDTO>();
            if ((this.Ports != null))
            {
                list.AddRange(this.Ports);
            }
            if ((this.Blocks != null))
            {
                list.AddRange(this.Blocks);
            }
            if ((this.Attachments != null))
            {
                list.AddRange(this.Attachments);
            }
            if ((list.Count > 0))
            {
                // Sorts with DiagrammingBaseDTO.CompareTo. Example: port P2 with Index 2, port P0
                // with no Index (counted as 0) and block B with Index 1 sort as P0, B, P2, giving
                // Ports [P0, P2] and Blocks [B].
                list.Sort();
                IEnumerable enumerable = list.OfType<PortDTO>();
                if ((enumerable != null))
                {
                    // Each of the three assignments rebuilds m_elements and raises
                    // CollectionChanged, so listeners hear three events per Setup when the block
                    // has children.
                    this.Ports = enumerable.Cast<PortDTO>().ToArray<PortDTO>();
                }
                // AttachmentDTO derives from BlockDTO, so attachments are left out of Blocks here.
                IEnumerable enumerable2 = list.OfType<BlockDTO>().Where(block => !(block is AttachmentDTO));
                if ((enumerable2 != null))
                {
                    this.Blocks = enumerable2.Cast<BlockDTO>().ToArray<BlockDTO>();
                }
                IEnumerable enumerable3 = list.OfType<AttachmentDTO>();
                if ((enumerable3 != null))
                {
                    // Only AttachmentDTO children land here, while any other BlockDTO from the
                    // combined list goes to Blocks above.
                    this.Attachments = enumerable3.Cast<AttachmentDTO>().ToArray<AttachmentDTO>();
                }
            }
        }
    }
}
