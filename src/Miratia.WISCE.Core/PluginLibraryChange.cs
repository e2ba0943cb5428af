using System.ComponentModel;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;
namespace Miratia.WISCE.Core
{
    /// <summary>
    /// A notification of a change to the plugin library.
    /// </summary>
    [LicenseProvider(typeof(LicenceProvider))]
    public class PluginLibraryChange
    {
        /// <summary>
        /// Updates are announced as a pair: UpdateStarted before the change and UpdateCompleted
        /// after it.
        /// </summary>
        public enum ChangeOp
        {
            UpdateStarted,
            UpdateCompleted
        }
        
        /// <summary>
        /// Operation is an auto-property and does not read or write this field.
        /// </summary>
        private ChangeOp operation;
        
        /// <summary>
        /// Create a plugin library change notification.
        /// </summary>
        /// <param Name="operation">The change operation.</param>
        public PluginLibraryChange(ChangeOp operation)
        {
            
        }
        
        /// <summary>
        /// Gets or sets the change operation.
        /// </summary>
        public ChangeOp Operation {get;set;}
        
        /// <summary>
        /// Gets the topic name for plugin library change notifications.
        /// </summary>
        public static string PluginLibraryChangeTopic { get; } = typeof(PluginLibraryChange).FullName;

        static PluginLibraryChange()
        {
            // Licence check on first use. A failure here stops change notifications from being
            // created.
            LicenseManager.Validate(typeof(PluginLibraryChange));
        }
    }
}
