using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// A class for bridging UI and design-time collection changes
    /// </summary>
    public class ConfigurationFieldsCollectionEditor : UITypeEditor
    {
        /// <summary>
        /// Gets the edit style
        /// </summary>
        /// <param name="context">Context</param>
        /// <returns>Modal</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show an ellipsis button that opens a dialog, instead
            // of a drop-down or inline editing.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Does the edit
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="provider">Provider</param>
        /// <param name="value">Value</param>
        /// <returns>New value</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The property grid assigns the returned object back to the property, so a cancelled
            // edit returns the value it was given.
            using (ConfigurationFieldsCollectionForm form = new ConfigurationFieldsCollectionForm())
            {
                form.AddConfigurations(value as Miratia.WISCE.Plugins.ConfigurationFields[] ?? new Miratia.WISCE.Plugins.ConfigurationFields[0]);
                return form.ShowDialog() == System.Windows.Forms.DialogResult.OK ? form.GetConfigurationFields() : value;
            }
        }
    }
}
