using System.Xml.Serialization;

using Miratia.WISCE.ClangParseInfo;
using Miratia.WISCE.AlgorithmPackager.HeaderParserTypes;

using Miratia.WISCE.AlgorithmPackager;
using Miratia.WISCE.Common;
using Miratia.WISCE.Core;
using Miratia.WISCE.DTOs;

namespace AlgorithmPackagerForms
{
    /// <summary>
    /// ParseFieldReporter : Management for parsing a field
    /// </summary>
    internal class ParseFieldReporter
    { 

        #region Private Members

        /// <summary>
        /// Name of the operation that marks a combined field.
        /// </summary>
        public const string CombineOperation = "combine";

        private FieldInfo fieldInfo;
        private IMessageReporter messageReporter;

        #endregion Private Members
        /// <summary>
		/// Constructor 
		/// </summary>
        /// <param name="fieldInfo"></param>
        /// <param name="messageReporter"></param>
        public ParseFieldReporter(FieldInfo fieldInfo, IMessageReporter messageReporter)
		{
            this.fieldInfo = fieldInfo;
			this.messageReporter = messageReporter;
		}

        /// <summary>
        /// Property definition for fieldInfo
        /// </summary>
        private FieldInfo FieldInfo
        {
            get { return fieldInfo; }
            set { fieldInfo = value; }
        }

        /// <summary>
        /// Property definition for IMessageReporter interface
        /// </summary>
        private IMessageReporter IMessageReporter
        {
            get { return messageReporter; }
            set { messageReporter = value; }
        }

        /// <summary>
        /// Check the field of the giving file
        /// </summary>
        /// <returns>True or False</returns>
        public bool IsValid()
        {
            // Every field is reported as valid; nothing in fieldInfo is read.
            return true;

        }

    }

}
