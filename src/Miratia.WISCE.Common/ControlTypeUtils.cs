/*
 * Works out which fixed visibility and access a field of a given control type must have, and
 * compares two visibility levels. RequiresSpecificAccess combines three private lookups, one for
 * each flag. Each lookup returns null when the control type puts no demand on that flag, so a
 * caller can tell "must be false" apart from "no requirement". Visibility ranks come from
 * FieldUtils.VisibilityLevel, the same table FieldUtils publishes.
 */
namespace Miratia.WISCE.Common
{
    public class ControlTypeUtils
    {
        #region Default access settings
        /// <summary>
        /// Returns true only for IndirectBytes. Every other control type gives false.
        /// </summary>
        public static bool RequiresCombinedStructure( ControlTypeEnum controlType )
        {
            return ( controlType == ControlTypeEnum.IndirectBytes ) ? true : false;
        }
        #endregion

        #region Specific visibility settings
        /// <summary>
        /// Returns false for any type not listed below, with all three visibility outputs set to
        /// Unknown. For IndirectBytes, System is flagged as a minimum and User is given as the
        /// override. For the four event and buffer types, System is not a minimum and the override
        /// equals the visibility.
        /// </summary>
        public static bool RequiresSpecificVisibility( ControlTypeEnum controlType, out VisibilityType visibility, out bool isMinimum, out VisibilityType overrideVisibility )
        {
            switch ( controlType )
            {
                case ControlTypeEnum.IndirectBytes:
                    visibility = VisibilityType.System;
                    isMinimum = true;
                    overrideVisibility = VisibilityType.User; // This is to allow indirect fields supporting user access byte controls to use the base controls (which are used only internally).
                    return true;

                // These four types share one result: visibility System, not a minimum, and an
                // override equal to the visibility.
                case ControlTypeEnum.EventControl:
                case ControlTypeEnum.HeadphoneImpedance:
                case ControlTypeEnum.FwEventNotifier:
                case ControlTypeEnum.HostBuffer:
                    visibility = VisibilityType.System;
                    isMinimum = false;
                    overrideVisibility = visibility;
                    return true;
            }

            visibility = VisibilityType.Unknown;
            isMinimum = false;
            overrideVisibility = VisibilityType.Unknown;
            return false;
        }

        public static bool MeetsMinimumVisibility(VisibilityType visibility, VisibilityType minimumVisibility)
        {
            // Returns false if either value is missing from the level table, so Unknown never
            // passes and nothing passes against it. For example, User (4) against System (3) gives
            // true, and Tuning (2) against System (3) gives false.
            return (FieldUtils.VisibilityLevel.ContainsKey(visibility) && FieldUtils.VisibilityLevel.ContainsKey(minimumVisibility) && (FieldUtils.VisibilityLevel[visibility] >= FieldUtils.VisibilityLevel[minimumVisibility]));
        }
        #endregion

        #region Specific access settings
        public static bool RequiresSpecificAccess( ControlTypeEnum controlType, out bool? readAccess, out bool? writeAccess, out bool? volatileAccess )
        {
            readAccess = RequiredReadAccess( controlType );
            writeAccess = RequiredWriteAccess( controlType );
            volatileAccess = RequiredVolatileAccess( controlType );

            // Returns true when any flag is constrained. For example, HeadphoneImpedance gives
            // read false, write true and volatile null, so the result is true.
            return (readAccess != null) || (writeAccess != null) || (volatileAccess != null);
        }

        private static bool? RequiredReadAccess( ControlTypeEnum controlType )
        {
            switch( controlType )
            {
                case ControlTypeEnum.Acknowledged:
                case ControlTypeEnum.EventControl:
                case ControlTypeEnum.FwEventNotifier:
                case ControlTypeEnum.HostBuffer:
                    return true;
                // HeadphoneImpedance is the only type that must not be readable.
                case ControlTypeEnum.HeadphoneImpedance:
                    return false;
                default:
                    return null;
            }
        }

        private static bool? RequiredWriteAccess( ControlTypeEnum controlType )
        {
            switch( controlType )
            {
                case ControlTypeEnum.Acknowledged:
                case ControlTypeEnum.EventControl:
                case ControlTypeEnum.HeadphoneImpedance:
                case ControlTypeEnum.FwEventNotifier:
                    return true;
                // HostBuffer is the only type that must not be writable.
                case ControlTypeEnum.HostBuffer:
                    return false;
                default:
                    return null;
            }
        }

        private static bool? RequiredVolatileAccess( ControlTypeEnum controlType )
        {
            switch( controlType )
            {
                case ControlTypeEnum.Acknowledged:
                case ControlTypeEnum.EventControl:
                case ControlTypeEnum.FwEventNotifier:
                case ControlTypeEnum.HostBuffer:
                    return true;
                // Volatile access is only ever required true or left null. It is never forced
                // false.
                default:
                    return null;
            }
        }
        #endregion
    }
}
