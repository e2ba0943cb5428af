using System;

namespace Miratia.WISCE.DTOs.Diagramming
{
    /// <summary>
    /// The definition of a field shown on a diagram (a port's source or gain field).
    /// </summary>
    [Serializable]
    public class FieldDTO : DiagrammingBaseDTO
    {
    }
}
