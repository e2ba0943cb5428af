namespace Miratia.WISCE.ClangParseInfo
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A field of a parsed struct, with its place in the struct and its annotations.
    /// </summary>
    public class FieldInfo
    {
        public FieldInfo()
        {
            TypeInfo = new FieldTypeInfo();
            Annotations = new FieldAnnotations();
        }

        public string Name { get; set; }

        public string FieldName { get; set; }

        /// <summary>
        /// The C type as written (a bit field keeps its declared type here).
        /// </summary>
        public string FieldType { get; set; }

        public FieldTypeInfo TypeInfo { get; private set; }

        public int StartBit { get; set; }

        public int NumBits { get; set; }

        public int OffsetBits { get; set; }

        /// <summary>
        /// Position in the struct, from 1.
        /// </summary>
        public int FieldIndex { get; set; }

        public bool IsReadOnly
        {
            get { return TypeInfo.IsConst; }
        }

        public string DeclaringFilename { get; set; }

        public long DeclLine { get; set; }

        public long DeclColumn { get; set; }

        public string Filename
        {
            get { return DeclaringFilename; }
        }

        public long Offset { get; set; }

        public FieldAnnotations Annotations { get; private set; }

        public T GetPropertyValue<T>(string key)
        {
            return (T)(object)Annotations[key];
        }

        /// <summary>
        /// Sets an annotation value; null removes it.
        /// </summary>
        public void SetPropertyValue(string key, object value)
        {
            Annotations[key] = value == null ? null : value.ToString();
        }

        public void AddAnotationsOverridingExistingKeys(Dictionary<string, AnnotationInfo> annotations)
        {
            foreach (KeyValuePair<string, AnnotationInfo> annotation in annotations)
                Annotations[annotation.Key] = annotation.Value.Value;
        }
    }

    public class FieldTypeInfo
    {
        public FieldTypeInfo()
        {
            ArrayDimensions = new List<int>();
        }

        public string TypeName { get; set; }

        public bool IsStructOrUnion { get; set; }

        public bool IsConst { get; set; }

        public List<int> ArrayDimensions { get; private set; }

        public bool IsAnArray
        {
            get { return ArrayDimensions.Count > 0; }
        }
    }

    /// <summary>
    /// Annotation values of a field by (lower-case) key; a missing key reads as null.
    /// </summary>
    public class FieldAnnotations
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public string this[string key]
        {
            get
            {
                string value;
                return values.TryGetValue(key, out value) ? value : null;
            }
            set
            {
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
            }
        }

        public IEnumerable<string> GetAnnotationValues(string key)
        {
            return values.Where(kv => kv.Key == key).Select(kv => kv.Value).ToList();
        }
    }
}
