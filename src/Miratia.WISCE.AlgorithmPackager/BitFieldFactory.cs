namespace Miratia.WISCE.AlgorithmPackager
{
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using Miratia.WISCE.ClangParseInfo;
    using Miratia.WISCE.Common;
    using Miratia.WISCE.DTOs.Fields;

    using FieldType = Miratia.WISCE.DTOs.Fields.FieldType;

    /// <summary>
    /// Establishes bit field objects, linking to their originating microcode type
    /// </summary>
    public class BitFieldFactory
    {
        /// <summary>
        /// Target types that are not part of standard C, but instead defined within the WISCE 
        /// Device Family Plugin Generator's environment. This is spliced into the beginning of the transformed include file to enable
        /// header parsing without these warnings and errors.
        /// </summary>
        public const string NonStandardTargetTypesIncludeFileContents = @"
#define __Y
#define __Z
typedef int int24_t;
typedef int wm_bool;
typedef int fix_t;
typedef int ae_p24s;
typedef int ae_p24f;
typedef int ae_p16s;
typedef int ae_q56s;
typedef int ae_q32s;
typedef int ae_p24x2s;
typedef int ae_p24x2f;
typedef int ae_p16x2s;
typedef int fix24_t;
typedef int acc56_t;
typedef int cacc56_t;
typedef int fix48_t;
typedef int cfix24_t;
typedef int dfix24_t;
typedef int acc_t;
typedef int int16;
typedef int int32;
typedef int uint16;
typedef int uint32;
typedef int long_t;
typedef int ulong_t;
typedef int int_t;
typedef int uint_t;
typedef int intl_t;
typedef int sInt32;
typedef int sInt64;
typedef int U64;
typedef int S64;
typedef int U32;
typedef int WM_REGVAL;
typedef int UINTPTR;
typedef int S32;
typedef int BOOL;
typedef int VOID;
typedef int U16;
typedef int S16;
typedef int U8;
typedef int S8;
";
        /// <summary>
        /// Keyed by the C type name as it appears in the parsed header. Lookups use the
        /// dictionary's default ordinal comparison, so "U32" and "u32" are distinct keys.
        /// </summary>
        private Dictionary<string, FieldSpec> fieldTypeInfo;
        private HeaderParserTypes.IMessageReporter messageReporter;
        
        /// <summary>
        /// Registered description of one recognised type. The getters do not return the fields
        /// their names suggest: GetStartBit yields maxBits, GetBitLength yields minBits, and
        /// GetIsSigned yields isMultiElement. Callers rely on this mapping as it stands.
        /// </summary>
        private class FieldSpec
        {
            private readonly FieldType fieldType;
            private readonly int minBits;
            private readonly int maxBits;
            private readonly bool isMultiElement;
            
            public FieldSpec(FieldTypes fieldBaseType, int minBits, int maxBits, bool isMultiElement = false)
            {
                
                // Only the base type is recorded. The first argument to FieldType is null, so no
                // further type detail is attached.
                this.fieldType = new FieldType(null, fieldBaseType);
                this.minBits = minBits;
                this.maxBits = maxBits;
                this.isMultiElement = isMultiElement;
            }

            public int GetStartBit()
            {
                return this.maxBits;
            }

            public int GetBitLength()
            {
                return this.minBits;
            }

            public bool GetIsSigned()
            {
                return this.isMultiElement;
            }

            public FieldType GetFieldType()
            {
                return this.fieldType;
            }
        }

        public BitFieldFactory(HeaderParserTypes.IMessageReporter messageReporter)
        {
            // Both properties are assigned before RegisterRecognisedTypes runs, so that
            // registration can write into the map.
            this.MessageReporter = messageReporter;
            this.FieldTypeInfo = new Dictionary<string, FieldSpec>();
            this.BitFieldsWithSetRead = new List<System.Tuple<string, int>>();
            this.BitFieldsWithSetWrite = new List<System.Tuple<string, int>>();
            this.RegisterRecognisedTypes();
        }

        /// <summary>
        /// Packed bit fields (name, field number) that can be read.
        /// </summary>
        public List<System.Tuple<string, int>> BitFieldsWithSetRead { get; private set; }

        /// <summary>
        /// Packed bit fields (name, field number) that can be written.
        /// </summary>
        public List<System.Tuple<string, int>> BitFieldsWithSetWrite { get; private set; }
        
        /// <summary>
        /// Gets the recognised annotation keys. At present this only includes any/all aliases, but could be extended to include user defined annotations.
        /// </summary>
        /// <value>The recognised global annotation keys.</value>
        public static IEnumerable<string> RecognisedGlobalAnnotationKeys
        {
            get 
            {
                // Deferred iterator: the key is produced afresh on each enumeration and nothing is
                // cached.
                yield return DefaultValue.GlobalDefaultKey;
            }
        }

        /// <summary>
        /// Gets the recognised annotation keys. Includes: aliases, units, default and control type
        /// </summary>
        /// <value>The recognised annotation keys.</value>
        public static IEnumerable<string> RecognisedAnnotationKeys
        {
            get 
            {
                yield return UnitsAnnotationParser.UnitsAnnotationKey;
                yield return AliasAnnotationParser.AliasAnnotationKey;
                yield return ControlTypeAnnotationParser.ControlTypeAnnotationKey;
                // Per-field default keys come last, after units, alias and control type. Callers
                // that enumerate this sequence see that order.
                foreach (var key in DefaultValue.RecognisedAnnotationKeys)
                {
                    yield return key;
                }
            }
        }

        /// <summary>
        /// Map of the field types (including those that are not part of standard microcode specification) that can be handled by the BitFieldFactory.
        /// </summary>
        /// <value>The field type info.</value>
        private Dictionary<string, FieldSpec> FieldTypeInfo
        {
            get
            {
                return this.fieldTypeInfo;
            }

            set
            {
                this.fieldTypeInfo = value;
            }
        }

        /// <summary>
        /// Reporter used for any messages raised while creating bit fields.
        /// </summary>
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
        /// Registers the field types that can be handled by the BitFieldFactory.
        /// </summary>
        private void RegisterRecognisedTypes()
        {
            RegisterTypes(FieldTypes.Decimal, 8, false, "char", "signed char", "unsigned char", "U8", "S8");
            RegisterTypes(FieldTypes.Decimal, 16, false, "short", "unsigned short", "int16", "uint16", "U16", "S16");
            RegisterTypes(FieldTypes.Decimal, 24, false, "int24_t");
            RegisterTypes(FieldTypes.Decimal, 32, false, "int", "signed", "unsigned", "signed int", "unsigned int", "long", "unsigned long",
                "int32", "uint32", "long_t", "ulong_t", "int_t", "uint_t", "intl_t", "sInt32", "U32", "S32", "WM_REGVAL", "UINTPTR", "wm_bool", "BOOL");
            RegisterTypes(FieldTypes.Decimal, 64, false, "sInt64", "U64", "S64");
            RegisterTypes(FieldTypes.Fixed, 24, false, "fix_t", "fix24_t", "ae_p24s", "ae_p24f");
            RegisterTypes(FieldTypes.Fixed, 16, false, "ae_p16s");
            RegisterTypes(FieldTypes.Fixed, 32, false, "ae_q32s");
            RegisterTypes(FieldTypes.Fixed, 48, false, "fix48_t");
            RegisterTypes(FieldTypes.Fixed, 56, false, "acc_t", "acc56_t", "ae_q56s");
            RegisterTypes(FieldTypes.Fixed, 48, true, "cfix24_t", "dfix24_t", "ae_p24x2s", "ae_p24x2f");
            RegisterTypes(FieldTypes.Fixed, 32, true, "ae_p16x2s");
            RegisterTypes(FieldTypes.Fixed, 112, true, "cacc56_t");
        }

        private void RegisterTypes(FieldTypes fieldType, int bits, bool isMultiElement, params string[] typeNames)
        {
            foreach (string typeName in typeNames)
                this.FieldTypeInfo[typeName] = new FieldSpec(fieldType, bits, bits, isMultiElement);
        }

        /// <summary>
        /// Looks up the registered information for the given field type.
        /// </summary>
        /// <returns>
        /// The registered information, or null if the field type is not recognised.
        /// </returns>
        /// <param name='fieldType'>
        /// Field type of interest
        /// </param>
        private FieldSpec GetRecognisedMicrocodeType(string fieldType)
        {
            FieldSpec recognisedType;
            // TryGetValue leaves recognisedType null when the type name is not registered. A null
            // fieldType argument makes the dictionary throw instead.
            this.FieldTypeInfo.TryGetValue(fieldType, out recognisedType);
            return recognisedType;
        }

        /// <summary>
        /// Tests if fieldType is registered as one of the known/recognised multi element types.
        /// </summary>
        /// <returns>
        /// <c>true</c> if [is multi element field type] [the specified field type]; otherwise, <c>false</c>.
        /// </returns>
        /// <param name='fieldType'>
        /// Field type of interest
        /// </param>
        public bool FieldIsMultiElement(string fieldType)
        {
            var recognisedType = GetRecognisedMicrocodeType(fieldType);
            // An unregistered type counts as single element rather than raising an error.
            if (recognisedType != null)
            {
                // GetIsSigned returns the multi-element flag given at registration.
                return recognisedType.GetIsSigned();
            }

            return false;
        }

        /// <summary>
        /// Create a BitField instance representing the given parsed field information.
        /// </summary>
        /// <returns>
        /// The from.
        /// </returns>
        /// <param name='parsedFieldInfo'>
        /// Parsed field info.
        /// </param>
        public BitField CreateFrom(FieldInfo parsedFieldInfo)
        {
            var annotations = parsedFieldInfo.Annotations;

            // The prefix-stripped name becomes the field name. SingleOrDefault gives null when
            // there is no alias annotation and throws when there is more than one.
            var bitField = CreateFrom(
                PrettifyFormattingOfName(parsedFieldInfo),
                annotations.GetAnnotationValues(AliasAnnotationParser.AliasAnnotationKey).SingleOrDefault(),
                parsedFieldInfo);

            return bitField;
        }

        /// <summary>
        /// Create a BitField instance with the specified parameters.
        /// </summary>
        /// <returns>
        /// The from.
        /// </returns>
        /// <param name='fieldName'>
        /// Field name.
        /// </param>
        /// <param name='shortName'>
        /// Short name.
        /// </param>
        /// <param name='parsedFieldInfo'>
        /// Parsed field info.
        /// </param>
        public BitField CreateFrom(
            string fieldName,
            string shortName,
            FieldInfo parsedFieldInfo)
        {
            var parsedFieldType = parsedFieldInfo.FieldType;

            // This check runs before anything else reads the type: an unregistered type is
            // reported and throws here.
            EnsureGuardAgainstUnrecognisedMicrocodeTypes(parsedFieldInfo);

            // Get the units from the annotations in the field
            string units;
            var annotations = parsedFieldInfo.Annotations;
            // The return value is ignored. Whatever ends up in units is passed on as the units
            // string.
            UnitsAnnotationParser.TryTranslateUnitsFromAttribute(
                annotations[UnitsAnnotationParser.UnitsAnnotationKey],
                this.messageReporter,
                fieldName,
                out units);

            var defaultValue = new DefaultValue(annotations);

            // Reduces to multiBit = FieldIsMultiElement(parsedFieldType). An unknown type yields
            // false.
            bool multiBit;
            if (!FieldIsMultiElement(parsedFieldType))
            {
                multiBit = false;
            }
            else
            {
                multiBit = true;
            }

            // Filled by GetAccess through its out parameter, but nothing below reads it.
            bool areLowerRateSettingsOnScalerPermitted;
            var bitField = GetBitFieldInstance(
                fieldName,
                shortName,
                multiBit,
                GetRecognisedMicrocodeType(parsedFieldType).GetFieldType(),
                parsedFieldInfo.StartBit,
                parsedFieldInfo.NumBits,
                GetAccess(parsedFieldInfo, out areLowerRateSettingsOnScalerPermitted),
                defaultValue.IsOverridableByUserSettings,
                GetFieldVisibility(parsedFieldInfo),
                GetControlType(parsedFieldInfo),
                parsedFieldInfo.IsReadOnly,
                defaultValue.IsUserSettable,
                defaultValue.CanHaveHomogeneousValue,
                units,
                defaultValue);

            return bitField;
        }

        /// <summary>
        /// Checks that the type of the underlying field is one of the recognised microcode types.
        /// </summary>
        /// <param name='fieldInfo'>
        /// Field info.
        /// </param>
        private void EnsureGuardAgainstUnrecognisedMicrocodeTypes(FieldInfo fieldInfo)
        {
            if (GetRecognisedMicrocodeType(fieldInfo.FieldType) != null)
                return;
            string message = "Field '" + fieldInfo.Name + "' has unrecognised type '" + fieldInfo.FieldType + "'";
            this.MessageReporter.Report(HeaderParserTypes.MessageClass.emcPackagerError, message,
                fieldInfo.DeclLine, fieldInfo.DeclColumn, fieldInfo.DeclaringFilename);
            throw new System.ArgumentException(message);
        }

        /// <summary>
        /// Builds the BitField instance from its individual settings.
        /// </summary>
        private static BitField GetBitFieldInstance(
            string fieldName,
            string shortName,
            bool multiBit,
            FieldType fieldType,
            int startBit,
            int numBits,
            Access access,
            bool isOverridable,
            FieldVisibility visibility,
            FieldControlType controlType,
            bool isReadOnly,
            bool isUserSettable,
            bool canHaveHomogeneousValue,
            string units,
            Default defaultValue)
        {
            var bitField = new BitField();
            bitField.Name = fieldName;
            bitField.ShortName = shortName;
            bitField.Type = fieldType;
            bitField.Top = startBit + numBits - 1;
            bitField.Width = numBits;
            bitField.Access = access;
            access.Write &= !isReadOnly;
            bitField.Visibility = visibility;
            bitField.ControlType = controlType;
            if (units != null)
                bitField.Units = new BitFieldUnits { Value = units };
            if (defaultValue.ValueString != null)
                bitField.Default = new List<Default> { new Default { ValueString = defaultValue.ValueString, Value = defaultValue.Value } };
            return bitField;
        }

        /// <summary>
        /// Gets the access associated with the underlying field.
        /// </summary>
        /// <returns>
        /// The access.
        /// </returns>
        /// <param name='fieldInfo'>
        /// Field info.
        /// </param>
        /// <param name='areLowerRateSettingsOnScalerPermitted'>
        /// Are lower rate settings on scaler permitted.
        /// </param>
        private Access GetAccess(FieldInfo fieldInfo, out bool areLowerRateSettingsOnScalerPermitted)
        {
            Contract.Requires(fieldInfo != null);

            var annotations = fieldInfo.Annotations;

            var accessValue = ReadWriteAccess.ReadWrite;
            // accessValue starts as ReadWrite, but as an out argument the parser must assign it.
            // The value passed to Access is whatever the parser sets.
            var accessAttribute = annotations[ReadWriteAccessAnnotationParser.ReadWriteAccessAnnotationKey];
            ReadWriteAccessAnnotationParser.TryGetReadWriteAccessSpecification(
                accessAttribute,
                this.messageReporter,
                out accessValue,
                out areLowerRateSettingsOnScalerPermitted);

            return new Access(accessValue);
        }

        /// <summary>
        /// Gets the Field Visibility specified for the underlying field.
        /// </summary>
        /// <returns>
        /// The field visibility.
        /// </returns>
        /// <param name='fieldInfo'>
        /// Field info.
        /// </param>
        private FieldVisibility GetFieldVisibility(FieldInfo fieldInfo)
        {
            var annotations = fieldInfo.Annotations;
            var visibility = VisibilityAnnotationParser.GetUserVisibility(
                annotations[VisibilityAnnotationParser.VisibilityAnnotationKey],
                this.messageReporter);
            return new FieldVisibility(visibility);
        }

        /// <summary>
        /// Gets the control type specified for the underlying field in its annotations.
        /// </summary>
        /// <returns>
        /// The control type.
        /// </returns>
        /// <param name='fieldInfo'>
        /// Field info.
        /// </param>
        private FieldControlType GetControlType(FieldInfo fieldInfo)
        {
            // A new parser is created for each field. Its constructor contracts require non-null
            // annotations and a non-null reporter.
            var controlTypeParser = new ControlTypeAnnotationParser(fieldInfo, this.messageReporter);
            return controlTypeParser.CreateFieldControlType();
        }

        /// <summary>
        /// Tests an underlying field to see if the underlying settings can be changed by the end user.
        /// </summary>
        /// <returns>
        /// <c>true</c>, if user settable, <c>false</c> otherwise.
        /// </returns>
        /// <param name='fieldInfo'>
        /// Field info.
        /// </param>
        private bool IsUserSettable(FieldInfo fieldInfo)
        {
            // Settable exactly when the field is not read-only.
            return !fieldInfo.IsReadOnly;
        }

        /// <summary>
        /// Tests an underlying field to see if the firmware setting is allowed to have one setting for every bit stream.
        /// </summary>
        /// <returns>
        /// <c>true</c>, if homogeneous value permitted, <c>false</c> otherwise.
        /// </returns>
        /// <param name='fieldInfo'>
        /// Field info.
        /// </param>
        private bool HasHomogeneousValuePermitted(FieldInfo fieldInfo)
        {
            return false;
        }

        /// <summary>
        /// Defines the list of recognised alias prefixes that are to be removed from all field names. (Remove first instance only, not all.)
        /// </summary>
        /// <returns>
        /// The prettified field name.
        /// </returns>
        /// <param name='fieldInfo'>
        /// Field info.
        /// </param>
        private static string PrettifyFormattingOfName(FieldInfo fieldInfo)
        {
            Contract.Requires(fieldInfo != null);

            // Each RemoveFirst is applied in this chain order. "GlobalRamToModuleSwapper_" is
            // tried before the longer "GlobalRamToModuleAndCoreSwapper_", which it does not match
            // as a substring, so the order of these two does not clash.
            const string module = "GlobalRamToModuleSwapper_";
            const string moduleAndCore = "GlobalRamToModuleAndCoreSwapper_";
            const string moduleListing = "Module_";
            const string coreListing = "Core_";
            const string powerManagementUnit = "PMU_";
            const string arrayIndex = "_ArrayIndex";
            // Example: "Module_Core_Gain_ArrayIndex" becomes "Gain". One occurrence of each of
            // "Module_", "Core_" and "_ArrayIndex" is removed.
            return fieldInfo.Name.RemoveFirst(module).RemoveFirst(moduleAndCore).RemoveFirst(moduleListing)
                .RemoveFirst(coreListing).RemoveFirst(powerManagementUnit).RemoveFirst(arrayIndex);
        }

        /// <summary>
        /// Copies the given bit field, overriding its settings with those given in the annotations of the parsed field.
        /// </summary>
        /// <returns>
        /// The copied bit field.
        /// </returns>
        /// <param name='bitField'>
        /// Bit field to copy.
        /// </param>
        /// <param name='parsedFieldInfo'>
        /// Parsed field info.
        /// </param>
        public BitField CopyBitFieldAndOverrideAnnotations(BitField bitField, FieldInfo parsedFieldInfo)
        {
            return null;
        }

        private void OverrideUnits(BitField bitField, FieldInfo parsedFieldInfo)
        {
        }

        private void OverrideVisibility(BitField bitField, FieldInfo parsedFieldInfo)
        {
        }

        private void OverrideControlType(BitField bitField, FieldInfo parsedFieldInfo)
        {
        }
    }
}
