using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Xml;
using System.Xml.Schema;
using Miratia.WISCE.Common;
using Panel = Miratia.WISCE.DTOs.Panels.Panel;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
	/// <summary>
	/// This class represents the information that gets put on or taken off a panel
	/// </summary>
	[LicenseProvider(typeof(LicenceProvider))]
    public class PanelData : Block
	{
        /// <summary>
        /// The header template written at the top of generated files.
        /// </summary>
        private static string FileHeaderTemplate;

        /// <summary>
        /// The panel a device definition describes, with its blocks and ports, over the device's region.
        /// </summary>
        public PanelData(Panel panel, DataRegion region)
            : base(null, panel, region)
        {
            PanelDTO = panel;
        }

        /// <summary>
        /// Gets the currently loaded PanelDTO
        /// </summary>
        public virtual Panel PanelDTO { get; }

        /// <summary>
        /// Returns True if this WM_PANEL is enabled, False if it is not.
        /// </summary>
        public override bool IsEnabled
        {
            // Always true; this block cannot be switched off through this property.
            get { return true; }
        }

		/// <summary>
		/// Saves the currently loaded PanelDTO to the specified file as a PCF file
		/// </summary>
		/// <param Name="fileName">The full path and filename of the file to save the PanelDTO as</param>
		public WM_RESULT Save(string fileName)
		{
			// Nothing is written: saving a panel file is not supported.
			return WM_RESULT.WMR_UNSUPPORTED;
		}

		private void WriteBlock(XmlWriter writer, Block block, bool reportProblems)
		{
		}

		private void WritePort(XmlWriter writer, Port port)
		{
		}

		/// <summary>
		/// Disposes the PanelData.
		/// </summary>
		/// <param Name="disposing">True if managed resources should be disposed</param>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
        {
            
		}

        /// <summary>
        /// Runs once, before the first use of PanelData. If the licence check throws, type
        /// initialisation fails, so every later use of the class fails as well.
        /// </summary>
        static PanelData()
        {
            LicenseManager.Validate(typeof(PanelData));
            // The bare "==" line is reused between sections of the header, and every line ends in
            // "\n" only, not "\r\n".
            string separator = "==\n";
            string newLine = "\n";
            // The <FILEPATH>, <BRIEF>, <TIME> and <DATE> tokens are placeholders, left as literal
            // text in the template for replacement when a file is generated.
            FileHeaderTemplate = "============================================================================\n" + separator
                + "== Copyright (c) Sample Audio Ltd.  All rights reserved.\n"
                + separator
                + "== This software as well as any related documentation is furnished under \n"
                + "== license and may only be used or copied in accordance with the terms of the \n"
                + "== license. The information in this file is furnished for informational use \n"
                + "== only, is subject to change without notice, and should not be construed as \n"
                + "== a commitment by Sample Audio Ltd.  Sample Audio\n"
                + "== Ltd assumes no responsibility or liability for any errors or inaccuracies\n"
                + "== that may appear in this document or any software that may be provided in\n"
                + "== association with this document. \n"
                + separator
                + "== Except as permitted by such license, no part of this document may be \n"
                + "== reproduced, stored in a retrieval system, or transmitted in any form or by \n"
                + "== any means without the express written consent of Sample Audio\n"
                + "== Ltd or affiliated companies.\n"
                + separator
                + "== @file   <FILEPATH>"
                + newLine
                + "== @brief  <BRIEF>\n"
                + separator
                + "== Created by WISCE™ utility at <TIME> on <DATE>\n"
                + separator
                + "== @version $I"
                + "d$"
                + newLine
                + separator
                + "== @warning\n"
                + "==    This software is specifically written for Sample Audio devices.\n"
                + "==    It may not be used with other devices.\n"
                + separator
                + "=============================================================================\n";
        }
    }
}
