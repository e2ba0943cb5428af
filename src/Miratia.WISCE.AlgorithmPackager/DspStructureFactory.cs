/*
 * Turns structs parsed from a C header into DSPStructureDef entries keyed by struct name, each
 * holding one DSPFieldDef per field, and gives every struct a short name. The constructor runs all
 * of it through Build. Build first builds field lists and groups structs into buckets keyed by
 * lowercase short name. It then renames structs in shared buckets by prefixing part of their long
 * name, applies the final names and descriptions, and records each bitfield's position with a
 * BitFieldFactory. Short names still shared by different long names are reported as errors, while
 * over-long names and large structs produce warnings and info messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Miratia.WISCE.DTOs.Algorithms;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.CGTypeHelpers;
using Miratia.WISCE.ClangParseInfo;


namespace Miratia.WISCE.AlgorithmPackager
{
    public class DspStructureFactory
    {
        #region Constants

        /// <summary>
        /// Length above which SetShortNameAndDescription warns; the name itself is never truncated.
        /// </summary>
        private const int SvgMaximumShortNamesLength = 31;
        /// <summary>
        /// Budget MakeShortNamesUnique uses when prefixing; a renamed short name of at most this
        /// length stays within it.
        /// </summary>
        private const int WisceMaximumShortNamesLength = 16;

        #endregion

        #region Fields

        /// <summary>
        /// Key is the lowercase short name, so matching is case-insensitive; each tuple holds the
        /// short name as spelled plus the struct that owns it.
        /// </summary>
        Dictionary<string, List<Tuple<string, StructInfo>>> structShortNames;

        #endregion

        #region Auto-properties

        /// <summary>
        /// The names of all the algorithms which have the supplied struct as their API type.
        /// </summary>
        public List<string> AlgorithmNames
        { get; private set; }

        /// <summary>
        /// Recreated by each Build; CreateBitFieldEntry appends bitfield positions to its read and
        /// write lists.
        /// </summary>
        private BitFieldFactory BitFieldFactory
        { get; set; }

        /// <summary>
        /// The collection of DSPStructure definitions that have been created by the factory.
        /// </summary>
        public HeaderParserTypes.StructDictionary DefinedStructures
        { get; private set; }

        private HeaderParserTypes.IMessageReporter MessageReporter
        { get; set; }

        private Miratia.WISCE.Common.DSPCoreType CoreType
        { get; set; }

        /// <summary>
        /// Gates the long-name warnings in SetShortNameAndDescription and the ambiguity warnings in
        /// RegisterFieldShortName; collision errors are reported regardless.
        /// </summary>
        private bool SuppressShortNameLengthWarnings
        { get; set; }

        /// <summary>
        /// Set per struct inside Build's first loop and read straight back there.
        /// </summary>
        private string CurrentShortName
        { get; set; }

        private string CurrentLowerCaseShortName
        { get; set; }

        #endregion

        /// <summary>
        /// The reporter and the suppression flag must be set before Build, which reports messages,
        /// hands the reporter to a new BitFieldFactory and checks the flag; AlgorithmNames is
        /// assigned only afterwards, so it is still unset while Build runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DspStructureFactory(IEnumerable<StructInfo> parsedStructInfos, HeaderParserTypes.IMessageReporter messageReporter, bool suppressShortNameLengthWarnings, DSPCoreType coreType, List<string> algorithmNames)
        {
            this.MessageReporter = messageReporter;
            this.CoreType = coreType;
            this.SuppressShortNameLengthWarnings = suppressShortNameLengthWarnings;
            this.Build(parsedStructInfos, coreType);
            this.AlgorithmNames = algorithmNames;
        }

        #region API methods

        /// <summary>
        /// Create a new DSPStructureFieldDef for the local source field info based on the latest saved informaion on the corresponding structure and writable level 
        /// (stored in the framework - in theory the module designers will have done any attribute edits)
        /// </summary>
        /// <param name="parsedFieldInfo"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DSPFieldDef CreateFieldDefFor(FieldInfo parsedFieldInfo)
        {
            // Same conversion Build uses for struct fields, but nothing is recorded with the
            // BitFieldFactory here.
            return this.CreateFieldDef(parsedFieldInfo);
        }

        #endregion

        #region Underlying jiggery-pokery

        /// <summary>
        /// Create all the defined structures.
        /// Also, create the seperate utility structure containing the bit fields for packed bit fields.
        /// </summary>
        /// <param name="parsedStructInfos">A collection of structures parsed from  a C header file.
        /// These structures will be used to populate the DefinedStructures collection.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Build(IEnumerable<StructInfo> parsedStructInfos, DSPCoreType coreType)
        {
            // Every collection is replaced, so nothing from an earlier build survives; the
            // bitfield factory needs MessageReporter, which the constructor assigns first.
            this.structShortNames = new Dictionary<string, List<Tuple<string, StructInfo>>>();
            this.DefinedStructures = new HeaderParserTypes.StructDictionary();
            this.BitFieldFactory = new BitFieldFactory(this.MessageReporter);

            // Make DSP structures from parsed structures
            foreach (StructInfo parsedStructInfo in parsedStructInfos)
            {
                var dspStructureDef = new DSPStructureDef();
                // DataObjDefRef carries the struct's full name, which the short-name length
                // warning later quotes.
                dspStructureDef.DataObjDefRef = parsedStructInfo.Name;

                // Fields go into AllFields in declaration order; the bitfield pass later searches
                // this list.
                this.AddStructureFields(parsedStructInfo, dspStructureDef);
                this.ReportLargeStruct(parsedStructInfo, dspStructureDef);

                // Keyed by Name; the name-assignment loop and the bitfield pass both look
                // structures up by this key.
                DefinedStructures.Add(parsedStructInfo.Name, dspStructureDef);

                // Create unique shortNames for each struct.
                this.CurrentShortName = parsedStructInfo.ShortName;
                // Lowercasing puts names differing only in case, such as "EqGain" and "eqgain", in
                // one bucket.
                this.CurrentLowerCaseShortName = parsedStructInfo.ShortName.ToLower();
                // With replaceExistingStruct false no bucket is removed, so every struct is
                // appended; two structs with the same lowercase name leave a bucket of two.
                this.RegisterStructShortName(parsedStructInfo, this.CurrentShortName, this.CurrentLowerCaseShortName,
                    !structShortNames.ContainsKey(this.CurrentLowerCaseShortName), false);
            }

            // Must precede the next loop so that names are applied only after renaming has settled
            // the buckets.
            this.MakeShortNamesUnique(structShortNames);
            // Renaming re-adds each entry once, so every struct receives exactly one final short
            // name and its parsed description here.
            foreach (Tuple<string, StructInfo> entry in structShortNames.Values.SelectMany(bucket => bucket))
                this.SetShortNameAndDescription(entry.Item2, DefinedStructures[entry.Item2.Name], entry.Item1, entry.Item2.Description);

            #region BitField structure generation

            // Ps the exported structures, and build a dictionary of word bit field selections.
            foreach (StructInfo parsedStructInfo in parsedStructInfos)
            {
                // Find matching DSP struct in defined collection
                DSPStructureDef dspStructureDef = DefinedStructures[parsedStructInfo.Name];

                // Depends on AllFields already filled by AddStructureFields in the first loop.
                this.CollectBitFields(parsedStructInfo, dspStructureDef);
            }

            #endregion

            #region Long Name/ Short Name Collision detection

            // Runs last, on the buckets as they stand after renaming.
            this.DetectShortNameCollisions();

            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DetectShortNameCollisions()
        {
            // Only buckets still holding more than one struct are checked.
            foreach (var item in structShortNames.Where(entry => entry.Value.Count > 1))
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    for (int j = i + 1; j < item.Value.Count; j++)
                    {
                        var structBeingChecked = item.Value[i];
                        var structBeingCompared = item.Value[j];

                        // Pairs sharing a LongName are not reported; every differing pair yields
                        // its own error, so three distinct long names in one bucket give three
                        // errors.
                        if (structBeingChecked.Item2.LongName != structBeingCompared.Item2.LongName)
                        {
                            MessageReporter.MessageReport(@"Shortname '" + structBeingCompared.Item1
                                + "' belonging to struct '" + structBeingCompared.Item2.LongName
                                + "' collides with identical shortname in struct '" + structBeingChecked.Item2.LongName
                                + "'", HeaderParserTypes.ReportSeverity.ERROR);
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<DSPStructureDef> GetDefinedStructureList()
        {
            // Returns a new list, so changes to it do not touch DefinedStructures.
            return DefinedStructures.Values.ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReportLargeStruct(StructInfo si, DSPStructureDef dspStructureDef)
        {
            // Informational only: 21 fields triggers the message, 20 does not.
            if (si.Fields.Count > 20)
                MessageReporter.MessageReport(@"Struct '" + si.Name + "' has " + si.Fields.Count + " members - recommend splitting into separate structs", HeaderParserTypes.ReportSeverity.INFO);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetFieldVisibility(DSPFieldDef parsedFieldInfo, VisibilityType suppliedVisibility)
        {
            parsedFieldInfo.FieldVisibility = suppliedVisibility;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetShortNameAndDescription(StructInfo si, DSPStructureDef dspStructureDef, string shortName, string javadoc)
        {
            dspStructureDef.ShortName = shortName;

            // A 32-character name triggers both warnings and a 31-character one neither; the name
            // is assigned either way.
            if (!this.SuppressShortNameLengthWarnings && dspStructureDef.ShortName.Length > SvgMaximumShortNamesLength)
            {
                MessageReporter.MessageReport("The shortname '" + dspStructureDef.ShortName + "' assigned to structure '" + dspStructureDef.DataObjDefRef + "' is " + dspStructureDef.ShortName.Length + " characters long", HeaderParserTypes.ReportSeverity.WARNING);
                MessageReporter.MessageReport("The maximum recommended length for SVG is " + SvgMaximumShortNamesLength + " characters - please adjust the shortname manually", HeaderParserTypes.ReportSeverity.WARNING);
            }

            dspStructureDef.DataObjDefDescription = javadoc;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddStructureFields(StructInfo si, DSPStructureDef dspStructureDef)
        {
            foreach (FieldInfo field in si.Fields)
            {
                // Goes through the public entry point, so struct fields get the same type routing
                // as any other caller's fields.
                dspStructureDef.AllFields.Add(this.CreateFieldDefFor(field));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectBitFields(StructInfo si, DSPStructureDef dspStructureDef)
        {
            foreach (FieldInfo field in si.Fields)
            {
                // The returned definition is discarded; only bitfields leave an effect, their
                // positions recorded in the BitFieldFactory.
                this.CreateBitFieldEntry(dspStructureDef, field);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterFieldShortName(StructInfo si, Dictionary<string, List<Tuple<string, StructInfo>>> structShortNames, DSPFieldDef fieldDef, string shortName, string lowerCaseShortName, bool isUniqueShortName)
        {
            // Warns only when warnings are not suppressed and the name is already taken; the name
            // is bucketed either way.
            if (!this.SuppressShortNameLengthWarnings && isUniqueShortName == false)
            {
                MessageReporter.MessageReport("Ambiguous shortname '" + shortName + "' specified for field " + fieldDef.FieldIndex +
                    " in struct '" + si.Name + "' - this may cause collisions in code generation.", HeaderParserTypes.ReportSeverity.WARNING);
                MessageReporter.MessageReport("Maximum shortname length is currently defined as " + WisceMaximumShortNamesLength +
                    " characters - check 'SURROUND2_M' in WISCE, 'SVG_STRUCT_NAME_MATCH_STRING' in svgu.mas",
                    HeaderParserTypes.ReportSeverity.WARNING);
            }

            // Argument order matters: AddToShortNameBucket keys by its third parameter, so the
            // lowercase name becomes the key and the original spelling is stored.
            this.AddToShortNameBucket(structShortNames, shortName, lowerCaseShortName, si);
        }

        /// <summary>
        /// Appends to the bucket for the key, creating it on first use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddToShortNameBucket(Dictionary<string, List<Tuple<string, StructInfo>>> e, string v, string shortName, StructInfo si)
        {
            // add shortname to list for this shortName bucket
            if (e.ContainsKey(shortName))
                e[shortName].Add(new Tuple<string, StructInfo>(v, si));
            else
                e.Add(shortName, new List<Tuple<string, StructInfo>> { new Tuple<string, StructInfo>(v, si) });
        }

        /// <summary>
        /// Entries keep insertion order, which the pair loops in DetectShortNameCollisions follow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddToLowerCaseShortNameBucket(Dictionary<string, List<Tuple<string, StructInfo>>> structShortNames, string lowerCaseShortName, string shortName, StructInfo si)
        {
            // add shortname to dictionary with shortname bucket
            if (structShortNames.ContainsKey(lowerCaseShortName))
            {
                structShortNames[lowerCaseShortName].Add(new Tuple<string, StructInfo>(shortName, si));
            }
            else
            {
                structShortNames.Add(lowerCaseShortName, new List<Tuple<string, StructInfo>>
                    { new Tuple<string, StructInfo>(shortName, si) });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakeShortNamesUnique(Dictionary<string, List<Tuple<string, StructInfo>>> structShortNames)
        {
            // ToList takes a snapshot, so the loop can remove and add dictionary keys while
            // iterating.
            foreach (var item in structShortNames.Where(entry => entry.Value.Count > 1).ToList())
            {
                // The shared key is dropped; each member is re-added under its renamed key, which
                // may join another renamed entry or an existing bucket.
                structShortNames.Remove(item.Key);

                foreach (var structItem in item.Value)
                {
                    StructInfo si = structItem.Item2;
                    string newShortname = structItem.Item1;
                    string shortenedLongName = si.LongName;
                    // Room left under the 16-character budget, floored at 0; a short name of 16 or
                    // more characters gets no prefix.
                    int maxLengthOfStringToAddToShortName = Math.Max(0, WisceMaximumShortNamesLength - newShortname.Length);

                    // Prefix length is the smaller of that room and the short name's own length;
                    // the next step also caps it at the long name's length.
                    int shortNameAppendLength = newShortname.Length > maxLengthOfStringToAddToShortName
                        ? maxLengthOfStringToAddToShortName
                        : newShortname.Length;
                    int appendLongNameSubString = shortenedLongName.Length > shortNameAppendLength ?
                        shortNameAppendLength :
                        shortenedLongName.Length;

                    String additionToShortName = shortenedLongName.Substring(0, appendLongNameSubString);

                    // Example: short "Eq" with long "EqualizerLeft" gives room 14, prefix length
                    // min(2,14)=2 and min(13,2)=2, so the name becomes "EqEq"; a 10-character
                    // short name gets a 6-character prefix, reaching 16.
                    String newShortname2 = additionToShortName + newShortname;
                    // Only one pass is made: renamed names that still match share a bucket, and
                    // DetectShortNameCollisions reports them if their long names differ.
                    this.AddToLowerCaseShortNameBucket(structShortNames, newShortname2.ToLower(), newShortname2, si);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterStructShortName(StructInfo si, string shortName, string lowerCaseShortName, bool isUniqueShortName, bool replaceExistingStruct)
        {
            // An existing bucket is cleared only when the name is taken and replacement is
            // requested; Build always passes false.
            if (!isUniqueShortName && replaceExistingStruct)
                structShortNames.Remove(lowerCaseShortName);

            this.AddToLowerCaseShortNameBucket(structShortNames, lowerCaseShortName, shortName, si);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DSPFieldDef CreateFieldDef(FieldInfo parsedFieldInfo)
        {
            // Non-struct types other than bitfields, including arrays of them, become populated
            // simple defs without ArrayLength; bitfields are handled the same way; structs and
            // unions get index-suffixed names, and arrays of them also get ArrayLength.
            if (parsedFieldInfo.FieldName.StartsWith(@"\") == false || this.IsIncludedField(parsedFieldInfo))
            {
                // simple types
                if (!parsedFieldInfo.TypeInfo.IsStructOrUnion && parsedFieldInfo.TypeInfo.TypeName !=
                    MessageBlockTypeInfo.GetCTypeName(MessageBlockFieldType.BitField))
                    return this.PopulateFieldDef(this.CreateSimpleFieldDef(parsedFieldInfo), parsedFieldInfo);

                // BitFields
                if (parsedFieldInfo.TypeInfo.TypeName == MessageBlockTypeInfo.GetCTypeName(MessageBlockFieldType.BitField))
                    return this.PopulateFieldDef(this.CreateSimpleFieldDef(parsedFieldInfo), parsedFieldInfo);

                // Structures and arrays
                if (!parsedFieldInfo.TypeInfo.IsAnArray)
                    return this.CreateStructFieldDef(parsedFieldInfo);

                // Struct arrays get their field index suffix first, so a zero-size array's length
                // text is built from the suffixed name.
                return ApplyArrayLength(parsedFieldInfo, this.CreateStructFieldDef(parsedFieldInfo));
            }

            return this.CreateSimpleFieldDef(parsedFieldInfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetFieldName(FieldInfo parsedFieldInfo)
        {
            return parsedFieldInfo.FieldName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsIncludedField(FieldInfo e)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DSPFieldDef CreateSimpleFieldDef(FieldInfo parsedFieldInfo)
        {
            var fieldDef = new DSPFieldDef();
            // A const field is Read-only at both levels; anything else is ReadWrite at both.
            fieldDef.FieldMappingWriteable = parsedFieldInfo.TypeInfo.IsConst ? WritableLevelType.Read : WritableLevelType.ReadWrite;
            fieldDef.FieldWriteable = parsedFieldInfo.TypeInfo.IsConst ?  WritableLevelType.Read : WritableLevelType.ReadWrite;

            return fieldDef;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DSPFieldDef PopulateFieldDef(DSPFieldDef newFieldDef, FieldInfo parsedFieldInfo)
        {
            newFieldDef.DataObjDefRef = this.GetFieldName(parsedFieldInfo);
            newFieldDef.FieldType = parsedFieldInfo.TypeInfo.TypeName;
            // Integer division gives a byte offset: 36 bits becomes "4", so bitfields packed into
            // one byte share this text and need the name as well to be told apart.
            newFieldDef.FieldOffsetDescription = "" + parsedFieldInfo.OffsetBits / 8;

            return newFieldDef;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DSPFieldDef CreateBitFieldEntry(DSPStructureDef structure, FieldInfo parsedFieldInfo)
        {
            DSPFieldDef newFieldDef;

            // Fields are not always 1, 2 ... in sequence because of packed bitfields
            int fieldNumberInStructure;

            // Is this a field with a length that is not a byte multiple, for instance a bitfield?
            if (parsedFieldInfo.TypeInfo.TypeName == MessageBlockTypeInfo.GetCTypeName(MessageBlockFieldType.BitField))
            {
                // Rebuilt with the same name and offset rules as the AllFields entry, so the
                // search below can match it by both.
                newFieldDef = this.CreateFieldDef(parsedFieldInfo);

                // These can be packed, so find the field number by searching
                fieldNumberInStructure = structure.AllFields.FirstOrDefault(
                    f => f.DataObjDefRef == newFieldDef.DataObjDefRef
                        && f.FieldOffsetDescription == newFieldDef.FieldOffsetDescription).FieldIndex;

                // Store the position of this field
                this.BitFieldFactory.BitFieldsWithSetRead.Add(
                    new Tuple<string, int>(newFieldDef.DataObjDefRef, fieldNumberInStructure));
                // The same name and position pair goes to both the read and write lists.
                this.BitFieldFactory.BitFieldsWithSetWrite.Add(
                    new Tuple<string, int>(newFieldDef.DataObjDefRef, fieldNumberInStructure));
            }
            else
            {
                newFieldDef = this.CreateFieldDef(parsedFieldInfo);
                fieldNumberInStructure = parsedFieldInfo.FieldIndex;
            }

            return newFieldDef;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DSPFieldDef AppendFieldIndex(DSPFieldDef newFieldDef, FieldInfo parsedFieldInfo)
        {
            // Example: field "gain" with FieldIndex 3 becomes "gain3".
            newFieldDef.DataObjDefRef += "" + parsedFieldInfo.FieldIndex;
            return newFieldDef;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsWritableField(FieldInfo e)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DSPStructureDef GetStructureDefFor(FieldInfo parsedFieldInfo)
        {
            // A field typed "foo" resolves to the structure stored under "_foo".
            var structName = "_" + parsedFieldInfo.TypeInfo.TypeName;

            DSPStructureDef dspStructureDef = DefinedStructures[structName];

            return dspStructureDef;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DSPFieldDef CreateStructFieldDef(FieldInfo parsedFieldInfo)
        {
            // Populated before suffixing, so the index lands on the field name rather than being
            // overwritten.
            DSPFieldDef f = this.PopulateFieldDef(new DSPFieldDef(), parsedFieldInfo);

            // new naming convention
            // guarantee no name clashes in ICL
            // e.g. struct_name1, struct_name2, struct_name3...
            f = this.AppendFieldIndex(f, parsedFieldInfo);

            // Set the field writeable level (there is a helper method in the parser, but through dodgy inheritance it isn't available here
            f.FieldMappingWriteable = parsedFieldInfo.TypeInfo.IsConst ? WritableLevelType.Read : WritableLevelType.ReadWrite;
            // When const this yields the Read just set for mapping, so both levels match
            // CreateSimpleFieldDef's rule.
            f.FieldWriteable = parsedFieldInfo.TypeInfo.IsConst ? f.FieldMappingWriteable : WritableLevelType.ReadWrite;

            return f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSupportedField(FieldInfo e)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DSPFieldDef ApplyArrayLength(FieldInfo parsedFieldInfo, DSPFieldDef fieldDef)
        {
            // Only the first two dimensions count: [4][8] gives 32, [5] gives 5 and [2][3][4]
            // gives 6.
            int arrayFieldSize = parsedFieldInfo.TypeInfo.ArrayDimensions.Count > 1
                    ? Convert.ToInt32(parsedFieldInfo.TypeInfo.ArrayDimensions[0]) * Convert.ToInt32(parsedFieldInfo.TypeInfo.ArrayDimensions[1])
                    : Convert.ToInt32(parsedFieldInfo.TypeInfo.ArrayDimensions[0]);
            // Positive sizes give size, "n", then dimension count, such as "32n2" or "5n1"; a zero
            // size gives the field name plus "_", such as "coeffs2_".
            var arrayLengthDesc = arrayFieldSize > 0 ?
                "" + arrayFieldSize + "n" + parsedFieldInfo.TypeInfo.ArrayDimensions.Count :
                fieldDef.DataObjDefRef + "_";

            fieldDef.ArrayLength = arrayLengthDesc;

            return fieldDef;
        }
        #endregion
    }
}
