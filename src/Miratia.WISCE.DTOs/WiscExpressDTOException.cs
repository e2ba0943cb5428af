using System;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.DTOs
{
    /// <summary>
    /// An error in a DTO's data, with its kind.
    /// </summary>
    [Serializable]
    public class WiscExpressDTOException : Exception
    {
        public WiscExpressDTOException(ErrorCode errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        public ErrorCode ErrorCode { get; private set; }
    }
}
