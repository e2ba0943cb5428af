/*
 * Holds text settings in a tree of profiles. Each node keeps its own settings and child profiles,
 * and each child is keyed by one segment of a colon-separated path. SetProfileSetting walks the
 * path and creates missing nodes, ContainsProfileSetting walks it without creating anything, and
 * GetProfileSetting and ClearProfile recurse one segment at a time. SaveSettings and LoadSettings
 * pass the whole tree to XmlSerializer, which calls WriteXml and ReadXml. These write each profile
 * as a WMSettings element holding its Setting elements first, then an optional Profiles wrapper
 * with the children.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.ComponentModel;

using System.Xml.Schema;
using System.Xml.Serialization;

namespace Miratia.WISCE.Core
{
    [Serializable()]
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class WMSettings : IXmlSerializable, IDisposable
    {
        /// <summary>
        /// The full colon path from the root, such as "board:codec", built by
        /// BuildNextProfileNamespace. It is null for the root, and ReadXml compares it with the
        /// element's attribute.
        /// </summary>
        private string m_profileName;

        private Dictionary<string, string> m_settings = new Dictionary<string, string>();
        /// <summary>
        /// Children are keyed by their last path segment only, such as "codec", while their own
        /// ProfileName holds the full path.
        /// </summary>
        private Dictionary<string, WMSettings> m_profiles = new Dictionary<string, WMSettings>();

        static WMSettings()
        {
            LicenseManager.Validate(typeof(WMSettings));
        }

        public WMSettings(string profileName)
        {
            this.m_profileName = profileName;
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create the root, which therefore
        /// has a null name.
        /// </summary>
        public WMSettings()
            : this(null)
        {
        }

        private void dx()
        {
        }


        public string ProfileName
        {
            get
            {
                return this.m_profileName;
            }
        }




        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            // For the root, GetAttribute returns null when the attribute is absent, which matches
            // the null ProfileName. A child element must carry exactly the full path its instance
            // was built with.
            if (reader.NodeType == XmlNodeType.Element && reader.Name == "WMSettings" && reader.GetAttribute("ProfileName") == this.ProfileName)
            {
                // An empty element holds no settings, so Read just moves past it and both
                // dictionaries stay as they were.
                if (reader.IsEmptyElement)
                {
                    reader.Read();
                    return;
                }
                reader.ReadStartElement();
                this.DeserialiseDictionary(reader, this.m_settings);
                // The Profiles wrapper is written only when there are children, so its absence is
                // accepted.
                if (reader.MoveToContent() == XmlNodeType.Element && reader.Name == "Profiles")
                {
                    reader.ReadStartElement();
                    this.DeserialiseDictionary(reader, this.m_profiles);
                    reader.ReadEndElement();
                }
                // Settings must come before Profiles, so a Setting after the wrapper, or any
                // unknown element, ends up here and throws.
                if (reader.MoveToContent() != XmlNodeType.EndElement)
                    throw new WMSettingException(string.Format("Unexpected node \"{0}\" at line {1} position {2}; expected a profile.", reader.Name, ((IXmlLineInfo)reader).LineNumber, ((IXmlLineInfo)reader).LinePosition), null);
                reader.ReadEndElement();
            }
            else
                throw new WMSettingException(string.Format("Unexpected node \"{0}\" at line {1} position {2}; expected a WMSettings element for profile \"{3}\".", reader.Name, ((IXmlLineInfo)reader).LineNumber, ((IXmlLineInfo)reader).LinePosition, this.ProfileName), null);
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            // The root leaves out the attribute so that it reads back as null and passes ReadXml's
            // name check.
            if (this.ProfileName != null)
                writer.WriteAttributeString("ProfileName", this.ProfileName);
            SerialiseDictionary<string>(writer, this.m_settings);
            // The wrapper's start and end tags share one condition, so they always pair; with no
            // children SerialiseDictionary writes nothing.
            if (this.m_profiles.Count > 0)
                writer.WriteStartElement("Profiles");
            SerialiseDictionary(writer, this.m_profiles);
            if (this.m_profiles.Count > 0)
                writer.WriteEndElement();
        }



        public bool ContainsProfileSetting(string settingName, string profile)
        {
            if (profile == null)
                return this.m_settings.ContainsKey(settingName);
            else
            {
                // Empty segments are dropped, so "board::codec" walks the same path as
                // "board:codec". The string "" gives no segments and checks the root's own
                // settings.
                string[] profileNamespaces = profile.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                WMSettings currentSettings = this;
                for (int i = 0; i < profileNamespaces.Length; i++)
                {
                    if (!currentSettings.m_profiles.ContainsKey(profileNamespaces[i]))
                        return false;
                    else
                        currentSettings = currentSettings.m_profiles[profileNamespaces[i]];
                }
                return currentSettings.m_settings.ContainsKey(settingName);
            }
        }

        public void SetProfileSetting(string settingName, string settingValue, string profile)
        {
            if (profile == null)
                this.m_settings[settingName] = settingValue;
            else
            {
                // Example on the root with "board:codec": a child keyed "board" and named "board"
                // is created, then under it a child keyed "codec" and named "board:codec". The
                // setting is stored in the last node, and an existing value is overwritten.
                string[] profileNamespaces = profile.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                WMSettings currentSettings = this;
                for (int i = 0; i < profileNamespaces.Length; i++)
                {
                    if (!currentSettings.m_profiles.ContainsKey(profileNamespaces[i]))
                        currentSettings.m_profiles[profileNamespaces[i]] = new WMSettings(currentSettings.BuildNextProfileNamespace(profileNamespaces, i));
                    currentSettings = currentSettings.m_profiles[profileNamespaces[i]];
                }
                currentSettings.m_settings[settingName] = settingValue;
            }
        }

        public string GetProfileSetting(string settingName, string profile)
        {
            // A missing setting or profile throws KeyNotFoundException from the dictionary
            // indexer; ContainsProfileSetting can check first.
            if (profile == null)
                return this.m_settings[settingName];
            else
            {
                string[] profileNamespaces = profile.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                // For "a:b:c" this gives "b:c" and recurses into child "a". For "a" alone it gives
                // null, so child "a" reads its own settings.
                string remainingProfile = profileNamespaces.Length > 1 ? System.String.Join(":", profileNamespaces, 1, profileNamespaces.Length - 1) : null;
                if (profileNamespaces.Length == 0)
                    return this.m_settings[settingName];
                return this.m_profiles[profileNamespaces[0]].GetProfileSetting(settingName, remainingProfile);
            }
        }

        /// <summary>
        /// With null, this node's settings and its whole subtree are dropped, but the node stays in
        /// its parent's dictionary. A missing profile segment throws KeyNotFoundException.
        /// </summary>
        public void ClearProfile(string profile)
        {
            if (profile == null)
            {
                this.m_settings.Clear();
                this.m_profiles.Clear();
            }
            else
            {
                string[] profileNamespaces = profile.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                string remainingProfile = profileNamespaces.Length > 1 ? System.String.Join(":", profileNamespaces, 1, profileNamespaces.Length - 1) : null;
                if (profileNamespaces.Length == 0)
                    this.ClearProfile(null);
                else
                    this.m_profiles[profileNamespaces[0]].ClearProfile(remainingProfile);
            }
        }



        public static WMSettings LoadSettings(string fileName)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ConformanceLevel = ConformanceLevel.Document;
            settings.IgnoreComments = true;
            // Skipping comments and whitespace lets MoveToContent in ReadXml and
            // DeserialiseDictionary land directly on elements.
            settings.IgnoreWhitespace = true;
            using (XmlReader reader = XmlReader.Create(fileName, settings))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(WMSettings));
                return (WMSettings)serializer.Deserialize(reader);
            }
        }

        public void SaveSettings(string fileName)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            // UTF-8 without a byte-order mark.
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(WMSettings));
                serializer.Serialize(writer, this);
            }
        }


        private string BuildNextProfileNamespace(string[] profileNamespaces, int startIndex)
        {
            // Joins this node's own full name with one segment: a node named "board" given "codec"
            // yields "board:codec", while the root yields just "codec".
            if (this.ProfileName == null)
                return profileNamespaces[startIndex];
            else
                return this.ProfileName + ':' + profileNamespaces[startIndex];
        }

        /// <summary>
        /// T is either string or WMSettings. Child profiles are written as nested WMSettings
        /// elements, and their dictionary key is not written because their ProfileName attribute
        /// carries it. Plain values are written as Setting elements with the key and the value's
        /// ToString.
        /// </summary>
        private void SerialiseDictionary<T>(XmlWriter writer, Dictionary<string, T> dictionary)
        {
            foreach (KeyValuePair<string, T> item in dictionary)
            {
                IXmlSerializable profile = item.Value as IXmlSerializable;
                if (profile != null)
                {
                    writer.WriteStartElement("WMSettings");
                    profile.WriteXml(writer);
                    writer.WriteEndElement();
                }
                else
                {
                    writer.WriteStartElement("Setting");
                    writer.WriteAttributeString("Setting", item.Key);
                    writer.WriteAttributeString("Value", item.Value.ToString());
                    writer.WriteEndElement();
                }
            }
        }

        private void DeserialiseDictionary<T>(XmlReader reader, Dictionary<string, T> dictionary)
        {
            // Reads a run of elements of one kind and stops at the first element of another kind,
            // or at an end tag. The reader is left there for the caller.
            bool isProfiles = typeof(T) == typeof(WMSettings);
            string elementName = isProfiles ? "WMSettings" : "Setting";
            while (reader.MoveToContent() == XmlNodeType.Element && reader.Name == elementName)
            {
                if (isProfiles)
                {
                    string profileName = reader.GetAttribute("ProfileName");
                    if (profileName == null)
                        throw new WMSettingException(string.Format("No name specified for profile at line {0} position {1}", ((IXmlLineInfo)reader).LineNumber, ((IXmlLineInfo)reader).LinePosition), null);
                    WMSettings profile = new WMSettings(profileName);
                    profile.ReadXml(reader);
                    // The key is the segment after the last colon, so "board:codec" becomes
                    // "codec". A duplicate profile or setting replaces the one read earlier.
                    dictionary[profileName.Substring(profileName.LastIndexOf(':') + 1)] = (T)(object)profile;
                }
                else
                {
                    string settingName = reader.GetAttribute("Setting");
                    string settingValue = reader.GetAttribute("Value");
                    if (settingValue == null)
                        throw new WMSettingException(string.Format("No value specified for setting \"{0}\"", settingName), null);
                    else
                        dictionary[settingName] = (T)(object)settingValue;
                    // Skip moves past the whole Setting element, including any content it has, so
                    // the loop's MoveToContent sees the next sibling.
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Clears both dictionaries and sets them to null. Child profiles in the tree are dropped
        /// by reference but are not disposed themselves.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.m_settings != null)
                {
                    this.m_settings.Clear();
                    this.m_settings = null;
                }
                if (this.m_profiles != null)
                {
                    this.m_profiles.Clear();
                    this.m_profiles = null;
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
