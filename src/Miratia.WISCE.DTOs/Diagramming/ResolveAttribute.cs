using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Miratia.WISCE.DTOs.Diagramming
{
    /// <summary>
    /// Overrides a <see cref="ResolutionBaseDTO"/> property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class ResolveAttribute : Attribute
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating the name of the property this property is overridden by.
        /// </summary>
        /// <value>The name of teh property this property is overridden by.</value>
        public string OverriddenBy { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ResolveAttribute"/> is ignored or overridden by another <see cref="ResolveAttribute" />.
        /// </summary>
        /// <value><c>true</c> if ignored or overridden; otherwise, <c>false</c>.</value>
        public bool IsOverridden { get { return Ignore || !string.IsNullOrEmpty(OverriddenBy); } }

        /// <summary>
        /// Gets or sets the default value to use for the current property when user does not provide a value in the Globals.xml file.
        /// </summary>
        /// <value>The default value.</value>
        public object DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance should have its tokens replaced, e.g. {Container}.
        /// </summary>
        /// <value><c>true</c> if tokens should be replaced; otherwise, <c>false</c>.</value>
        public bool ReplaceTokens { get; set; }

        /// <summary>
        /// Gets or sets the name of the token to define the value for.
        /// </summary>
        /// <value>The name of the token to define.</value>
        public string DefineToken { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is ignored.
        /// </summary>
        /// <value><c>true</c> if ignored; otherwise, <c>false</c>.</value>
        public bool Ignore { get; set; }

        /// <summary>
        /// Gets or sets the token transformation format.
        /// </summary>
        /// <value>A transformation string in the form of <![CDATA["{tokenName}.{value:key1}|{value:key2}"]]>.</value>
        public string TokenTransform { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [disable hierarchy].
        /// </summary>
        /// <value><c>true</c> if the hierarchy should be disabled; otherwise, <c>false</c>.</value>
        public bool DisableHierarchy { get; set; }

        /// <summary>
        /// Gets the name of the transform token.
        /// </summary>
        /// <value>The name of the transform token.</value>
        public string TransformTokenName
        {
            // Throws NullReferenceException when TokenTransform is null; only read this when a
            // transform is set.
            get
            {
                // Everything before the first dot, with the braces removed, is the token name;
                // "{Container}.x" gives "Container".
                string[] blocks = TokenTransform.Split('.');
                string tokenName = blocks[0].Replace("}", string.Empty).Replace("{", string.Empty);

                return tokenName;
            }
        }

        /// <summary>
        /// Gets the transform token values.
        /// </summary>
        /// <value>The transform token values.</value>
        public Dictionary<string, string> TransformTokenValues
        {
            get
            {
                // Throws IndexOutOfRangeException when TokenTransform has no dot, since blocks[1]
                // would not exist.
                string[] blocks = TokenTransform.Split('.');
                string[] keys = blocks[1].Split('|');
                Dictionary<string, string> keyDictionary = new Dictionary<string, string>();

                SortedList<int, string> sortedValues = new SortedList<int, string>();
                // Sort the keys according to their order from the original DTO
                foreach (var keyToken in keys)
                {
                    // Each key is parsed as "[name:number]"; the name runs from just after "[" up
                    // to ":", and the number from just after ":" up to "]".
                    int start = keyToken.IndexOf(":");
                    int end = keyToken.IndexOf("]");
                    int length = end - start;
                    // The number becomes the sort key; two keys with the same number make
                    // SortedList.Add throw ArgumentException, and a number that is not an integer
                    // makes Convert throw FormatException.
                    sortedValues.Add(Convert.ToInt32(keyToken.Substring(start + 1, length - 1)), keyToken.Substring(keyToken.IndexOf("[") + 1, start - 1));
                }

                // Walked in ascending number order, and each name maps to its number as text; if a
                // name repeats, the one with the higher number wins.
                foreach (var sortedValue in sortedValues)
                {
                    keyDictionary[sortedValue.Value] = sortedValue.Key.ToString();
                }

                return keyDictionary;
            }
        }

        #endregion
    }
}
