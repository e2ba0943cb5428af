/*
 * The error WMSettings throws for malformed settings XML, carrying a message that names the
 * offending element and its position. The type's license is validated once.
 */
using System;
using System.ComponentModel;


namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class WMSettingException : Exception
    {
        static WMSettingException()
        {
            LicenseManager.Validate(typeof(WMSettingException));
        }

        public WMSettingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
