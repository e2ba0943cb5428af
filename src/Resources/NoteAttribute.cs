using System;

namespace Resources
{
    /// <summary>
    /// Display note of an enum value, read by EnumDescriptions.GetDescription.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NoteAttribute : Attribute
    {
        internal NoteAttribute(string note)
        {
            Note = note;
        }

        internal string Note { get; }
    }
}
