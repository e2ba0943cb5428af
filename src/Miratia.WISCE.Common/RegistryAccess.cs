/*
 * Gives static access to the registry by forwarding every call to one replaceable IRegistryAccess
 * held in Default. Assigning another implementation to Default redirects all later static calls
 * through the whole process. Return values and failure behaviour come from whichever
 * implementation is installed.
 */
using Microsoft.Win32;
using Miratia.WISCE.Common.CoreInterfaces;

namespace Miratia.WISCE.Common
{
    /// <summary>
    /// Unified wrapper around the Win32 Registry API. The values allows users to specify position in the hierarchical registry structure.
    /// </summary>
    public class RegistryAccess
    {
        /// <summary>
        /// Runs before the first static member is used, so Default starts as the Win32
        /// implementation.
        /// </summary>
        static RegistryAccess()
        {
            Default = new Win32RegistryAccess();
        }

        #region Fields
        /// <summary>
        /// Shared by all callers without locking. If it is set to null, every forwarding call
        /// throws NullReferenceException.
        /// </summary>
        public static IRegistryAccess Default { get; set; }
        #endregion


        #region Functions

        public static T Read<T>( string rootKeyName, string subkeyName, string valueName )
        {
            return Default.Read<T>( rootKeyName, subkeyName, valueName );
        }

        public static T Read<T>( string rootKeyName, string subkeyName, string valueName, T defaultValue )
        {
            return Default.Read<T>( rootKeyName, subkeyName, valueName, defaultValue );
        }

        public static bool Write<T>( string rootKeyName, string subkeyName, string valueName, T value )
        {
            return Default.Write<T>( rootKeyName, subkeyName, valueName, value );
        }

        public static bool DeleteValue( string rootKeyName, string subkeyName, string valueName )
        {
            return Default.DeleteValue( rootKeyName, subkeyName, valueName );
        }

        public static bool DeleteKey( string rootKeyName, string subkeyName, string keyName )
        {
            return Default.DeleteKey( rootKeyName, subkeyName, keyName );
        }

        public static string[] GetSubkeyNames( string rootKeyName, string subkeyName )
        {
            return Default.GetSubkeyNames( rootKeyName, subkeyName );
        }

        #endregion
    }
}
