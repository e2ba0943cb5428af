using Microsoft.Win32;
using System;
using Miratia.WISCE.Common.CoreInterfaces;

namespace Miratia.WISCE.Common
{
    /// <summary>
    /// Reads settings from/writes settings to the registry using Microsoft.Win32.Registry
    /// </summary>
    /// <remarks>
    /// This registry access provider will get and write values to the registry using Win32 APIs.
    /// </remarks>
    internal sealed class Win32RegistryAccess : IRegistryAccess
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Win32RegistryAccess()
        {
        }

        /// <summary>
        /// Read a named value from a named registry root key.
        /// </summary>
        /// <typeparam name="T">The type of the value to be returned.</typeparam>
        /// <param name="rootKeyName">The name of the root key.</param>
        /// <param name="subkeyName">The name of the subkey from which to read.</param>
        /// <param name="valueName">The name of the value to read from the registry.</param>
        /// <returns>The value from the registry, converted (if possible) to the specified type.</returns>
        /// <returns>If the registry value cannot be converted to the specified type then it will attempt to return default(T).</returns>
        public T Read<T>(string rootKeyName, string subkeyName, string valueName)
        {
            T returnValue = default(T);

            RegistryKey rootKey = GetRootKeyFromName(rootKeyName);

            if (rootKey != null)
            {
                RegistryKey subkey = rootKey.OpenSubKey(subkeyName);

                if (subkey != null)
                {
                    try
                    { 
                        object regValue = subkey.GetValue(valueName);

                        if (regValue != null)
                        {
                            if (regValue.GetType() == typeof(System.String))
                            {
                                if (typeof(T) == typeof(System.String))
                                {
                                    returnValue = (T)System.Convert.ChangeType(regValue.ToString(), typeof(T));
                                }
                                else if (typeof(T).IsEnum)
                                {
                                    returnValue = (T)Enum.Parse(typeof(T), regValue.ToString());
                                }
                                else
                                {
                                    returnValue = (T)System.Convert.ChangeType(regValue.ToString(), typeof(T));
                                }
                            }
                            else
                            {
                                returnValue = (T)regValue;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logging.InternalError(string.Format("Win32RegistryAccess: Exception trying to read (from rootkey '{0}'): {1}", rootKeyName, e.ToString()));
                    }
                    finally
                    {
                        subkey.Close();
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Read a named value from a named registry root key or be returned a default value.
        /// </summary>
        /// <typeparam name="T">The type of the value to be returned.</typeparam>
        /// <param name="rootKeyName">The name of the root key.</param>
        /// <param name="subkeyName">The name of the subkey from which to read.</param>
        /// <param name="valueName">The name of the value to read from the registry.</param>
        /// <param name="defaultValue">The value to return if the value cannot be read or converted.</param>
        /// <returns>The value from the registry, converted (if possible) to the specified type.</returns>
        /// <returns>If the registry value cannot be converted to the specified type then it will return the supplied default value.</returns>
        public T Read<T>(string rootKeyName, string subkeyName, string valueName, T defaultValue)
        {
            T returnValue = Read<T>(rootKeyName, subkeyName, valueName);

            // If we read null or default(T) from the registry then return the provided default instead
            if (((returnValue == null) || returnValue.Equals(default(T))))
            {
                returnValue = defaultValue;
            }

            return returnValue;
        }

        /// <summary>
        /// Writes a supplied value to a named registry key
        /// </summary>
        /// <typeparam name="T">The type of value to be written to the registry. Value is boxed and the resulting type of the registry key is up to the provider.</typeparam>
        /// <param name="rootKeyName">The name of the registry root key.</param>
        /// <param name="subkeyName">The name of the subkey to which to write the value.</param>
        /// <param name="valueName">The name of the registry value into which to write.</param>
        /// <param name="value">The value to write.</param>
        /// <returns>True if successfully written.</returns>
        public bool Write<T>(string rootKeyName, string subkeyName, string valueName, T value)
        {
            bool returnValue = false;
            RegistryKey rootKey = GetRootKeyFromName(rootKeyName);

            if (rootKey != null)
            {
                RegistryKey subkey = rootKey.OpenSubKey(subkeyName, true);
                if (subkey == null)
                {
                    subkey = rootKey.CreateSubKey(subkeyName);
                }

                if (subkey != null)
                {
                    try
                    {
                        subkey.SetValue(valueName, value);
                        returnValue = true;
                    }
                    catch(Exception e)
                    {
                        Logging.InternalError(string.Format("Win32RegistryAccess: Exception trying to write (to rootkey '{0}'): {1}", rootKeyName, e.ToString()));
                    }
                    finally
                    {
                        subkey.Close();
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Delete a named value from the named registry key
        /// </summary>
        /// <param name="rootKeyName">The name of the registry root key.</param>
        /// <param name="subkeyName">The name of the subkey from which to delete the value.</param>
        /// <param name="valueName">The name of the value to be deleted from the registry.</param>
        /// <returns>True if successfully deleted.</returns>
        public bool DeleteValue(string rootKeyName, string subkeyName, string valueName)
        {
            bool returnValue = false;
            RegistryKey rootKey = GetRootKeyFromName(rootKeyName);

            if (rootKey != null)
            {
                RegistryKey subkey = rootKey.OpenSubKey(subkeyName, true);
                if (subkey != null)
                {
                    try
                    { 
                        subkey.DeleteValue(valueName);
                        returnValue = true;
                    }
                    catch (Exception e)
                    {
                        Logging.InternalError(string.Format("Win32RegistryAccess: Exception trying to delete value (rootkey '{0}'): {1}", rootKeyName, e.ToString()));
                    }
                    finally
                    {
                        subkey.Close();
                    }
                }
                else
                {
                    Logging.InternalError(string.Format("Win32RegistryAccess: Unable to delete key (rootkey '{0}'): unable to open subkey.", rootKeyName));
                }
            }
            else
            {
                Logging.InternalError(string.Format("Win32RegistryAccess: Unable to delete key (rootkey '{0}'): unable to get rootkey from name.", rootKeyName));
            }

            return returnValue;
        }

        /// <summary>
        /// Delete a named key from the named registry key
        /// </summary>
        /// <param name="rootKeyName">The name of the registry root key.</param>
        /// <param name="subkeyName">The name of the subkey from which to delete the key.</param>
        /// <param name="keyName">The name of the key to be deleted from the registry.</param>
        /// <returns>True if successfully deleted.</returns>
        /// <remarks>Key will be recursively deleted. Use with caution!</remarks>
        public bool DeleteKey(string rootKeyName, string subkeyName, string keyName)
        {
            bool returnValue = false;
            RegistryKey rootKey = GetRootKeyFromName(rootKeyName);

            if (rootKey != null)
            {
                RegistryKey subkey = rootKey.OpenSubKey(subkeyName, true);
                if (subkey != null)
                {
                    try
                    { 
                        subkey.DeleteSubKeyTree(keyName);
                        returnValue = true;
                    }
                    catch (Exception e)
                    {
                        Logging.InternalError(string.Format("Win32RegistryAccess: Exception trying to delete key (rootkey '{0}'): {1}", rootKeyName, e.ToString()));
                    }
                    finally
                    {
                        subkey.Close();
                    }
                }
                else
                {
                    Logging.InternalError(string.Format("Win32RegistryAccess: Unable to delete key (rootkey '{0}'): unable to open subkey.", rootKeyName));
                }
            }
            else
            {
                Logging.InternalError(string.Format("Win32RegistryAccess: Unable to delete key (rootkey '{0}'): unable to get rootkey from name.", rootKeyName));
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the names of the subkeys of a given registry key
        /// </summary>
        /// <param name="rootKeyName">The name of the root key from which to retrieve the subkeys</param>
        /// <param name="subkeyName">The name of the subkey from which to retrieve the subkeys</param>
        /// <returns>A string array containing the names of the subkeys</returns>
        public string[] GetSubkeyNames(string rootKeyName, string subkeyName)
        {
            string[] returnValue = null;
            RegistryKey rootKey = GetRootKeyFromName(rootKeyName);

            if (rootKey != null)
            {
                RegistryKey subkey = rootKey.OpenSubKey(subkeyName);

                if (subkey != null)
                {
                    try
                    {
                        return subkey.GetSubKeyNames();
                    }
                    catch (Exception e)
                    {
                        Logging.InternalError(string.Format("Win32RegistryAccess: Exception trying to get subkey names (rootkey '{0}'): {1}", rootKeyName, e.ToString()));
                    }
                    finally
                    {
                        subkey.Close();
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Helper function for retrieving a RegistryKey object for a named root key.
        /// </summary>
        /// <param name="rootKeyName">The name of the root key to retrieve. Must be one of HKEY_CURRENT_USER, HKEY_LOCAL_MACHINE, HKEY_CLASSES_ROOT, HKEY_USERS, HKEY_PERFORMANCE_DATA, HKEY_CURRENT_CONFIG.</param>
        /// <returns>The requested RegistryKey object</returns>
        private RegistryKey GetRootKeyFromName(string rootKeyName)
        {
            RegistryKey returnValue = null;

            switch (rootKeyName)
            {
                case "HKEY_CURRENT_USER": returnValue = Registry.CurrentUser; break;
                case "HKEY_LOCAL_MACHINE": returnValue = Registry.LocalMachine; break;
                case "HKEY_CLASSES_ROOT": returnValue = Registry.ClassesRoot; break;
                case "HKEY_USERS": returnValue = Registry.Users; break;
                case "HKEY_PERFORMANCE_DATA": returnValue = Registry.PerformanceData; break;
                case "HKEY_CURRENT_CONFIG": returnValue = Registry.CurrentConfig; break;
            }

            return returnValue;
        }
    }
}
