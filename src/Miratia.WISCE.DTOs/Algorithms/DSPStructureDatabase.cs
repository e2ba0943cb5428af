using System.Collections.Generic;

namespace Miratia.WISCE.DTOs.Algorithms
{
    /// <summary>
    /// The configuration blocks (structure definitions) of an algorithm definition by label.
    /// </summary>
    public class DSPStructureDatabase
    {
        private readonly Dictionary<string, DSPStructureDef> m_structures;

        internal DSPStructureDatabase(Dictionary<string, DSPStructureDef> structures)
        {
            m_structures = structures;
        }

        /// <summary>
        /// The block of a label; throws KeyNotFoundException when the algorithm has none.
        /// </summary>
        public DSPStructureDef StructureDefn(string label)
        {
            return m_structures[label];
        }
    }
}
