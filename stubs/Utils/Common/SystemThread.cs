// Stand-in for the maker's Utils library, written from its callers in src/.
namespace Utils.Common
{
    using System.Threading;

    /// <summary>
    /// Thread operations of <see cref="Thread"/>.
    /// </summary>
    public class SystemThread : IThread
    {
        /// <inheritdoc />
        public void Sleep(int millisecondsTimeout)
        {
            Thread.Sleep(millisecondsTimeout);
        }
    }
}
