/*
 * Declares enums for purchase markets and message processing status, all with explicit numeric
 * values.
 */
using Database = dalbelix.data;
namespace dalbelix.integration
{
    public enum PurchaseMarket
    {
        GooglePlay = 1,
        /// <summary>
        /// Values are explicit and not contiguous, so a cast from an int must use these numbers.
        /// </summary>
        Ios = 107,
        Bazaar = 109
    }
    public enum MessageProcessingStatus
    {
        qued = 1,
        sent = 2,
        received = 3,
        processing = 4,
        processed = 5
    };
   
}
