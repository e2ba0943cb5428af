namespace Miratia.WISCE.AlgorithmPackager
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using Miratia.WISCE.ClangParseInfo;
    using Miratia.WISCE.Common;
    using Miratia.WISCE.DTOs.Fields;

    /// <summary>
    /// Parses field type annotations, converting the parsed out type object to one matching the internal
    /// type implementation for FieldType in String caseValue version
    /// </summary>
	public class ControlTypeAnnotationParser
    {
		/// <summary>
		/// Annotation key that RecognisedAnnotationKeys exposes through BitFieldFactory.
		/// </summary>
		public const string ControlTypeAnnotationKey = "controltype";

		//caseValue Map internal to the ControlTypeAnnotationParser used to ease refactoring in the future as the implementation
		//in FieldControlType changes.
        private static readonly Dictionary<ControlTypeEnum, int> ControlTypeMap = new Dictionary<ControlTypeEnum, int>
					{{ControlTypeEnum.AllowOverride, ControlTypeEnum.AllowOverride.GetHashCode()},
					 {ControlTypeEnum.ConstantOverride, ControlTypeEnum.ConstantOverride.GetHashCode()},
					 {ControlTypeEnum.ConstantAlwaysWrite, ControlTypeEnum.ConstantAlwaysWrite.GetHashCode()},
					 {ControlTypeEnum.ConstantHideFromUser, ControlTypeEnum.ConstantHideFromUser.GetHashCode()},
					 {ControlTypeEnum.BypassRegister, ControlTypeEnum.BypassRegister.GetHashCode()},
					 {ControlTypeEnum.PressTest, ControlTypeEnum.PressTest.GetHashCode()},
					 {ControlTypeEnum.ReadOnly, ControlTypeEnum.ReadOnly.GetHashCode()}};

	    private FieldInfo parsedFieldInfo;
        /// <summary>
        /// Reporter used to record any messages raised while parsing.
        /// </summary>
		private HeaderParserTypes.IMessageReporter messageReporter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlTypeAnnotationParser"/> class for the
        /// given field.
        /// </summary>
        /// <param name='parsedFieldInfo'>
        /// Information about the parsed field.
        /// </param>
        /// <param name='messageReporter'>
        /// Reporter used to record any messages.
        /// </param>
		public ControlTypeAnnotationParser(FieldInfo parsedFieldInfo, HeaderParserTypes.IMessageReporter messageReporter)
		{
            Contract.Requires(parsedFieldInfo != null);
            // Checked here so that later annotation lookups can index Annotations without a null
            // test.
            Contract.Requires(parsedFieldInfo.Annotations != null);
            Contract.Requires(messageReporter != null);
            this.ParsedFieldInfo = parsedFieldInfo;
            this.MessageReporter = messageReporter;
		}

        private FieldInfo ParsedFieldInfo
        {
            get
            {
                return this.parsedFieldInfo;
            }

            set
            {
                this.parsedFieldInfo = value;
            }
        }

        private HeaderParserTypes.IMessageReporter MessageReporter
        {
            get
            {
                return this.messageReporter;
            }

            set
            {
                this.messageReporter = value;
            }
        }

        /// <summary>
        /// Create a FieldControlType object with the type defined in its annotations.
        /// </summary>
        /// <returns>
        /// List of field control types defined, null if no field control types were defined.
        /// </returns>
        public FieldControlType CreateFieldControlType()
        {
            var controlTypeEnum = GetControlType();

            return controlTypeEnum == default(ControlTypeEnum) ? null : new FieldControlType(controlTypeEnum);
        }

        /// <summary>
        /// Gets the FieldControlType as set in the annotations of the current field.
        /// Reports on control types which are invalid combinations
        /// or unrecognised
        /// </summary>
        private ControlTypeEnum GetControlType()
        {
            string value = this.ParsedFieldInfo.Annotations[ControlTypeAnnotationKey];
            if (string.IsNullOrEmpty(value))
                return default(ControlTypeEnum);

            string problem = "Unrecognised control type '" + value + "'";
            if (value.Contains(","))
                problem = "Invalid control type combination '" + value + "'";
            else
                foreach (ControlTypeEnum controlType in ControlTypeMap.Keys)
                    if (string.Equals(controlType.ToString(), value.Trim(), StringComparison.OrdinalIgnoreCase))
                        return controlType;

            this.MessageReporter.Report(HeaderParserTypes.MessageClass.emcPackagerWarning,
                problem + " for field '" + this.ParsedFieldInfo.Name + "'; ignored.",
                this.ParsedFieldInfo.DeclLine, this.ParsedFieldInfo.DeclColumn, this.ParsedFieldInfo.DeclaringFilename);
            return default(ControlTypeEnum);
        }
	}
}
