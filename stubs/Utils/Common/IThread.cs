// Stand-in for the maker's Utils library, written from its callers in src/.
namespace Utils.Common
{
    /// <summary>
    /// Thread operations that callers can replace.
    /// </summary>
    public interface IThread
    {
        /// <summary>
        /// Blocks the current thread for the given number of milliseconds.
        /// </summary>
        void Sleep(int millisecondsTimeout);
    }
}
