namespace VelriVia
{
    /// <summary>
    /// Message status type.  Used in FlexNetOperationsResponse >status> element.
    /// </summary>
    public enum MessageStatusType : int
    {        
        // Error type of unknown.
        [Resources.Note("Unknown")]
        ELVAVEL_MS_TYPE_UNKNOWN,

        // Error type of internal (generally Product Activation-specific).  Known as Public in getstatuscode table definition.
        [Resources.Note("Public")]
        ELVAVEL_MS_TYPE_PUBLIC,
        
        // Error type of external (generally Back-office server communication and miscellaneous).  Known as External in getstatuscode table definition.
        [Resources.Note("External")]
        ELVAVEL_MS_TYPE_EXTERNAL,
        
        // Legacy name of 'ELVAVEL_MS_TYPE_PUBLIC'.
        [Resources.Note("Legacy name")]
        ELVAVEL_MS_TYPE_INTERNAL = ELVAVEL_MS_TYPE_PUBLIC,	// Should never be returned as a status type from a Capability Response message.
    
    }
}
