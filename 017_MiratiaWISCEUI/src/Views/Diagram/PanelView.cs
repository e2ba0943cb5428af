/*
 * Shows a panel as a block-style diagram element derived from BaseBlockView, with private layout
 * and entity-change hooks.
 */
using System;
using System.Windows.Forms;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Entities;

namespace Miratia.WISCE.UI.Views.Diagram
{
	public class PanelView : BaseBlockView
    {
        private void UpdateLayout()
        {
        }

        private void OnEntityChanged(object sender, EventArgs e)
        {
        }
    }
}
