/*
 * Maps enum values to display text and back. The text comes from an attribute on each enum field,
 * with the plain name used when there is none. GetDescription finds the field named by the value
 * and reads its attributes. ParseDescription scans every value of a type and returns the first one
 * whose GetDescription text matches.
 */
using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using VelriVia;


namespace Resources
{
    internal static class EnumDescriptions
    {
        internal static string GetDescription(Enum value)
        {
            var f = value.GetType().GetField(value.ToString()); 

            // A value with no field of that name, such as an undefined number or a flags
            // combination, gets a fixed looked-up string.
            if (f == null)
            {
                return ResourceLookup.GetString(ResourceStringReader.ReadString(64288));
            }

            NoteAttribute[] attrs = ObjectToElementArray.CastToElementArray(
                f.GetCustomAttributes(Type.GetTypeFromHandle(ElementTypeHandle.GetElementTypeHandle()), ResourceDataReader.ReadInt(4939) != 0)
            );

            if (attrs == null || 
                (int)ElementArrayLength.GetElementArrayLength(attrs) <= 
                ResourceDataReader.ReadInt(4943)
            )
            {
                return value.ToString();
            }

            return ResourceLookup.GetString(
                ProtectedHolder07.Invoke(
                attrs[
                    ResourceDataReader.ReadInt(4947)
                ]
            ));
        }

        internal static Enum ParseDescription(
            Type type,
            string description
        )
        {
            if (!string.IsNullOrEmpty(description))
            {
                foreach (object ev in Enum.GetValues(type))   // NOTE: Automatic display name translation for enums.
                {
                    Enum val = ObjectToEnum.CastToEnum(ev);

                    // string.Equals is an ordinal, case-sensitive match, and a value without the
                    // attribute matches its own name. Null or empty text, or no match, yields
                    // null.
                    if (description.Equals(GetDescription(val)))
                    {
                        return val;
                    }
                }
            }

            return null;
        }
    }
}
