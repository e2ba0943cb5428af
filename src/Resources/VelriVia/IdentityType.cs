namespace VelriVia
{
    /// <summary>
    /// Enumeration of identity types within the identity element.
    /// </summary>
    public enum IdentityType : int
    {
        // Message unknown: This may be caused by a parsing error or because the codes weren't developed.	
        [Resources.Note("Unknown")]
        ELVAVEL_IDENTITY_TYPE_UNKNOWN,		// Identity unknown.		

        [Resources.Note("Client")]
        ELVAVEL_IDENTITY_TYPE_CLIENT,		// Client Identity		

        [Resources.Note("Clientserver")]
        ELVAVEL_IDENTITY_TYPE_CLIENTSERVER,		// Client/Server Identity		

        [Resources.Note("Backoffice")]
        ELVAVEL_IDENTITY_TYPE_BACKOFFICE,		// Server Identity

    }
}
