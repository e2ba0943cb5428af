// Names and messages of the licence manager, and its expiry-display types.
namespace Miratia.WISCE.Licence
{
    public static class Constants
    {
        /// <summary>
        /// The capability the product licence must hold.
        /// </summary>
        public const string CapabilityActivationFreeDSP = "ActivationFreeDSP";

        /// <summary>
        /// The entitlement that stands for any capability.
        /// </summary>
        public const string AnyCapability = "AnyCapability";

        public const string HOST_ID_RETRIEVAL_FAILURE = "The host ID could not be retrieved.";
        public const string OPERATION_VALIDATION_FAILED_OTHER_FAILURE = "The licence operation failed.";
    }

    public enum ProductExpiryInformationStatus
    {
        NOT_UPDATED
    }

    public delegate void DisplayProductExpiryInformation();
}
