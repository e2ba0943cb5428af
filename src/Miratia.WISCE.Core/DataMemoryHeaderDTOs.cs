/*
 * Groups four DSPAlgorithmDTO values into one object with public fields: the data memory revision
 * header, the data memory header, the algorithm header and the algorithm list terminator.
 */
using Miratia.WISCE.DTOs.Algorithms;

namespace Miratia.WISCE.Core
{
    public class DataMemoryHeaderDTOs
    {
        public DSPAlgorithmDTO dataMemoryRevisionHeaderDTO;
        public DSPAlgorithmDTO dataMemoryHeaderDTO;
        public DSPAlgorithmDTO algorithmHeaderDTO;
        public DSPAlgorithmDTO algorithmListTerminatorDTO;

        /// <summary>
        /// Each argument is stored as given, in parameter order, with no null check, so a null
        /// argument leaves its field null.
        /// </summary>
        public DataMemoryHeaderDTOs(
            DSPAlgorithmDTO dataMemoryRevisionHeader,
            DSPAlgorithmDTO dataMemoryHeader,
            DSPAlgorithmDTO algorithmHeader,
            DSPAlgorithmDTO algorithmListTerminator)
        {
            this.dataMemoryRevisionHeaderDTO = dataMemoryRevisionHeader;
            this.dataMemoryHeaderDTO = dataMemoryHeader;
            this.algorithmHeaderDTO = algorithmHeader;
            this.algorithmListTerminatorDTO = algorithmListTerminator;
        }
    }
}
