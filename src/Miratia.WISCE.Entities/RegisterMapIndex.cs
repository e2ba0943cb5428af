/*
 * Holds a register and field position pair as a value compared by both numbers, with in-place
 * copying and operators that agree with Equals and GetHashCode.
 */
using System;

using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Entities;
using Miratia.WISCE.MVVM;

namespace Miratia.WISCE.Entities
{
    public class RegisterMapIndex : IEquatable<RegisterMapIndex>
    {
        public static int PARENT_INDEX = -1;
        /// <summary>
        /// Derived from PARENT_INDEX, so it is -2.
        /// </summary>
        public static int NO_SELECTED_INDEX = PARENT_INDEX - 1;
        public static int NO_SELECTED_REVERSE_INDEX = 65;

        public RegisterMapIndex(int registerIndex, int fieldIndex)
        {
            RegisterIndex = registerIndex;
            FieldIndex = fieldIndex;
        }

        public int RegisterIndex { get; set; }
        public int FieldIndex { get; set; }

        /// <summary>
        /// Overwrites both indices in place; a null other leaves this instance unchanged.
        /// </summary>
        public void CopyValues(RegisterMapIndex other)
        {
            if (ReferenceEquals(other, null))
            {
                return;
            }
            RegisterIndex = other.RegisterIndex;
            FieldIndex = other.FieldIndex;
        }

        /// <summary>
        /// Two nulls are equal, one null is unequal, otherwise both indices must match.
        /// </summary>
        public static bool operator ==(RegisterMapIndex a, RegisterMapIndex b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            return a.Equals(b);
        }

        public static bool operator !=(RegisterMapIndex a, RegisterMapIndex b)
        {
            return !(a == b);
        }

        public bool Equals(RegisterMapIndex other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return RegisterIndex == other.RegisterIndex && FieldIndex == other.FieldIndex;
        }

        public override bool Equals(object obj)
        {
            // A non-RegisterMapIndex object becomes null through as, so this returns false.
            return Equals(obj as RegisterMapIndex);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply wrap instead of throwing; for example (2, 5) gives 794 ^
            // 5 = 799.
            unchecked
            {
                return (RegisterIndex * 397) ^ FieldIndex;
            }
        }
    }
}
