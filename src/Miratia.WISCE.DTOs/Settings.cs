using System.Configuration;

namespace Miratia.WISCE.DTOs
{
    /// <summary>
    /// Settings of the DTO assembly: whether saving sorts bit fields and compound values.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings sm_default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return sm_default; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SortRegisters
        {
            get { return (bool)this["SortRegisters"]; }
            set { this["SortRegisters"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SortTypes
        {
            get { return (bool)this["SortTypes"]; }
            set { this["SortTypes"] = value; }
        }
    }
}
