/*
 * Opens ConfigurationFieldsCollectionForm as a modal dialog to edit a ConfigurationFields array
 * from a property grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using	Miratia.WISCE.Plugins ;

namespace Miratia.WISCE.UIComponents
{
	public class DeviceIDCollectionEditor : System.Drawing.Design.UITypeEditor
	{
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return System.Drawing.Design.UITypeEditorEditStyle.Modal ;
		}
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			using(ConfigurationFieldsCollectionForm   pForm = new ConfigurationFieldsCollectionForm())
			{
				pForm.AddConfigurations((ConfigurationFields[]) value) ;
				// OK returns a newly built array, and any other result returns the incoming value
				// unchanged. The using block disposes the form either way.
				if(pForm.ShowDialog() == DialogResult.OK)
				{
					return pForm.GetConfigurationFields() ;
				}
				else
				{
					return value ;
				}
			}
		}
	}
}
