// Stand-in for the maker's Utils library, written from its callers in src/.
namespace Utils.Common
{
    /// <summary>
    /// A background worker that can be started, stopped and closed.
    /// </summary>
    public interface IMonitor
    {
        /// <summary>
        /// Starts the work.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the work at once.
        /// </summary>
        void Stop();

        /// <summary>
        /// Asks the work to end and waits for it.
        /// </summary>
        void Close();
    }
}
