/*
 * Reads key/value annotations out of single-line source comments and attaches them to the struct
 * fields they govern. AnnotationInfoGetter parses each comment into global, clear and local
 * annotation records and collects malformed comments as InvalidLine entries.
 * AnnotationFieldMatcher then turns structs, fields and those records into position markers and
 * replays them per file in offset order. A stack of states gives each struct its own globals and
 * locals, and each field is handed the annotations in force where it sits. The getter must be
 * built before the matcher, because the matcher reads its Globals, Clears and Locals once, when
 * Match runs.
 */
namespace Miratia.WISCE.ClangParseInfo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    #region AnnotationInfo
    /// <summary>
    /// Immutable record of one parsed annotation; Filename and Offset locate it for ordering
    /// against fields, and Line is used in error messages.
    /// </summary>
    public class AnnotationInfo
    {
        /// <summary>
        /// For a clear annotation, name and value are both passed as empty strings.
        /// </summary>
        public AnnotationInfo(AnnotationType typeOfAnnotation, string name, string value, 
            string filename, long line, long offset)
        {
            TypeOfAnnotation = typeOfAnnotation;
            Name = name;
            Value = value;
            Filename = filename;
            Line = line;
            Offset = offset;
        }

        public AnnotationType TypeOfAnnotation { get; private set; }

        public string Name { get; private set; }

        public string Value { get; private set; }

        public string Filename { get; private set; }

        public long Line { get; private set; }

        public long Offset { get; private set; }

        public override string ToString()
        {
            return string.Format("Type: {0}, Name: {1}, Value: {2}, Filename: {3}, Line: {4}, Offset: {5}", 
                TypeOfAnnotation, Name, Value, Filename, Line, Offset);
        }
    }
    #endregion

    #region AnnotationFieldMatcher
    /// <summary>
    /// Decides which annotations apply to which fields by position in the file rather than by any
    /// syntax tree.
    /// </summary>
    internal class AnnotationFieldMatcher
    {
        public AnnotationFieldMatcher(IEnumerable<StructInfo> structInfos, AnnotationInfoGetter annotationInfoGetter)
        {
            // The struct list is copied here, so later changes to the caller's sequence do not
            // alter the markers.
            StructInfos = structInfos.ToList();
            AnnotationInfoGetter = annotationInfoGetter;
        }

        private IEnumerable<StructInfo> StructInfos { get; set; }

        private AnnotationInfoGetter AnnotationInfoGetter { get; set; }

        /// <summary>
        /// Returns only the redefined-local errors found during matching; parse errors stay in
        /// AnnotationInfoGetter.InvalidLines.
        /// </summary>
        public IEnumerable<InvalidLine> Match()
        {
            return RunMarkers(CreateMarkers());
        }

        /// <summary>
        /// Each struct contributes a start, one marker per field and an end; annotation markers are
        /// added unsorted, and RunMarkers orders everything by offset.
        /// </summary>
        private IEnumerable<Marker> CreateMarkers()
        {
            var markers = new List<Marker>();
            foreach (StructInfo structInfo in StructInfos)
            {
                markers.Add(new Marker.StructStart(structInfo));
                markers.AddRange(structInfo.Fields.Select(f => new Marker.Field(f)));
                markers.Add(new Marker.StructEnd(structInfo));
            }
            markers.AddRange(AnnotationInfoGetter.Globals.Select(x => new Marker.GlobalAnnotation(x)));
            markers.AddRange(AnnotationInfoGetter.Clears.Select(x => new Marker.ClearGlobalAnnotations(x)));
            markers.AddRange(AnnotationInfoGetter.Locals.Select(x => new Marker.LocalAnnotation(x)));
            return markers;
        }

        /// <summary>
        /// Scope for one file or one struct: the globals in force, the locals gathered since the
        /// last field, errors raised at this level and the field that pending locals belong to.
        /// </summary>
        private class State
        {
            public State()
            {
                Global = new Dictionary<string, AnnotationInfo>();
                Local = new Dictionary<string, AnnotationInfo>();
                InvalidLines = new List<InvalidLine>();
                CurrentFieldInfo = null;
            }

            public Dictionary<string, AnnotationInfo> Global { get; private set; }

            public Dictionary<string, AnnotationInfo> Local { get; private set; }

            public List<InvalidLine> InvalidLines { get; private set; }

            /// <summary>
            /// Stays null until the first field of the scope is reached, so locals seen before it
            /// have no owner.
            /// </summary>
            public FieldInfo CurrentFieldInfo { get; set; }
        }

        private static IEnumerable<InvalidLine> RunMarkers(IEnumerable<Marker> markers)
        {
            var invalidLines = new List<InvalidLine>();
            // Each file is replayed separately from a fresh root state, because offsets are only
            // comparable within one file.
            foreach(List<Marker> markersForAFile in markers.GroupBy(m => m.Filename).Select(x => x.ToList()))
            {
                // List.Sort is not stable, so two markers with the same offset have no guaranteed
                // order.
                markersForAFile.Sort((m1, m2) => Math.Sign(m1.Offset - m2.Offset));
                var stateStack = new Stack<State>();
                var firstState = new State();
                stateStack.Push(firstState);
                foreach (Marker m in markersForAFile)
                {
                    m.ChangeState(stateStack);
                }
                // Errors from struct scopes reach the root only when their StructEnd pops them, so
                // the root list is the one collected.
                invalidLines.AddRange(firstState.InvalidLines);
            }
            return invalidLines;
        }

        /// <summary>
        /// The private constructor means only the nested marker classes can derive from Marker;
        /// each one edits the top of the stack in ChangeState.
        /// </summary>
        private abstract class Marker
        {
            private Marker(string filename, long offset)
            {
                Filename = filename;
                Offset = offset;
            }

            public string Filename { get; private set; }

            public long Offset { get; private set; }

            public abstract void ChangeState(Stack<State> stateStack);

            public class StructStart : Marker
            {
                public StructStart(StructInfo structInfo)
                    : base(structInfo.Filename, structInfo.StartOffset)
                {
                }

                /// <summary>
                /// A fresh state has empty globals, so globals set outside a struct or in an
                /// enclosing struct do not carry into this one.
                /// </summary>
                public override void ChangeState(Stack<State> stateStack)
                {
                    stateStack.Push(new State());
                }
            }

            public class GlobalAnnotation : Marker
            {
                public GlobalAnnotation(AnnotationInfo annotationInfo)
                    : base(annotationInfo.Filename, annotationInfo.Offset)
                {
                    AnnotationInfo = annotationInfo;
                }

                private AnnotationInfo AnnotationInfo { get; set; }

                public override void ChangeState(Stack<State> stateStack)
                {
                    // A later global with the same name replaces the earlier one, which affects
                    // only fields that come after it.
                    stateStack.Peek().Global[AnnotationInfo.Name] = AnnotationInfo;
                }
            }

            public class ClearGlobalAnnotations : Marker
            {
                public ClearGlobalAnnotations(AnnotationInfo annotationInfo)
                    : base(annotationInfo.Filename, annotationInfo.Offset)
                {
                }

                public override void ChangeState(Stack<State> stateStack)
                {
                    // Drops every global in the current scope only; globals in enclosing scopes on
                    // the stack are untouched.
                    stateStack.Peek().Global.Clear();
                }
            }

            public class LocalAnnotation : Marker
            {
                public LocalAnnotation(AnnotationInfo annotationInfo)
                    : base(annotationInfo.Filename, annotationInfo.Offset)
                {
                    AnnotationInfo = annotationInfo;
                }

                private AnnotationInfo AnnotationInfo { get; set; }

                public override void ChangeState(Stack<State> stateStack)
                {
                    // Within one gap between fields, the first local with a given name wins and
                    // each repeat is reported with its line.
                    if (stateStack.Peek().Local.ContainsKey(AnnotationInfo.Name))
                    {
                        var invalidLine = new InvalidLine("Redefined local annotation ignored: " + AnnotationInfo.Name + "=" + AnnotationInfo.Value, Filename, AnnotationInfo.Line);
                        stateStack.Peek().InvalidLines.Add(invalidLine);
                    }
                    else
                    {
                        stateStack.Peek().Local[AnnotationInfo.Name] = AnnotationInfo;
                    }
                }
            }

            public class Field : Marker
            {
                public Field(FieldInfo fieldInfo)
                    : base(fieldInfo.Filename, fieldInfo.Offset)
                {
                    FieldInfo = fieldInfo;
                }

                private FieldInfo FieldInfo { get; set; }

                public override void ChangeState(Stack<State> stateStack)
                {
                    // Locals written after a field belong to that field, so they are flushed to it
                    // when the next field starts; locals before a struct's first field are dropped
                    // by the clear below.
                    if (stateStack.Peek().CurrentFieldInfo != null)
                    {
                        stateStack.Peek().CurrentFieldInfo.AddAnotationsOverridingExistingKeys(stateStack.Peek().Local);
                    }
                    stateStack.Peek().Local.Clear();
                    stateStack.Peek().CurrentFieldInfo = FieldInfo;
                    // The new field takes the globals in force at its offset, while its own locals
                    // arrive later through the flush at the next field or at StructEnd, and so are
                    // applied after the globals.
                    stateStack.Peek().CurrentFieldInfo.AddAnotationsOverridingExistingKeys(stateStack.Peek().Global);
                }
            }

            public class StructEnd : Marker
            {
                public StructEnd(StructInfo structInfo)
                    : base(structInfo.Filename, structInfo.EndOffset)
                {
                }

                public override void ChangeState(Stack<State> stateStack)
                {
                    // The last field of a struct would otherwise never receive the locals that
                    // follow it.
                    if (stateStack.Peek().CurrentFieldInfo != null)
                    {
                        stateStack.Peek().CurrentFieldInfo.AddAnotationsOverridingExistingKeys(stateStack.Peek().Local);
                    }
                    // Errors are moved to the enclosing state before the struct's state is
                    // discarded; for example, a redefined local in a nested struct passes up twice
                    // to reach the root.
                    State popped = stateStack.Pop();
                    stateStack.Peek().InvalidLines.AddRange(popped.InvalidLines);
                }
            }
        }
    }
    #endregion

    #region AnnotationInfoGetter
    /// <summary>
    /// Parses annotations eagerly in the constructor; results and errors are then read through the
    /// properties.
    /// </summary>
    internal class AnnotationInfoGetter
    {
        private readonly List<InvalidLine> invalidLines = new List<InvalidLine>();
        private readonly List<AnnotationInfo> annotations = new List<AnnotationInfo>();

        public AnnotationInfoGetter(IEnumerable<CommentInfo> commentInfos)
        {
            // Multi-line comments are skipped entirely and never yield annotations or errors.
            foreach (var singleLineComment in commentInfos.Where(c => c.IsSingleLine))
            {
                ParseSingleLineComment(singleLineComment);                
            }
        }

        public IEnumerable<InvalidLine> InvalidLines
        {
            // Skip(0) returns a LINQ sequence over the list instead of the List object itself,
            // evaluated when enumerated.
            get { return invalidLines.Skip(0); }
        }

        public IEnumerable<AnnotationInfo> Globals
        {
            get
            {
                return GetAnnotationsOfType(AnnotationType.Global);
            }
        }

        public IEnumerable<AnnotationInfo> Clears
        {
            get
            {
                return GetAnnotationsOfType(AnnotationType.Clear);
            }
        }

        public IEnumerable<AnnotationInfo> Locals
        {
            get
            {
                return GetAnnotationsOfType(AnnotationType.Local);
            }
        }

        /// <summary>
        /// Filters lazily on each enumeration, so every call rescans the whole list.
        /// </summary>
        private IEnumerable<AnnotationInfo> GetAnnotationsOfType(AnnotationType requestedAnnotationType)
        {
            return annotations.Where(a => a.TypeOfAnnotation == requestedAnnotationType);
        }

        /// <summary>
        /// Holds one anchored regex per annotation form, matched against the trimmed comment text.
        /// </summary>
        private class AnnotationFinder
        {
            /// <summary>
            /// Matches an empty double-bracket pair; it has no capture group, so
            /// ExtractUnparsedAnnotationsFrom always returns an empty string for it.
            /// </summary>
            public static readonly AnnotationFinder Clear = 
                new AnnotationFinder(AnnotationType.Clear,  "^//\\s*\\[\\[\\]\\]");

            public static readonly AnnotationFinder Global =
                new AnnotationFinder(AnnotationType.Global, "^//\\s*\\[\\[(.*)\\]\\]");

            /// <summary>
            /// Local form begins with a less-than sign before a single bracket; the greedy capture
            /// runs to the last closing bracket on the line.
            /// </summary>
            public static readonly AnnotationFinder Local =
                new AnnotationFinder(AnnotationType.Local, "^//\\s*<\\[(.*)\\]");

            private AnnotationFinder(AnnotationType annotationType, string regexPattern)
            {
                AnnotationType = annotationType;
                RegexPattern = regexPattern;
            }

            public AnnotationType AnnotationType { get; private set; }

            private string RegexPattern { get; set; }

            /// <summary>
            /// The pattern is anchored with ^ and used without multiline mode, so at most one match
            /// exists; for "// [[a=1]] x ]]" the greedy group captures "a=1]] x ".
            /// </summary>
            public string ExtractUnparsedAnnotationsFrom(CommentInfo commentInfo)
            {
                string unparsedAnnotationString = string.Empty;
                List<Match> matches = Regex.Matches(commentInfo.TrimmedText, RegexPattern)
                    .Cast<Match>().ToList();
                // A match with an empty capture also yields an empty string, which callers treat
                // as nothing found.
                if (matches.Count() == 1 && matches[0].Groups.Count == 2)
                {
                    unparsedAnnotationString = matches[0].Groups[1].Value;
                }
                return unparsedAnnotationString;
            }

            public bool IsFoundIn(CommentInfo commentInfo)
            {
                return Regex.IsMatch(commentInfo.TrimmedText, RegexPattern);
            }
        }

        /// <summary>
        /// Clear is tested first because the global pattern also matches an empty pair and would
        /// capture an empty string; local is tried only when no global content was captured.
        /// </summary>
        private void ParseSingleLineComment(CommentInfo commentInfo)
        {
            if (!ParseClear(commentInfo))
            {
                bool combinedParseFoundSomething = ParseGlobal(commentInfo);
                if (!combinedParseFoundSomething)
                {
                    ParseLocal(commentInfo);
                }
            }
        }

        private bool ParseClear(CommentInfo commentInfo)
        {
            bool clearFoundSomething = AnnotationFinder.Clear.IsFoundIn(commentInfo);
            if (clearFoundSomething)
            {
                var clear = new AnnotationInfo(AnnotationFinder.Clear.AnnotationType, string.Empty, string.Empty,
                    commentInfo.Filename, commentInfo.Line, commentInfo.Offset);
                annotations.Add(clear);
            }
            return clearFoundSomething;
        }

        private bool ParseGlobal(CommentInfo commentInfo)
        {
            return ParseAnnotations(commentInfo, AnnotationFinder.Global);
        }

        private bool ParseLocal(CommentInfo commentInfo)
        {
            return ParseAnnotations(commentInfo, AnnotationFinder.Local);
        }

        private bool ParseAnnotations(CommentInfo commentInfo, AnnotationFinder finder)
        {
            string unparsedAnnotations = finder.ExtractUnparsedAnnotationsFrom(commentInfo);
            // Returning false on an empty capture lets ParseSingleLineComment fall through to the
            // local form.
            bool foundSomething = !string.IsNullOrEmpty(unparsedAnnotations);
            if (foundSomething)
            {
                ParseAnnotations(unparsedAnnotations, finder.AnnotationType, commentInfo);
            }
            return foundSomething;
        }

        private void ParseAnnotations(string unparsedAnnotations, 
            AnnotationType annotationType, CommentInfo commentInfo)
        {
            // "a=1; b=2" becomes ["a","1"] and [" b","2"]; a trailing ";" yields a lone empty
            // element of length 1, which fails the pairs check.
            List<string[]> parsedKeyValueStrings = unparsedAnnotations
                .Split(';')
                .Select(s => s.Split('='))
                .ToList();

            // The checks short-circuit, so one comment reports at most one of these errors, and
            // any failure discards the whole comment, valid pairs included.
            if (AreAllInPairs(parsedKeyValueStrings, commentInfo) &&
                AllHaveNames(parsedKeyValueStrings, commentInfo) &&
                AllHaveValues(parsedKeyValueStrings, commentInfo))
            {
                IEnumerable<KeyValuePair<string, string>> annotationsFromComment = CreateAnnotationKeysAndValues(parsedKeyValueStrings);
                AddAnnotationInfoFor(annotationsFromComment, annotationType, commentInfo);
            }
        }

        private bool AreAllInPairs(IEnumerable<string[]> kvStrings, CommentInfo commentInfo)
        {
            bool whoop = kvStrings.All(x => x.Length == 2);
            if (!whoop)
            {
                string errorString = "Bad annotation definition (is a semi-colon or an = sign missing?): " + commentInfo.TrimmedText;
                invalidLines.Add(new InvalidLine(errorString, commentInfo.Filename, commentInfo.Line));
            }
            return whoop;
        }

        private bool AllHaveNames(IEnumerable<string[]> kvStrings, CommentInfo commentInfo)
        {
            bool whoop = kvStrings.All(x => !string.IsNullOrEmpty(x[0]));
            if (!whoop)
            {
                string errorString = "Bad annotation definition, no name given: " + commentInfo.TrimmedText;
                invalidLines.Add(new InvalidLine(errorString, commentInfo.Filename, commentInfo.Line));
            }
            return whoop;
        }

        private bool AllHaveValues(IEnumerable<string[]> kvStrings, CommentInfo commentInfo)
        {
            bool whoop = kvStrings.All(x => !string.IsNullOrEmpty(x[1]));
            if (!whoop)
            {
                string errorString = "Bad annotation definition, no value given: " + commentInfo.TrimmedText;
                invalidLines.Add(new InvalidLine(errorString, commentInfo.Filename, commentInfo.Line));
            }
            return whoop;
        }

        private static IEnumerable<KeyValuePair<string, string>> 
            CreateAnnotationKeysAndValues(IEnumerable<string[]> parsedKeyValueStrings)
        {
            // Keys are lower-cased after trimming, so "Size=1;size=2" counts as a duplicate in the
            // step that follows.
            return parsedKeyValueStrings.Select(kv => 
                new KeyValuePair<string, string>(kv[0].Trim().ToLower(), kv[1].Trim()));
        }

        private void AddAnnotationInfoFor(IEnumerable<KeyValuePair<string, string>> annotationsFromComment,
            AnnotationType annotationType, CommentInfo commentInfo)
        {
            // Duplicates are detected only inside one comment; the first occurrence is kept and
            // each later one is reported.
            var keysAlreadyFound = new List<string>();
            foreach (KeyValuePair<string, string> annotation in annotationsFromComment)
            {
                if (AnnotationKeyIsSingleWord(annotation, commentInfo) &&
                    !AnnotationKeyIsDuplicate(annotation, keysAlreadyFound, commentInfo))
                {
                    keysAlreadyFound.Add(annotation.Key);
                    annotations.Add(new AnnotationInfo(annotationType, annotation.Key, annotation.Value,
                        commentInfo.Filename, commentInfo.Line, commentInfo.Offset));
                }
            }
        }

        private bool AnnotationKeyIsSingleWord(KeyValuePair<string, string> annotation, CommentInfo commentInfo)
        {
            // Any non-word character makes the key illegal, for example "my key" or "a-b";
            // underscores and digits pass.
            bool whoop = !Regex.IsMatch(annotation.Key, "(\\W|\\s)+");
            if (!whoop)
            {
                string errorString = "Illegal annotation name \"" + annotation.Key + "\": "+commentInfo.TrimmedText;
                invalidLines.Add(new InvalidLine(errorString, commentInfo.Filename, commentInfo.Line));
            }
            return whoop;
        }

        private bool AnnotationKeyIsDuplicate(KeyValuePair<string, string> annotation, 
            ICollection<string> keysAlreadyFound, CommentInfo commentInfo)
        {
            // keysAlreadyFound holds keys already lower-cased, so this comparison ignores the
            // original letter case.
            bool whoop = keysAlreadyFound.Contains(annotation.Key);
            if (whoop)
            {
                string errorString = "Duplicate annotation (" + annotation.Key + "=" + annotation.Value + "): " + commentInfo.TrimmedText;
                invalidLines.Add(new InvalidLine(errorString, commentInfo.Filename, commentInfo.Line));
            }
            return whoop;
        }

        public override string ToString()
        {
            string separator = Environment.NewLine + "  ";
            // Empty sections print "None"; otherwise each item goes on its own indented line.
            Func<IEnumerable<object>, string> toStringList = 
                s => s.Any() ? separator + string.Join(separator, s) : "None";
            return string.Format("InvalidLines: {0}" + Environment.NewLine +
                                 "Globals: {1}" + Environment.NewLine +
                                 "Clears: {2}" + Environment.NewLine +
                                 "Locals: {3}" + Environment.NewLine,
                                 toStringList(InvalidLines),
                                 toStringList(Globals),
                                 toStringList(Clears),
                                 toStringList(Locals));
        }
    }
    #endregion
}
