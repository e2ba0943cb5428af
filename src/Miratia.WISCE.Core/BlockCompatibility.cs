namespace Miratia.WISCE.Core
{
    public partial class Block
    {
        /// <summary>
        /// A fixed block is part of every design and cannot be disabled
        /// </summary>
        public bool IsMandatory
        {
            get { return DTO.Fixed == true; }
        }

        /// <summary>
        /// Whether another block is of the same type as this one
        /// </summary>
        public bool IsCompatibleWith(Block other)
        {
            return other != null && DTO.Type == other.DTO.Type;
        }
    }
}
