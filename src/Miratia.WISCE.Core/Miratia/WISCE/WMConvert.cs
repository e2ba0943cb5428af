/*
 * Converts untyped objects and XML strings from the plugin side into typed Core arrays, and
 * character buffers into strings. ToDataElementArray accepts either a single element or a sequence
 * of Common.DataElement. ToRegionChangeArray reads an XML description of one memory-region change
 * into a RegionChange array. ToNullTerminatedString cuts a character buffer at its first zero. All
 * methods are static and keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Miratia.WISCE.Plugins;
using Miratia.WISCE.Common;
using System.ComponentModel;
using System.Xml.XPath;



namespace Miratia.WISCE
{
    [LicenseProvider(typeof(Miratia.WISCE.Core.Licence))]
    public class WMConvert
    {
        private static object _syncRoot = new object();

        #region Conversion methods
        public static WISCE.Core.DataElement[] ToDataElementArray(object @object)
        {
            // A single element is recognised by the simple name of its runtime type and returned
            // wrapped in a one-entry array. A null argument throws NullReferenceException here.
            if(@object.GetType().Name == "DataElement")
            {
                Miratia.WISCE.Core.DataElement element = (Miratia.WISCE.Core.DataElement)@object;

                return new Miratia.WISCE.Core.DataElement[] { element};
            }
            else
            {
                // Anything else is cast to a sequence of Common.DataElement and enumerated twice:
                // first to size the result array, then to fill it.
                int count = ( from miratia_wisce_plugins_dataelement in (IEnumerable<WISCE.Common.DataElement>)@object
                              select miratia_wisce_plugins_dataelement ).Count();

                Miratia.WISCE.Core.DataElement[] elements = new Miratia.WISCE.Core.DataElement[count];

                int index = 0;

                foreach(Miratia.WISCE.Common.DataElement tempElement in (IEnumerable<Miratia.WISCE.Common.DataElement>)@object)
                {
                    // Each entry is a new Core.DataElement built from the corresponding Common
                    // element, in enumeration order.
                    elements[index] = new Core.DataElement(tempElement);

                    index++;
                }

                return elements;
            }
        }

        public static Miratia.WISCE.Core.RegionChange[] ToRegionChangeArray(object @object)
        {
            // The string must be well-formed XML, or LoadXml throws. Its first node is taken as
            // the container whose children describe the change.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml((string)@object);

            // For example, a container with 7 children gives an 8-entry array.
            int count = doc.FirstChild.ChildNodes.Count+1; // Needs to add one more at the end to deal with deletions from the end of memory

            Miratia.WISCE.Core.RegionChange[] elements = new Miratia.WISCE.Core.RegionChange[count];

            // Each recognised child sets a field of the first array entry. Unrecognised child
            // names are skipped, and all later entries keep their default values.
            foreach(XmlNode node in doc.FirstChild)
            {
                if(node.Name == "DeviceModified")
                {
                    // Boolean.Parse accepts only "True" or "False" in any letter case. The Int32
                    // and UInt32 parses throw on text that is not a number in range.
                    elements[0].DeviceModified = Boolean.Parse(node.InnerText);
                    continue;
                }
                if(node.Name == "RegionName")
                {
                    elements[0].RegionName = node.InnerText;
                    continue;
                }
                if(node.Name == "Size")
                {
                    elements[0].Size = Int32.Parse(node.InnerText);
                    continue;
                }
                if(node.Name == "Start")
                {
                    elements[0].Start = UInt32.Parse(node.InnerText);
                    continue;
                }
                if(node.Name == "Inserted")
                {
                    elements[0].Inserted = Boolean.Parse(node.InnerText);
                    continue;
                }
                if(node.Name == "Deleted")
                {
                    elements[0].Deleted = Boolean.Parse(node.InnerText);
                    continue;
                }
                if(node.Name == "Affected")
                {
                    // Every child of Affected becomes one ChangeData, filled from its Name, Start
                    // and Size children; other children are ignored. The resulting array replaces
                    // any earlier Affected value.
                    List<WISCE.Core.RegionChange.ChangeData> changeData = new List<WISCE.Core.RegionChange.ChangeData>();

                    foreach(XmlNode nodeAffected in node)
                    {
                        WISCE.Core.RegionChange.ChangeData data = new WISCE.Core.RegionChange.ChangeData();

                        foreach(XmlNode nodeData in nodeAffected)
                        {
                            if(nodeData.Name == "Name")
                            {
                                data.Name = nodeData.InnerText;
                                continue;
                            }
                            if(nodeData.Name == "Start")
                            {
                                data.Start = UInt32.Parse(nodeData.InnerText);
                                continue;
                            }
                            if(nodeData.Name == "Size")
                            {
                                data.Size = Int32.Parse(nodeData.InnerText);
                                continue;
                            }
                        }

                        changeData.Add(data);
                    }

                    elements[0].Affected = changeData.ToArray();
                }
            }

            return elements;
        }
        #endregion

        /// <summary>
        /// Copies characters up to but not including the first '\0'. For example,
        /// {'A','B','\0','C'} gives "AB". With no zero the whole array is used, and an empty array
        /// gives "".
        /// </summary>
        public static string ToNullTerminatedString(char[] characters)
        {
            string tempString = "";

            foreach(char ch in characters)
            {
                if(ch == 0)
                    break;

                tempString += ch;
            }

            return tempString;        
        }
    }
}
