/*
 * Maps a device system status to an image index when an int is requested. Restricted,
 * BadInitialisation, ExitRestricted and ExitError map to 1 through 4, every other classification
 * maps to 0, and any other target type gives null.
 */
using System;
using Miratia.WISCE.MVVM.Bindings;
namespace Miratia.WISCE.UI.Views
{
    public class DeviceSystemStatusToImageIndexConverter : IConverter
    {
        public object Convert(object value, Type destType)
        {
            if (destType == typeof(int))
            {
                // The cast requires value to be a DeviceSystemStatus: another type throws
                // InvalidCastException, and null throws NullReferenceException.
                switch(((Entities.DeviceSystemStatus)value).Status)
                {
                    case Entities.StatusClassification.Restricted: return 1;
                    case Entities.StatusClassification.BadInitialisation: return 2;
                    case Entities.StatusClassification.ExitRestricted: return 3;
                    case Entities.StatusClassification.ExitError: return 4;

                    // Every classification not listed above shares index 0.
                    default: return 0;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type destType)
        {
            return null;
        }
    }
}
