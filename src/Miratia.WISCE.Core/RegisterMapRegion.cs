using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using Miratia.WISCE.Plugins;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Core;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Provides details of a register map region over the default range (0x0 - 7fff)
    /// Register map regions are specified in the XML. e.g:
    /// 
    /// <RegisterMapRegions>
    /// 	<RegisterMapRegion Address="0x0" Name="Digital Pad Control" LastAddress="0x3F"/>
    /// 	<RegisterMapRegion Address="0x40" Name="Digital Timings" LastAddress="0x7a"/>
    /// 	<RegisterMapRegion Address="0x7b" Name="Digital Charge Pump" LastAddress="0xa2"/>
    /// 	<RegisterMapRegion Address="0xa3" Name="LDO" LastAddress="0x105"/>
    /// 	<RegisterMapRegion Address="0x106" Name="Reference" LastAddress="0x115"/>
    /// 	<RegisterMapRegion Address="0x116" Name="DAC Control" LastAddress="0x118"/>
    /// 	<RegisterMapRegion Address="0x119" Name="Audio Filter Block" LastAddress="0x120"/>
    /// 	<RegisterMapRegion Address="0x121" Name="Noise Reduction" LastAddress="0x139"/>
    /// 	<RegisterMapRegion Address="0x13a" Name="Headphone Control" LastAddress="0x156"/>
    /// 	<RegisterMapRegion Address="0x157" Name="Class W Tuning" LastAddress="0x15d"/>
    /// 	<RegisterMapRegion Address="0x15e" Name="AIF1 Timing" LastAddress="0x178"/>
    /// 	<RegisterMapRegion Address="0x179" Name="AIF Tx Control" LastAddress="0x197"/>
    /// 	<RegisterMapRegion Address="0x198" Name="AIF Rx Control" LastAddress="0x19d"/>
    /// 	<RegisterMapRegion Address="0x19e" Name="AIF Tx/Rx Data" LastAddress="0x1b5"/>
    /// 	<RegisterMapRegion Address="0x1b6" Name="AIF Tx/Rx Mixer" LastAddress="0x1dd"/>
    /// 	<RegisterMapRegion Address="0x1de" Name="AIF Tx/Rx Upper Frame A" LastAddress="0x1fa"/>
    /// 	<RegisterMapRegion Address="0x1fb" Name="AIF Tx/Rx Lower Frame A" LastAddress="0x219"/>
    /// 	<RegisterMapRegion Address="0x21a" Name="AIF Tx/Rx Upper Frame B" LastAddress="0x239"/>
    /// 	<RegisterMapRegion Address="0x23a" Name="AIF Tx/Rx Lower Frame B" LastAddress="0x249"/>
    /// 	<RegisterMapRegion Address="0x24a" Name="Speaker Control" LastAddress="0x261"/>
    /// </RegisterMapRegions>
    /// </summary>
    public class RegisterMapRegion : DataRegion
    {
        /// <summary>
        /// Field groups and the register tree the register map view builds for this region.
        /// </summary>
        protected List<DataElement> FieldGroupInfo = new List<DataElement>();
        protected List<DataElement> RegisterTreeView = new List<DataElement>();

        /// <summary>
        /// Dispose routine frees the visual data structures for this class
        /// </summary>
        /// <param name="disposeManagedResources"></param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposeManagedResources)
        {
            // The attribute lets corrupted-state exceptions raised in this method be caught under
            // .NET 4. Managed lists are cleared only on an explicit Dispose, not from a finalizer.
            if (disposeManagedResources)
            {
                // Clear off managed resources
                FieldGroupInfo.Clear();

                // The register tree is cleared only when the host uses the tree view.
                if (DevelopmentHost.UseTree)
                {
                    RegisterTreeView.Clear();
                }
            }

            // The base class is disposed last, after this class has cleared its own structures.
            base.Dispose(disposeManagedResources);
        }
    }

    /// <summary>
    /// How the program hosts the register map: UseTree when it shows the register tree view.
    /// </summary>
    public static class DevelopmentHost
    {
        public static bool UseTree { get; set; }
    }
}
