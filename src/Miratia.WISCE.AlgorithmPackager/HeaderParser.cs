namespace Miratia.WISCE.AlgorithmPackager
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using Miratia.WISCE.AlgorithmPackager.HeaderParserTypes;
    using Miratia.WISCE.ClangParseInfo;
    using Miratia.WISCE.Common;
    using Miratia.WISCE.Core;
    using Miratia.WISCE.DTOs;
    using Miratia.WISCE.DTOs.Algorithms;

    /// <summary>
    /// Packages algorithm headers. The algorithms and their IDs come from the
    /// WM_ALGORITHM_ID_name (and optional WM_ALGORITHM_VERSION_name) defines of wm_algorithm_id.h;
    /// the structs of each algorithm's header (name.h) are parsed with their comment annotations
    /// and written as DSP structures to name.xml in the output folder.
    /// </summary>
    public class HeaderParser : IMessageReporter
    {
        public const string AlgorithmIdFileName = "wm_algorithm_id.h";
        private const string AlgorithmIdPrefix = "WM_ALGORITHM_ID_";
        private const string AlgorithmVersionPrefix = "WM_ALGORITHM_VERSION_";
        private const int WordBits = 32;

        private static readonly Regex CommentRegex = new Regex(@"//[^\n]*|/\*.*?\*/", RegexOptions.Singleline);
        private static readonly Regex DefineRegex = new Regex(@"^[ \t]*#[ \t]*define[ \t]+(\w+)[ \t]+([^\r\n]+)", RegexOptions.Multiline);
        private static readonly Regex TypedefRegex = new Regex(@"\btypedef\s+(?:struct\s+)?((?:(?:un)?signed\s+)?\w+)\s+(\w+)\s*;");
        private static readonly Regex StructRegex = new Regex(@"\b(?:typedef\s+)?struct\s+(\w+)?\s*\{([^{}]*)\}\s*(\w+)?\s*;");
        private static readonly Regex FieldRegex = new Regex(@"^(const\s+)?(?:struct\s+)?((?:(?:un)?signed\s+)?\w+)\s+(const\s+)?(\w+)\s*((?:\[[^\]]*\]\s*)*)(?::(.+))?$", RegexOptions.Singleline);
        private static readonly Regex NumberRegex = new Regex(@"^\(?\s*(0[xX][0-9a-fA-F]+|\d+)[uUlL]*\s*\)?$");

        public delegate void AddProgress(string text);

        public delegate void AddAlgorithm(string name, uint id, uint version);

        public event AddProgress OnAddProgress;

        public event AddAlgorithm OnAddAlgorithm;

        private readonly ReleaseVersion releaseVersion;
        private readonly List<string> requestedAlgorithms;
        private readonly Dictionary<string, string> algorithmSettings;
        private readonly Dictionary<string, uint[]> algorithms = new Dictionary<string, uint[]>(StringComparer.OrdinalIgnoreCase);
        private readonly DefineDictionary defines = new DefineDictionary();
        private DSPCoreType coreType = DSPCoreType.UNDEFINED;

        public HeaderParser(ReleaseVersion releaseVersion, List<string> algorithmList, Dictionary<string, string> algorithmSettings)
        {
            this.releaseVersion = releaseVersion;
            this.requestedAlgorithms = algorithmList;
            this.algorithmSettings = algorithmSettings;
        }

        public string BaseDirectoryPath { get; set; }

        public bool SuppressWarnings { get; set; }

        public byte FirmwareFormat { get; set; }

        public int ErrorCount { get; private set; }

        /// <summary>
        /// Reads the algorithms from wm_algorithm_id.h in the directory; its defines also serve as
        /// global values for array counts.
        /// </summary>
        public void FillAlgorithmList(string directory)
        {
            string path = Path.Combine(directory, AlgorithmIdFileName);
            foreach (KeyValuePair<string, string> define in ReadDefines(StripComments(File.ReadAllText(path), path, null)))
            {
                int value;
                if (!TryParseNumber(define.Value, out value))
                    continue;
                defines.hash_global_config[define.Key] = value;
                if (define.Key.StartsWith(AlgorithmIdPrefix))
                    algorithms[define.Key.Substring(AlgorithmIdPrefix.Length)] = new uint[] { (uint)value, 0 };
            }

            foreach (KeyValuePair<string, uint[]> algorithm in algorithms)
            {
                object version = defines.hash_global_config[AlgorithmVersionPrefix + algorithm.Key];
                if (version != null)
                    algorithm.Value[1] = (uint)(int)version;
                if (OnAddAlgorithm != null)
                    OnAddAlgorithm(algorithm.Key, algorithm.Value[0], algorithm.Value[1]);
            }

            foreach (string name in requestedAlgorithms.Where(n => !algorithms.ContainsKey(n)))
                MessageReport("Algorithm '" + name + "' is not defined in " + path, ReportSeverity.ERROR);
        }

        /// <summary>
        /// Finds the firmware files (.vhd, .qsys) in the directory and the DSP core they are for.
        /// </summary>
        public void FillFirmwareList(string directory)
        {
            foreach (string file in Directory.GetFiles(directory, "*.vhd").Concat(Directory.GetFiles(directory, "*.qsys")))
            {
                DSPCoreType fileCoreType;
                if (Firmware.DetermineFirmwareCoreType(file, out fileCoreType) != WM_RESULT.WM_OK)
                {
                    MessageReport("No DSP core type found in " + file, ReportSeverity.WARNING);
                    continue;
                }
                coreType = fileCoreType;
                MessageReport("Firmware " + Path.GetFileName(file) + " is for a " + coreType + " core", ReportSeverity.INFO);
            }
        }

        /// <summary>
        /// Parses the headers and writes one name.xml per algorithm to the output directory;
        /// generatedOutput lists the files written.
        /// </summary>
        public void GenerateFromFiles(string outputDirectory, string[] headerFiles, out string generatedOutput)
        {
            var written = new List<string>();
            generatedOutput = string.Empty;
            try
            {
                foreach (KeyValuePair<string, string> setting in algorithmSettings)
                {
                    int value;
                    if (TryParseNumber(setting.Value, out value))
                        defines.hash_config[setting.Key] = value;
                    else
                        MessageReport("Setting '" + setting.Key + "' is not a number; ignored.", ReportSeverity.WARNING);
                }

                var comments = new List<CommentInfo>();
                var codes = headerFiles.Where(f => !string.Equals(Path.GetFileName(f), AlgorithmIdFileName, StringComparison.OrdinalIgnoreCase))
                    .ToDictionary(f => f, f => StripComments(File.ReadAllText(f), f, comments));

                var typedefs = new Dictionary<string, string>();
                var expressions = new Dictionary<string, string>();
                foreach (string code in codes.Values)
                {
                    foreach (KeyValuePair<string, string> define in ReadDefines(code))
                    {
                        int value;
                        if (TryParseNumber(define.Value, out value))
                            defines.HashedValues[define.Key] = value;
                        else
                            expressions[define.Key] = define.Value.Replace("(", "").Replace(")", "");
                    }
                    foreach (Match typedef in TypedefRegex.Matches(code))
                        typedefs[typedef.Groups[2].Value] = Regex.Replace(typedef.Groups[1].Value, @"\s+", " ");
                }
                foreach (KeyValuePair<string, string> expression in expressions)
                {
                    int value = new CountParser(expression.Key, this).ParseCount(expression.Value, defines);
                    if (value > 0)
                        defines.hash_rogue_Values[expression.Key] = value;
                }

                var structs = new List<StructInfo>();
                var structSizes = new Dictionary<string, int>();
                foreach (KeyValuePair<string, string> code in codes)
                    ParseStructs(File.ReadAllText(code.Key), code.Value, code.Key, structs, structSizes, typedefs, comments);

                var annotations = new AnnotationInfoGetter(comments);
                foreach (InvalidLine invalidLine in annotations.InvalidLines.Concat(new AnnotationFieldMatcher(structs, annotations).Match()))
                    Report(MessageClass.emcPackagerWarning, invalidLine.Message, invalidLine.Line, 0, invalidLine.Filename);

                var factory = new DspStructureFactory(structs, this, SuppressWarnings, coreType, algorithms.Keys.ToList());
                AddBitFields(structs, factory.DefinedStructures);

                foreach (KeyValuePair<string, uint[]> algorithm in algorithms)
                {
                    if (requestedAlgorithms.Count > 0 && !requestedAlgorithms.Contains(algorithm.Key, StringComparer.OrdinalIgnoreCase))
                        continue;
                    string header = codes.Keys.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), algorithm.Key, StringComparison.OrdinalIgnoreCase));
                    if (header == null)
                    {
                        MessageReport("No header " + algorithm.Key.ToLowerInvariant() + ".h for algorithm " + algorithm.Key, ReportSeverity.WARNING);
                        continue;
                    }
                    string path = Path.Combine(outputDirectory, algorithm.Key + ".xml");
                    WriteAlgorithm(path, algorithm.Key, algorithm.Value, structs.Where(s => s.Filename == header).Select(s => factory.DefinedStructures[s.Name]));
                    written.Add(path);
                    MessageReport("Generated " + path, ReportSeverity.INFO);
                }
            }
            catch (Exception e)
            {
                MessageReport(e.Message, ReportSeverity.ERROR);
            }
            generatedOutput = string.Join(Environment.NewLine, written);
        }

        public void Report(MessageClass messageClass, string text, long line, long column, string file)
        {
            MessageReport(string.Format("{0}({1},{2}): {3}", file, line, column, text),
                messageClass == MessageClass.emcPackagerError ? ReportSeverity.ERROR : ReportSeverity.WARNING);
        }

        public void MessageReport(string text, ReportSeverity severity)
        {
            if (severity == ReportSeverity.ERROR)
                ErrorCount++;
            else if (severity == ReportSeverity.WARNING && SuppressWarnings)
                return;
            if (OnAddProgress != null)
                OnAddProgress((severity == ReportSeverity.INFO ? "" : severity + ": ") + text);
        }

        /// <summary>
        /// Makes the bit field of each simple field from its annotations, and the element count of
        /// arrays. A customer release leaves out Private fields.
        /// </summary>
        private void AddBitFields(List<StructInfo> structs, StructDictionary definedStructures)
        {
            var bitFieldFactory = new BitFieldFactory(this);
            foreach (StructInfo structInfo in structs)
            {
                DSPStructureDef structureDef = definedStructures[structInfo.Name];
                for (int i = 0; i < structInfo.Fields.Count; i++)
                {
                    FieldInfo field = structInfo.Fields[i];
                    DSPFieldDef fieldDef = structureDef.Fields[i];
                    if (field.TypeInfo.IsAnArray)
                        fieldDef.Count = field.TypeInfo.ArrayDimensions.Aggregate(1, (a, b) => a * b);
                    if (field.TypeInfo.IsStructOrUnion)
                        continue;
                    try
                    {
                        fieldDef.Field = bitFieldFactory.CreateFrom(field);
                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }
                    fieldDef.Name = fieldDef.Field.Name;
                    fieldDef.ShortName = fieldDef.Field.ShortName;
                    fieldDef.Type = fieldDef.Field.Type.TypeOfField;
                    fieldDef.Visibility = fieldDef.Field.Visibility;
                    fieldDef.FieldVisibility = fieldDef.Field.Visibility.Visibility;
                }
                if (releaseVersion == ReleaseVersion.CUSTOMER)
                    structureDef.Fields.RemoveAll(f => f.FieldVisibility == VisibilityType.Private);
            }
        }

        private void WriteAlgorithm(string path, string name, uint[] idAndVersion, IEnumerable<DSPStructureDef> structures)
        {
            using (XmlWriter writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("Algorithm");
                writer.WriteAttributeString("name", name);
                writer.WriteAttributeString("id", "0x" + idAndVersion[0].ToString("X"));
                writer.WriteAttributeString("version", "0x" + idAndVersion[1].ToString("X"));
                writer.WriteAttributeString("core", coreType.ToString());
                writer.WriteAttributeString("firmwareFormat", FirmwareFormat.ToString());
                writer.WriteAttributeString("release", releaseVersion.ToString());
                foreach (DSPStructureDef structure in structures)
                    Serialization.Serialize(writer, structure, "Structure");
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads the structs of one header. Every field starts on a 32-bit word except bit fields,
        /// which are packed into the current word while they fit.
        /// </summary>
        private void ParseStructs(string text, string code, string file, List<StructInfo> structs, Dictionary<string, int> structSizes,
            Dictionary<string, string> typedefs, List<CommentInfo> comments)
        {
            long previousEnd = -1;
            foreach (Match match in StructRegex.Matches(code))
            {
                var structInfo = new StructInfo();
                string typedefName = match.Groups[3].Success ? match.Groups[3].Value : match.Groups[1].Value.TrimStart('_');
                structInfo.Name = match.Groups[1].Success ? match.Groups[1].Value : "_" + typedefName;
                structInfo.ShortName = typedefName;
                structInfo.LongName = Path.GetFileNameWithoutExtension(file);
                structInfo.Filename = file;
                structInfo.StartOffset = match.Index;
                structInfo.EndOffset = match.Groups[2].Index + match.Groups[2].Length;
                CommentInfo description = comments.LastOrDefault(c => c.Filename == file && !c.IsSingleLine && c.Offset > previousEnd && c.Offset < match.Index);
                if (description != null)
                    structInfo.Description = Regex.Replace(Regex.Replace(description.TrimmedText, @"^/\*+|\*+/$|^\s*\*+", "", RegexOptions.Multiline), @"\s+", " ").Trim();
                previousEnd = structInfo.EndOffset;

                int bits = 0;
                int offset = match.Groups[2].Index;
                foreach (string declaration in match.Groups[2].Value.Split(';'))
                {
                    int start = offset + declaration.Length - declaration.TrimStart().Length;
                    offset += declaration.Length + 1;
                    if (declaration.Trim().Length == 0)
                        continue;
                    Match fieldMatch = FieldRegex.Match(declaration.Trim());
                    if (!fieldMatch.Success)
                    {
                        Report(MessageClass.emcPackagerError, "Declaration not understood: " + declaration.Trim(), LineOf(text, start), ColumnOf(text, start), file);
                        continue;
                    }
                    FieldInfo field = new FieldInfo();
                    field.Name = field.FieldName = fieldMatch.Groups[4].Value;
                    string type = Regex.Replace(fieldMatch.Groups[2].Value, @"\s+", " ");
                    for (int depth = 0; depth < 16 && typedefs.ContainsKey(type) && !structSizes.ContainsKey(type); depth++)
                        type = typedefs[type];
                    field.FieldType = type;
                    field.TypeInfo.TypeName = type;
                    field.TypeInfo.IsConst = fieldMatch.Groups[1].Success || fieldMatch.Groups[3].Success;
                    field.TypeInfo.IsStructOrUnion = structSizes.ContainsKey(type);
                    field.FieldIndex = structInfo.Fields.Count + 1;
                    field.DeclaringFilename = file;
                    field.Offset = start;
                    field.DeclLine = LineOf(text, start);
                    field.DeclColumn = ColumnOf(text, start);
                    foreach (Match dimension in Regex.Matches(fieldMatch.Groups[5].Value, @"\[([^\]]*)\]"))
                        field.TypeInfo.ArrayDimensions.Add(ParseCount(dimension.Groups[1].Value, field));

                    if (fieldMatch.Groups[6].Success)
                    {
                        field.NumBits = ParseCount(fieldMatch.Groups[6].Value, field);
                        if (bits % WordBits + field.NumBits > WordBits)
                            bits = AlignToWord(bits);
                        field.StartBit = bits % WordBits;
                        field.TypeInfo.TypeName = Miratia.WISCE.DTOs.CGTypeHelpers.MessageBlockTypeInfo.GetCTypeName(Miratia.WISCE.DTOs.CGTypeHelpers.MessageBlockFieldType.BitField);
                    }
                    else
                    {
                        bits = AlignToWord(bits);
                        field.NumBits = field.TypeInfo.IsStructOrUnion ? structSizes[type] : (type.Contains("64") ? 2 * WordBits : WordBits);
                    }
                    field.OffsetBits = bits;
                    bits += field.NumBits * Math.Max(1, field.TypeInfo.ArrayDimensions.Aggregate(1, (a, b) => a * b));
                    structInfo.Fields.Add(field);
                }
                structInfo.SizeBits = AlignToWord(bits);
                structSizes[typedefName] = structSizes[structInfo.Name] = structInfo.SizeBits;
                structs.Add(structInfo);
            }
        }

        private int ParseCount(string count, FieldInfo field)
        {
            int value = new CountParser(field.DeclaringFilename, this).ParseCount(count.Trim(), defines);
            if (value <= 0)
                Report(MessageClass.emcPackagerError, "Count '" + count.Trim() + "' of field '" + field.Name + "' not resolved", field.DeclLine, field.DeclColumn, field.DeclaringFilename);
            return value;
        }

        private static int AlignToWord(int bits)
        {
            return (bits + WordBits - 1) / WordBits * WordBits;
        }

        /// <summary>
        /// Blanks the comments out of a header, keeping every offset, and collects them.
        /// </summary>
        private static string StripComments(string text, string file, List<CommentInfo> comments)
        {
            var code = new StringBuilder(text);
            foreach (Match comment in CommentRegex.Matches(text))
            {
                if (comments != null)
                    comments.Add(new CommentInfo(comment.Value, comment.Value.StartsWith("//"), file, LineOf(text, comment.Index), comment.Index));
                for (int i = comment.Index; i < comment.Index + comment.Length; i++)
                    if (code[i] != '\n')
                        code[i] = ' ';
            }
            return code.ToString();
        }

        private static IEnumerable<KeyValuePair<string, string>> ReadDefines(string code)
        {
            return DefineRegex.Matches(code).Cast<Match>().Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, m.Groups[2].Value.Trim()));
        }

        private static bool TryParseNumber(string text, out int value)
        {
            value = 0;
            Match match = NumberRegex.Match(text.Trim());
            if (!match.Success)
                return false;
            string number = match.Groups[1].Value;
            value = number.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? (int)Convert.ToUInt32(number.Substring(2), 16) : int.Parse(number);
            return true;
        }

        private static long LineOf(string text, int offset)
        {
            return text.Take(offset).LongCount(c => c == '\n') + 1;
        }

        private static long ColumnOf(string text, int offset)
        {
            return offset - (offset == 0 ? -1 : text.LastIndexOf('\n', offset - 1));
        }
    }
}
