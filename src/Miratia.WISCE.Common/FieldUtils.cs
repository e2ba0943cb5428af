/*
 * Ranks visibility types so they can be compared, for example by
 * ControlTypeUtils.MeetsMinimumVisibility, and says which bit-field keys are public. Unknown has
 * no entry in the table, so lookups must check ContainsKey first.
 */
using System.Collections.Generic;

namespace Miratia.WISCE.Common
{
    public class FieldUtils
    {
        // Higher value is higher visibility level (lower number of restricted fields).
        public static readonly Dictionary<VisibilityType, int> VisibilityLevel = new Dictionary<VisibilityType, int>
        {
            { VisibilityType.Private, 0 },
            { VisibilityType.FAE,     1 },
            { VisibilityType.Tuning,  2 },
            { VisibilityType.System,  3 },
            { VisibilityType.User,    4 }
        };

        /// <summary>
        /// Only the User and Safety keys count as public.
        /// </summary>
        public static bool IsPublicKey( BitFieldKeys key )
        {
            return ( BitFieldKeys.User == key || BitFieldKeys.Safety == key );
        }
    }
}
