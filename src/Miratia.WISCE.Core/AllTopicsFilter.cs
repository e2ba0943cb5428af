/*
 * A topic filter that accepts everything: IsAffectedBy returns true for any argument, null
 * included. The type's license is validated once, before first use.
 */
using System.ComponentModel;

namespace Miratia.WISCE.Core
{
	[LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
	class AllTopicsFilter : Miratia.WISCE.Common.ICore.ITopicFilter
	{
        static AllTopicsFilter()
        {
            LicenseManager.Validate(typeof(AllTopicsFilter));
        }

        public virtual bool IsAffectedBy(object e)
        {
            return true;
        }
	}
}
