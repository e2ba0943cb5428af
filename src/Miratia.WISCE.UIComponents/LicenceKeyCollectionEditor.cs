/*
 * Declares a modal edit style, but EditValue hands back the incoming value as it is, so editing
 * through it leaves the property unchanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Miratia.WISCE.Plugins ;

namespace Miratia.WISCE.UIComponents
{
	public class LicenceKeyCollectionEditor : System.Drawing.Design.UITypeEditor
	{
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return System.Drawing.Design.UITypeEditorEditStyle.Modal ;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
            return value ;
		}
	}
}
