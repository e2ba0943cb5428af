/*
 * Wraps a BlockDTO diagram element as a live block object and builds matching Block and Port
 * wrappers for its child DTOs. Each wrapper is stored in its DTO's Tag, and the Blocks, Ports and
 * Attachments properties read the wrappers back from there. Whenever the DTO raises a collection
 * or element change, UpdateBlock re-resolves each attached child's target and keeps the child at
 * its offset. MergeBlock reconciles this tree against another block's tree by child name. Load
 * builds a block tree from a ProtectedBlock XML document through ReadBlock, ReadElements and the
 * per-element readers.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.Diagramming;
using Miratia.WISCE.Plugins;
using Miratia.WISCE.Common.ICore;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Globalization;

namespace Miratia.WISCE.Core
{
    #region Namespaces
    #endregion

    [LicenseProvider(typeof(ComponentLicence))]
    public partial class Block : IDisposable
    {
        #region Constructor

        /// <summary>
        /// LicenseManager.Validate runs once, before the first use of Block; if no licence is
        /// granted it throws LicenseException, so no Block can be created.
        /// </summary>
        static Block()
        {
            LicenseManager.Validate(typeof(Block));
        }

        /// <summary>
        /// This constructor is used for creating protected blocks
        /// </summary>
        /// <param name="parent">Parent Block</param>
        /// <param name="blockDTO">Block DTO</param>
        /// <param name="region">The region that this block is created in</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Block(Block parent, BlockDTO blockDTO, DataRegion region)
        {
            // Storing this wrapper in the DTO's Tag lets a parent's Blocks property and
            // GetElement(...).Tag lookups map the DTO back to its Block.
            m_blockDTO = blockDTO;
            m_blockDTO.Tag = this;

            // From here on, every DTO collection or element change reruns UpdateBlock until
            // Dispose detaches these handlers.
            m_blockDTO.CollectionChanged += this.OnCollectionChanged;
            m_blockDTO.ElementChanged += this.OnElementChanged;

            // A DTO without a location gets Location.Empty instead of null.
            BlockLocation = blockDTO.Location ?? Location.Empty;
            m_parent = parent;

            // set block region
            m_region = (region == null) ? parent.Region : region;

            // the parts the definition holds: a block for each child block, a port for each port
            foreach (BlockDTO child in blockDTO.Blocks ?? new BlockDTO[0])
                new Block(this, child, m_region);
            // Each Port wrapper is kept in its PortDTO's Tag, which is where the Ports property
            // reads it back from.
            foreach (PortDTO port in blockDTO.Ports ?? new PortDTO[0])
                port.Tag = new Port(this, port, m_region);

            // This must come after the child loops, because UpdateBlock reads Blocks, which casts
            // each child DTO's Tag, and each Tag is set only once that child's constructor has
            // run.
            UpdateBlock();
        }

        /// <summary>
        /// This constructor is used by Block creator to create new
        /// block by adding sub block/ports and connection to a base block.
        /// </summary>
        /// <param name="name">Block name</param>
        /// <param name="title">Block title</param>
        /// <param name="location">Block location in the diagram</param>
        /// <param name="childBlocks">Child blocks in the Block</param>
        /// <param name="ports">Ports in the layout</param>
        /// <param name="attachedBlocks">Blocks attached to this layout</param>
        /// <param name="connections">Connection between blocks</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Block(string name, string title, Location location,
                        Block[] childBlocks, Port[] ports,
                        Block[] attachedBlocks, Connection[] connections)
        {
            // This constructor sets no parent and no region, so Parent and Region return null for
            // blocks built this way, including those built by ReadBlock.
            m_blockDTO = new BlockDTO(name, title, childBlocks, ports, attachedBlocks,
                                        connections);
            m_blockDTO.CollectionChanged += this.OnCollectionChanged;
            m_blockDTO.ElementChanged += this.OnElementChanged;

            BlockLocation = location;

            UpdateBlock();
        }

        #endregion
        #region Methods

        private void OnCollectionChanged(object sender, EventArgs e)
        {
            UpdateBlock();
        }

        private void OnElementChanged(object sender, EventArgs e)
        {
            UpdateBlock();
        }

        /// <summary>
        /// For each child with an attachment, the offset from its target is taken in this DTO's
        /// coordinates. AttachedTo is then re-pointed at the Block now tagged on the target's
        /// element, and the child's location is set to that block's BlockLocation plus the offset.
        /// For example, a child at (30,20) whose target is at (10,5) has dx=20 and dy=15; if the
        /// target's BlockLocation is (100,50), the child's coordinates become (120,65).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void UpdateBlock()
        {
            foreach (Block block in Blocks)
            {
                if (block.AttachedTo != null)
                {
                    Location blockLocation = m_blockDTO.GetLocation(block.Name);

                    Location attachedToLocation = m_blockDTO.GetLocation(block.AttachedTo.Name);

                    double dx = blockLocation.X - attachedToLocation.X;
                    double dy = blockLocation.Y - attachedToLocation.Y;


                    block.AttachedTo = (Block)m_blockDTO.GetElement(block.AttachedTo.Name).Tag;

                    Location newLocation = new Location(block.AttachedTo.BlockLocation.X + dx, block.AttachedTo.BlockLocation.Y + dy);

                    blockLocation.X = newLocation.X;
                    blockLocation.Y = newLocation.Y;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each call builds a new array from the child DTOs' Tags, so changing the returned array
        /// does not change the block. The array is empty when the DTO has no Blocks.
        /// </summary>
        public Block[] Blocks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                List<Block> blocks = new List<Block>();
                // The null test is part of the loop condition, so a DTO with no Blocks array
                // yields an empty result.
                for (int block = 0; m_blockDTO.Blocks != null && block < m_blockDTO.Blocks.Length; block++)
                {
                    blocks.Add((Block)m_blockDTO.Blocks[block].Tag);
                }
                return blocks.ToArray();
            }
        }

        public Port[] Ports
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                List<Port> ports = new List<Port>();
                for (int port = 0; m_blockDTO.Ports != null && port < m_blockDTO.Ports.Length; port++)
                {
                    ports.Add((Port)m_blockDTO.Ports[port].Tag);
                }
                return ports.ToArray();
            }
        }

        /// <summary>
        /// The array is built from the DTO's AttachedBlocks in order, using each one's Tag.
        /// </summary>
        public Block[] Attachments
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                List<Block> blocks = new List<Block>();
                for (int block = 0; block < m_blockDTO.AttachedBlocks.Length; block++)
                {
                    blocks.Add((Block)m_blockDTO.AttachedBlocks[block].Tag);
                }
                return blocks.ToArray();
            }
        }

        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_blockDTO.Title; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_blockDTO.Title = value; }
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_blockDTO.Name; }
        }

        public Location BlockLocation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_location; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_location = value; } // Should not be accessible this way
        }

        public virtual BlockDTO DTO
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_blockDTO;
            }
        }

        public virtual bool IsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_blockDTO.IsEnabled;
            }
        }

        public Block Parent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_parent; }
        }
        public DataRegion Region
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_region; }
        }
        /// <summary>
        /// The getter maps the DTO's AttachedTo back to its Block through the Tag. The setter
        /// ignores null, so an existing attachment cannot be cleared through this property.
        /// </summary>
        public Block AttachedTo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_blockDTO.AttachedTo == null ? null : (Block)m_blockDTO.AttachedTo.Tag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != null)
                {
                    m_blockDTO.AttachedTo = value.DTO;
                }
            }
        }
        /// <summary>
        /// Returns a live view of the connection dictionary's values, in no particular order.
        /// Changes made with AddConnection or RemoveConnection show up in an enumeration started
        /// later.
        /// </summary>
        public virtual IEnumerable<Connection> Connections
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_connections.Values;
            }
        }

        #endregion

        #region Methods

        #region Connection and Setting methods for Multi API's
        /// <summary>
        /// Connections are keyed by sink name. A sink that is already connected is left as it is
        /// and null is returned, so a null result means the sink was a duplicate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Connection AddConnection(string sink, ulong values)
        {
            if (!m_connections.ContainsKey(sink))
            {
                Connection conn = new Connection(sink, values);
                m_connections[sink] = conn;
                return conn;
            }
           return null;
        }


        /// <summary>
        /// Returns the removed connection, or null when no connection to that sink exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Connection RemoveConnection(string sink)
        {
            if (m_connections.ContainsKey(sink))
            {
                Connection conn = m_connections[sink];
                m_connections.Remove(sink);
                return conn;
            }
           return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SinkIsConnected(string sink)
        {
           return m_connections.ContainsKey(sink);
        }


        #endregion

        #region Missing Methods for Multi API's

        /// <summary>
        /// Follows m_parent links up to the root. A block with no parent returns itself, which
        /// includes every block built by the XML readers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Block GetMainBlock()
        {
            Block retBlock = this;

            // find & return main parent
            while (retBlock.m_parent != null)
                retBlock = retBlock.m_parent;

            return retBlock;
        }


        #region Merging of base and Update blocks

        /// <summary>
        /// Uses this block as the local side of the static merge below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WM_RESULT MergeBlock(Block mergeBlock, bool commit)
        {
            return MergeBlock(this, mergeBlock, commit);
        }

        /// <summary>
        /// The steps are: check the attachment, merge the matching children recursively, add
        /// children that only the merge block has, then copy the ports. When the two attachment
        /// names differ, the merge goes on only if the local target is missing from the local DTO
        /// and the merge target exists in the merge DTO; in every other case WMR_FAILURE is
        /// returned before any child is touched. Each child's result is ORed into the returned
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WM_RESULT MergeBlock(Block localBlock, Block mergeBlock, bool commit)
        {
            WM_RESULT merge = WM_RESULT.WMR_SUCCESS;

            // update block-block connection if necessary
            if (localBlock.AttachedTo != null && mergeBlock.AttachedTo != null && localBlock.AttachedTo.Name != mergeBlock.AttachedTo.Name)
            {
                if ((localBlock.DTO.GetElement(localBlock.AttachedTo.Name) == null) && //this means that attachedTo is actually null, its just the incorrect source layout has been pulled
                    (mergeBlock.DTO.GetElement(mergeBlock.AttachedTo.Name) != null))
                {
                    localBlock.AttachedTo = ((Block)mergeBlock.DTO.GetElement(mergeBlock.AttachedTo.Name).Tag);
                }
                else
                {
                    return WM_RESULT.WMR_FAILURE;
                }
            }

            // merge child blocks - for reference blocks, the tag element 
            // may be null at this point..
            foreach (Block child in localBlock.Blocks)
            {
                // Children are matched by name. A local child is skipped when the merge block has
                // no element of that name, or when that element has no Block in its Tag yet.
                if (mergeBlock.DTO.GetElement(child.Name) != null && mergeBlock.DTO.GetElement(child.Name).Tag != null)
                {
                    merge |= MergeBlock(child, (Block)(mergeBlock.DTO.GetElement(child.Name)).Tag, commit);
                }
            }

            // now add any blocks that are not in the local layout
            foreach (BlockDTO dtoChild in mergeBlock.m_blockDTO.Blocks)
            {
                if (localBlock.DTO.GetElement(dtoChild.Name) == null)
                {
                    // add
                    if (commit)
                    {
                        // The missing child is cloned from the merge DTO and wrapped with
                        // localBlock as its parent and the merge block's region. Its state is then
                        // marked BLOCKADDED. With commit false, the child is only detected and
                        // nothing is added.
                        Block newBlock = new Block(localBlock, (BlockDTO)dtoChild.Clone(), mergeBlock.Region);
                        ((Payload)newBlock.DTO.Tag).BlockState = BlockState.BLOCKADDED;
                    }
                }
            }

            // copy ports from merge bloock
            if (commit)
            {
                // Ports are copied only on commit, after all the child merging.
                localBlock.DTO.SimpleCopyInPorts(mergeBlock.DTO);
            }

            return merge;
        }

        /// <summary>
        /// Returns the names of the reference block's elements that this block's DTO cannot
        /// resolve. The array is empty when nothing is missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetMissingChildBlocks(Block refBlock)
        {
            List<string> nameList = new List<string>();
            foreach (string s in refBlock.DTO.m_elements.Keys)
            {
                if (DTO.GetElement(s) == null)
                {
                    nameList.Add(s);
                }
            }

            return nameList.ToArray();
        }
        #endregion

        /// <summary>
        /// Loads a Block from an Xml file
        /// </summary>
        /// <param name="fileName">The name of the file that contains the Block</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Block Load(string fileName)
        {
            // Setting XmlResolver to null means external resources such as DTDs are not fetched.
            // MoveToContent skips the declaration and whitespace so that ReadBlock sees the root
            // element. The result is null unless the root is a ProtectedBlock.
            using (XmlTextReader xr = new XmlTextReader(fileName))
            {
                xr.XmlResolver = null;
                xr.MoveToContent();
                return ReadBlock(xr);
            }
        }

        #endregion
        #region Load Methods for Xml file

        /// <summary>
        /// Rebinds this wrapper to DTO t. It takes e's parent, and takes x as the region only when
        /// e has no DTO; otherwise it takes e's region. It then recomputes attachment offsets for
        /// e's children in the same way as UpdateBlock.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize(Block e, BlockDTO t, DataRegion x)
        {
            m_blockDTO = t;

            m_blockDTO.SetTag(e, e);
            m_blockDTO.CollectionChanged += this.OnCollectionChanged;
            m_blockDTO.ElementChanged += this.OnElementChanged;

            BlockLocation = m_blockDTO.Location ?? Location.Empty;
            m_parent = e.m_parent;

            // set block region
            m_region = (e.DTO == null) ? x : e.m_region;

            foreach (BlockDTO childDTO in e.m_blockDTO.Blocks)
            {

                Block block = (Block)childDTO.Tag;
                if (block.AttachedTo != null)
                {
                    Location blockLocation = m_blockDTO.GetLocation(block.Name);
                    Location attachedToLocation = m_blockDTO.GetLocation(m_blockDTO.GetElement(block.AttachedTo.Name));
                    double dx = blockLocation.X - attachedToLocation.X;
                    double dy = blockLocation.Y - attachedToLocation.Y;
                    block.AttachedTo =
                        (Block)m_blockDTO.GetElement(block.AttachedTo.Name).Tag;

                    Location newLocation =
                        new Location(block.AttachedTo.BlockLocation.X + dx,
                                     block.AttachedTo.BlockLocation.Y + dy);
                    blockLocation.X = newLocation.X;
                    blockLocation.Y = newLocation.Y;
                }
            }

            foreach (PortDTO portDTO in e.m_blockDTO.Ports)
            {
                // Each of e's ports gets a new data element, added to region x for that port's
                // region, and is pointed at this wrapper's DTO.
                DataElement de = (DataElement)x.AddNewDataElement(portDTO.Region).Content;
                ((Port)portDTO.Tag).m_dataElement = de;
                ((Port)portDTO.Tag).m_blockDTO = m_blockDTO;
            }
        }

        /// <summary>
        /// Only a ProtectedBlock element produces a block; any other element gives null. The name,
        /// title and location come from attributes and the children from ReadElements. The block is
        /// built with no attached blocks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Block ReadBlock(XmlReader e)
        {
            Block retVal = null;

            string name;
            // Trim('/') removes slashes from both ends of the element name before it is compared.
            if (e.Name.Trim('/') == "ProtectedBlock")
            {
                name = e.GetAttribute("Name");
                string title = e.GetAttribute("Title");
                Location loc = ReadLocation(e);

                List<Connection> connectionList = new List<Connection>();
                List<Port> portList = new List<Port>();
                List<Block> blockList = new List<Block>();
                ReadElements(e, connectionList, portList, blockList);

                #region Connections

                Connection[] connections = connectionList.ToArray();
                #endregion

                #region Ports

                Port[] ports = portList.ToArray();
                #endregion

                #region Blocks

                Block[] blocks = blockList.ToArray();
                #endregion

                retVal = new Block(name, title,
                              loc, blocks, ports, null, connections);
            }

            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadElements(XmlReader e, List<Connection> connectionList, List<Port> portList, List<Block> blockList)
        {
            // ReadSubtree limits reading to the current element, and the first Read positions on
            // that element itself, so the loop visits only its descendants. Disposing the subtree
            // reader leaves the outer reader at the end of the element, so a nested block's
            // contents are not visited a second time by its parent's loop.
            using (XmlReader innerReader = e.ReadSubtree())
            {
                innerReader.Read();
                while (innerReader.Read())
                {
                    if (innerReader.IsStartElement())
                    {
                        // Element names other than Connection, Port and ProtectedBlock are
                        // ignored. A nested ProtectedBlock recurses through ReadBlock.
                        switch (innerReader.Name.Trim('/'))
                        {
                            case "Connection":
                                Connection connection = ReadConnection(innerReader);
                                if (connection != null)
                                {
                                    connectionList.Add(connection);
                                }
                                break;
                            case "Port":
                                Port port = ReadPort(innerReader);
                                if (port != null)
                                {
                                    portList.Add(port);
                                }
                                break;
                            case "ProtectedBlock":
                                Block block = ReadBlock(innerReader);
                                if (block != null)
                                {
                                    block.m_parent = null;
                                    blockList.Add(block);
                                }
                                break;
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Connection ReadConnection(XmlReader e)
        {
            Connection retVal = null;

            if (e.Name.Trim('/') == "Connection")
            {
                string name =
                    e.GetAttribute("Name");

                // UInt64.Parse uses the current culture and throws when the Value attribute is
                // missing, is not numeric, or is out of range; for example, "42" gives 42.
                ulong value = UInt64.Parse(e.GetAttribute("Value"));

                retVal =
                    new Connection(name, value);
            }

            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Port ReadPort(XmlReader e)
        {
            Port retVal = null;

            if (e.Name.Trim('/') == "Port")
            {
                string name =
                    e.GetAttribute("Name");

                string title =
                    e.GetAttribute("Title");

                retVal = new Port(name, title);

                // The port's data element reads its schema and then its data from the same reader,
                // at the Port element's position.
                retVal.m_dataElement = new DataElement();

                retVal.m_dataElement.ReadXmlSchema(e);

                retVal.m_dataElement.ReadXml(e);

            }

            return retVal;
        }

        /// <summary>
        /// Parses a "x,y" attribute with the invariant culture; for example, "12.5,40" gives (12.5,
        /// 40). A missing or empty attribute, or any count of parts other than two such as "1,2,3",
        /// gives Location.Empty. A part that is not a number throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Location ReadLocation(XmlReader e)
        {
            Location retVal = Location.Empty;

            string location = e.GetAttribute("Location");

            if (!string.IsNullOrEmpty(location))
            {
                string[] coordinates =
                    location.Split(new char[] { ',' });

                if (coordinates.Length == 2)
                {
                    retVal = new Location(double.Parse(coordinates[0], CultureInfo.InvariantCulture),
                                            double.Parse(coordinates[1], CultureInfo.InvariantCulture));
                }
            }

            return retVal;
        }

        #endregion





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
            // Only detaches the handlers added at construction, so later DTO edits no longer call
            // UpdateBlock; child blocks and ports are left untouched.
            if (bDisposing && m_blockDTO != null)
            {
                m_blockDTO.CollectionChanged -= this.OnCollectionChanged;
                m_blockDTO.ElementChanged -= this.OnElementChanged;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            // GC.SuppressFinalize tells the runtime that no finalizer needs to run for this
            // instance after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        #endregion
        protected DataRegion m_region;
        protected BlockDTO m_blockDTO;
        private string m_name;
        private string m_title;
        private Location m_location;
        private Block m_parent;
        /// <summary>
        /// Sink name to connection for this block only. This map is kept apart from the DTO and
        /// from each Port's own connection list.
        /// </summary>
        private Dictionary<string, Connection> m_connections = new Dictionary<string, Connection>();
        private Block[] m_blocks;
        private Port[] m_ports;
        private Block[] m_attachedBlocks;
        private Block m_attachedTo;
    }
}
