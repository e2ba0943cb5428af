/*
 * Declares a contract for operations that can report progress and be cancelled asynchronously.
 */
namespace Miratia.WISCE.Entities.Contracts
{
    public interface IAsyncOperation
    {
        bool ReportsProgress { get; set; }
        bool SupportsCancellation { get; set; }
        void CancelAsync();
    }
}
