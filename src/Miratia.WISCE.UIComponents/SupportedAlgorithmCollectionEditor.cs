/*
 * Lets a property grid edit a SupportedAlgorithm array through a modal dialog: GetEditStyle
 * reports Modal, then EditValue loads the current array into a SupportedAlgorithmCollectionForm,
 * shows it, and returns the form's rebuilt array only when the user confirms.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Miratia.WISCE.Plugins ;

namespace Miratia.WISCE.UIComponents
{
	public class SupportedAlgorithmCollectionEditor : System.Drawing.Design.UITypeEditor
	{
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return System.Drawing.Design.UITypeEditorEditStyle.Modal ;
		}
		/// <summary>
		/// Edits the algorithm list in a SupportedAlgorithmCollectionForm; a cancelled edit keeps the value.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
            using (SupportedAlgorithmCollectionForm form = new SupportedAlgorithmCollectionForm())
            {
                // The as cast passes null to the form when the value is null or not a
                // SupportedAlgorithm array.
                form.AddAlgorithms(value as SupportedAlgorithm[]);
                return form.ShowDialog() == DialogResult.OK ? form.GetSupportedAlgorithms() : value ;
            }
		}
	}
}
