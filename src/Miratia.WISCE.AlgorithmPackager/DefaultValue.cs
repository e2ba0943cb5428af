namespace Miratia.WISCE.AlgorithmPackager
{
    using System.Collections.Generic;
    using Miratia.WISCE.ClangParseInfo;
    using Miratia.WISCE.Common;
    using Miratia.WISCE.DTOs.Fields;

    /// <summary>
    /// The default value of a field, from its "default" annotation or else from a global
    /// "globaldefault" annotation above it.
    /// </summary>
    public class DefaultValue : Default
    {
        public const string DefaultKey = "default";

        public const string GlobalDefaultKey = "globaldefault";

        public DefaultValue(FieldAnnotations annotations)
        {
            string value = annotations[DefaultKey];
            IsGlobal = value == null && annotations[GlobalDefaultKey] != null;
            ValueString = value ?? annotations[GlobalDefaultKey];
            ulong parsed;
            if (ValueString != null && StringUtils.TryParseValue(ValueString, out parsed))
                Value = parsed;
        }

        public static IEnumerable<string> RecognisedAnnotationKeys
        {
            get { yield return DefaultKey; }
        }

        /// <summary>
        /// The value comes from a global default, not from the field itself.
        /// </summary>
        private bool IsGlobal { get; set; }

        public bool IsOverridableByUserSettings
        {
            get { return IsGlobal; }
        }

        public bool IsUserSettable
        {
            get { return ValueString != null; }
        }

        public bool CanHaveHomogeneousValue
        {
            get { return IsGlobal; }
        }
    }
}
