/*
 * Fixes the generic property page to PortEntity and adds no members beyond a parameterless
 * constructor.
 */
using Miratia.WISCE.MVVM.Bindings;
using Miratia.WISCE.MVVM;
using Miratia.WISCE.Entities;
using Miratia.WISCE.DTOs;

namespace Miratia.WISCE.UI.Views.Diagram
{
    public class PortPropertyPageBase : PropertyPage<PortEntity>
    {
        public PortPropertyPageBase()
            : base()
        {
        }
    }
}
