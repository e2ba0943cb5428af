/*
 * Contract for typed values addressed by root key, subkey and key name: Read returns a T, one
 * overload with a fallback; Write and both deletes report success as bool; GetSubkeyNames lists
 * the children.
 */
namespace Miratia.WISCE.Common.CoreInterfaces
{
    public interface IRegistryAccess
    {
        T Read<T>(string rootKeyName, string subkeyName, string KeyName);
        T Read<T>(string rootKeyName, string subkeyName, string KeyName, T defaultValue);
        bool Write<T>(string rootKeyName, string subkeyName, string KeyName, T Value);
        bool DeleteValue(string rootKeyName, string subkeyName, string KeyName);
        bool DeleteKey(string rootKeyName, string subkeyName, string KeyName);
        string[] GetSubkeyNames(string rootKeyName, string subkeyName);
    }
}
