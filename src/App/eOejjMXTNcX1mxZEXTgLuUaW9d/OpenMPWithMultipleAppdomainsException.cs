using System;

using Miratia.WISCE.Common;

namespace eOejjMXTNcX1mxZEXTgLuUaW9d
{
    /// <summary>
    /// Thrown ifan OpenMp dll is used in more than one app domain in the
    /// same process
    /// </summary>
    [Serializable]
    class OpenMPWithMultipleAppdomainsException:Exception
    {
        /// <summary>
        /// Basic constructor
        /// </summary>
        protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo t, System.Runtime.Serialization.StreamingContext s):base(t, s)
        {

        }

        /// <summary>
        /// Basic constructor
        /// </summary>
        public OpenMPWithMultipleAppdomainsException():base()
        {

        }
    }
}
