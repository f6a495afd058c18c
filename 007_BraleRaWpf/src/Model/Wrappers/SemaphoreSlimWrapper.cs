/*
 * Wraps one caller-supplied SemaphoreSlim behind the ISemaphoreSlim interface, so locking goes
 * through a replaceable abstraction. Every call forwards straight to the wrapped instance.
 */
namespace BraleRa.Wpf.Model.Wrappers
{
    public class SemaphoreSlimWrapper : Interfaces.ISemaphoreSlim
    {
        private readonly SemaphoreSlim _semaphoreSlim;

        public SemaphoreSlimWrapper(SemaphoreSlim semaphoreSlim)
        {
            _semaphoreSlim = semaphoreSlim;
        }  
        public Task WaitAsync(CancellationToken cancellationToken = default)
        {
            return _semaphoreSlim.WaitAsync(cancellationToken);
        }

        public void Release()
        {
            // Pair this with each successful wait; every call raises the count by one.
            _semaphoreSlim.Release();
        }  
        public Task<bool> WaitAsync(int millisecondsTimeout, CancellationToken cancellationToken)
        {
            return _semaphoreSlim.WaitAsync(millisecondsTimeout, cancellationToken);
        }
        /// <summary>
        /// Completes with true when a slot was entered before the timeout, and with false when the
        /// timeout elapsed first.
        /// </summary>
        public Task<bool> WaitAsync(TimeSpan timeout, CancellationToken cancellationToken)
        {
            return _semaphoreSlim.WaitAsync(timeout, cancellationToken);
        }
    }
}
