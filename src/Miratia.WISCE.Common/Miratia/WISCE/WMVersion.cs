using System;

namespace Miratia.WISCE
{
    /// <summary>
    /// This class is used by the WISCE Audio Middleware for representing version information
    /// </summary>
    public class WMVersion
    {
        #region Member Variables

        private byte m_major;
        private byte m_minor;
        private byte m_patchLevel;

        // Added in 3.0.0 without breaks in API or ABI
        private int m_nBits;

        #endregion

        #region Constructors clauses
        /// <summary>
        /// Default constructor for WMVersion
        /// </summary>
        public WMVersion()
        {
            Initalise(0, 0, 0, 32);
        }

        /// <summary>
        /// Constructor to create a WMVersion from a WAM format version number string
        /// </summary>
        public WMVersion(string version)
        {
            Initalise(0, 0, 0, 32);
            string[] components = version.Split(new char[] { '.' });

            switch (components.Length)
            {
                case 0:
                    {
                        break;
                    }
                case 1:
                    {
                        Byte.TryParse(components[0], out m_major);
                        break;
                    }
                case 2:
                    {
                        Byte.TryParse(components[0], out m_major);
                        Byte.TryParse(components[1], out m_minor);
                        break;
                    }
                case 3:
                    {
                        Byte.TryParse(components[0], out m_major);
                        Byte.TryParse(components[1], out m_minor);
                        Byte.TryParse(components[2], out m_patchLevel);
                        break;
                    }
                case 4:
                    {
                        Byte.TryParse(components[0], out m_major);
                        Byte.TryParse(components[1], out m_minor);
                        Byte.TryParse(components[2], out m_patchLevel);
                        int.TryParse(components[3], out m_nBits);
                        break;
                    }
            }
        }

        /// <summary>
        /// Constructor to create a WMVersion from a packed version integer
        /// </summary>
        /// <param name="newVersion">A WAM format version number integer</param>
        public WMVersion(int newVersion)
        {
            byte major = (byte)MAJOR_VERSION(newVersion);
            byte minor = (byte)MINOR_VERSION(newVersion);
            byte patchLevel = (byte)REVISION(newVersion);
            Initalise(major, minor, patchLevel, 32);
        }

        /// <summary>
        /// Constructor to create a WMVersion from a packed version integer
        /// </summary>
        /// <param name="newVersion">A WAM format version number integer</param>
        /// <param name="nBits">The number of bits representing the version number</param>
        public WMVersion(int newVersion, int nBits)
        {
            switch (nBits)
            {
                case 16:
                    {
                        newVersion = newVersion << 16;
                        break;
                    }
                case 24:
                    {
                        newVersion = newVersion << 8;
                        break;
                    }
                case 32:
                    {
                        break;
                    }
            }

            byte major = (byte)MAJOR_VERSION(newVersion);
            byte minor = (byte)MINOR_VERSION(newVersion);
            byte patchLevel = (byte)REVISION(newVersion);
            Initalise(major, minor, patchLevel, nBits);
        }

        /// <summary>
        /// Constructor to create a WMVersion from major, minor and patchlevel numbers
        /// </summary>
        /// <param name="major"><c>Byte</c> representation of the major version number</param>
        /// <param name="minor"><c>Byte</c> representation of the minor version number</param>
        /// <param name="patchLevel"><c>Byte</c> representation of the patch level number</param>
        public WMVersion(byte major, byte minor, byte patchLevel)
        {
            Initalise(major, minor, patchLevel, 32);
        }

        /// <summary>
        /// Constructor to create a WMVersion from major, minor, patchlevel and bits numbers
        /// </summary>
        /// <param name="major"><c>Byte</c> representation of the major version number</param>
        /// <param name="minor"><c>Byte</c> representation of the minor version number</param>
        /// <param name="patchLevel"><c>Byte</c> representation of the patch level number</param>
        public WMVersion(byte major, byte minor, byte patchLevel, int nBits)
        {
            Initalise(major, minor, patchLevel, nBits);
        }
        #endregion

        #region Methods
        public void Initalise(byte major, byte minor, byte patchLevel, int nBits)
        {
            m_major = major;
            m_minor = minor;
            m_patchLevel = patchLevel;
            m_nBits = nBits;
        }

        public override string ToString()
        {
            return m_major.ToString() + "." + m_minor.ToString() + "." + m_patchLevel.ToString();
        }
        #endregion

        #region Properties
        public int GetVersion
        {
            get
            {
                return MAKE_VERSION(this.m_major, this.m_minor, this.m_patchLevel);
            }
        }

        public byte Major
        {
            get
            {
                return this.m_major;
            }
        }

        public byte Minor
        {
            get
            {
                return this.m_minor;
            }
        }

        public byte PatchLevel
        {
            get
            {
                return this.m_patchLevel;
            }
        }

        /// <summary>
        /// Added so that a change to the definition of the library version number does not break the -abi level
        /// of the library.
        /// </summary>
        public int NumberOfBits
        {
            get
            {
                return this.m_nBits;
            }
        }
        #endregion

        #region Macros
        public static int MAJOR_VERSION(int version)
        {
            return ((((version) >> 24) & 0xFF));
        }
        public static int MINOR_VERSION(int version)
        {
            return ((((version) >> 16) & 0xFF));
        }
        public static int REVISION(int version)
        {
            return ((((version) >> 8) & 0xFF));
        }

        public static int MAKE_VERSION(byte major, byte minor, byte revision)
        {
            return (((int)major << 24) | ((int)minor << 16) | ((int)revision << 8));
        }
        #endregion
    }
}
