using System;
using System.Collections.Generic;
using Miratia;

namespace Miratia.WISCE.Common
{
    public class AlgorithmSettings
    {
        public AlgorithmSettings(uint id, WMVersion version, List<CoefficientRegister> registers, uint sampleRate)
        {
            ID = id;
            Registers = registers;
            SampleRate = sampleRate;
            Version = version;
        }
        
        public uint ID { get; set; }
        public WMVersion Version { get; set; }

        public List<CoefficientRegister> Registers { get; set; }
        public uint SampleRate { get; set; }
    }

    public class CoefficientRegister : IEquatable<CoefficientRegister>, IComparable
    {
        public CoefficientRegister(uint address)
        {
            Address = address;
            BitMask = 0xFFFFFFFF;
        }

        public CoefficientRegister(uint address, ulong bitmask)
        {
            Address = address;
            BitMask = bitmask;
        }

        /// <summary>
        /// Register address field
        /// </summary>
        public uint Address { get; set; }

        /// <summary>
        /// Bitmask of bits to update
        /// By default, the bitmask will be all ones.
        /// </summary>
        public ulong BitMask { get; set; }

        /// <summary>
        /// The fields listed for this register
        /// </summary>
        public List<RegisterField> Fields { get; } = new List<RegisterField>();

        public void AddRegisterField(bool isSigned, string name, int width, int minimum, int maximum, RegisterFieldFormatType format)
        {
            Fields.Add(new RegisterField { IsSigned = isSigned, Name = name, Width = width, Minimum = minimum, Maximum = maximum, Format = format });
        }

        #region IEquatable<CoefficientRegister> Members

        /// <summary>
        /// Implements IEquatable<CoefficientRegister> requirements.
        /// Assessment of Equals only compares on Register.Address.
        /// </summary>
        /// <param name="other">CoefficientRegister to compare with</param>
        /// <returns>True if same address, false if different</returns>
        public bool Equals(CoefficientRegister other)
        {
            bool result = false;

            if (this.Address == other.Address)
                result = true;

            return result;
        }

        /// <summary>
        /// Hash code consistent with Equals, based on Register.Address.
        /// </summary>
        /// <returns>Hash code of the address</returns>
        public override int GetHashCode()
        {
            return Address.GetHashCode();
        }
        #endregion

        #region IComparible Members

        /// <summary>
        /// IComparible, in order to sort by address
        /// </summary>
        /// <param name="obj">Object to compare with</param>
        /// <returns>See documentation for IComparible.CompareTo</returns>
        public int CompareTo(Object obj)
        {
            int result = 1;

            if (obj != null)
            {
                CoefficientRegister reg = obj as CoefficientRegister; 

                // Typed accessors work better
                if(reg != null)
                    result = this.Address.CompareTo(reg.Address);
                else
                    throw new ArgumentException("Object is not a CoefficientRegister");
            }

            return result;
        }

        /// <summary>
        /// IComparible, in order to sort by address
        /// </summary>
        /// <param name="other">Another CoefficientRegister to compare against</param>
        /// <returns>See documentation for IComparible.CompareTo</returns>
        public int CompareTo(CoefficientRegister other)
        {
            return this.Address.CompareTo(other.Address);
        }
        #endregion
    }
}
