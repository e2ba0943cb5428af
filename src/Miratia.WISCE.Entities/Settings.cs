using System;
using System.Collections.Generic;
using System.Linq;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// How a saved system is reached.
    /// </summary>
    public enum WMSystemConnectionType
    {
        Local,
        Standalone,
        TCPIP
    }

    /// <summary>
    /// A system's settings string, [address]{?[name]=[value]{&amp;[name]=[value]}}, and the list of
    /// saved systems kept in the registry.
    /// </summary>
    public class Settings
    {
        private const string RootKey = "HKEY_CURRENT_USER";
        private const string SubKey = @"SOFTWARE\Miratia Microelectronics\WISCE";
        private const string SystemsValue = "Systems";

        private readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private readonly List<string> list = new List<string>();

        public Settings()
            : this(WISCEBridgeParameters.DEFAULT_HOST + ":" + WISCEBridgeParameters.DEFAULT_PORT)
        {
        }

        public Settings(string settingsString)
        {
            string[] parts = settingsString.Split(new[] { '?' }, 2);
            Address = parts[0];
            if (parts.Length > 1)
            {
                foreach (string pair in parts[1].Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] nameValue = pair.Split(new[] { '=' }, 2);
                    values[nameValue[0]] = nameValue.Length > 1 ? nameValue[1] : String.Empty;
                }
            }
        }

        /// <summary>
        /// The part of the settings string before the name/value pairs
        /// </summary>
        public string Address { get; private set; }

        /// <summary>
        /// Loads the list of saved systems; null when none has been saved.
        /// </summary>
        public static Settings Load()
        {
            string saved = RegistryAccess.Read<string>(RootKey, SubKey, SystemsValue, null);
            if (saved == null)
                return null;

            Settings settings = new Settings();
            settings.list.AddRange(saved.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            return settings;
        }

        public void Save()
        {
            RegistryAccess.Write<string>(RootKey, SubKey, SystemsValue, String.Join("\n", list));
        }

        public void AddList(string entry)
        {
            list.Add(entry);
        }

        public string[] GetList()
        {
            return list.ToArray();
        }

        public string Get(string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : null;
        }

        public int Get(string name, int defaultValue)
        {
            int value;
            return Int32.TryParse(Get(name), out value) ? value : defaultValue;
        }

        public void Set(string name, object value)
        {
            values[name] = Convert.ToString(value);
        }

        public override string ToString()
        {
            return values.Count == 0 ? Address : Address + "?" + String.Join("&", values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
