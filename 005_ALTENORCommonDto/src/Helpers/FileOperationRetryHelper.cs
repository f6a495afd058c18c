/*
 * Runs a file operation again when it fails with an IOException (typically a file held open by
 * another process), waiting a little longer before each new attempt. The last failure is thrown.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace ALTENOR.Common.Helpers
{
    public class FileOperationRetryHelper
    {
        private const int MaxAttempts = 5;
        private static readonly TimeSpan FirstDelay = TimeSpan.FromMilliseconds(100);

        public void Execute(Action operation)
        {
            Execute<object?>(() =>
            {
                operation();
                return null;
            });
        }

        /// <summary>
        /// Makes at most five attempts. After failed attempts 1 to 4 it waits 100, 200, 300 and 400
        /// ms, 1 s in all; the fifth IOException fails the filter and reaches the caller. Any other
        /// exception is thrown at once, with no retry.
        /// </summary>
        public T Execute<T>(Func<T> operation)
        {
            // The loop has no exit test; it ends only by returning a result or by an exception
            // that the filter lets through.
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return operation();
                }
                catch (IOException) when (attempt < MaxAttempts)
                {
                    Thread.Sleep(FirstDelay * attempt);
                }
            }
        }

        public async Task ExecuteAsync(Func<Task> operation)
        {
            await ExecuteAsync<object?>(async () =>
            {
                await operation().ConfigureAwait(false);
                return null;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Uses the same schedule as Execute but waits with Task.Delay, so no thread is blocked. An
        /// IOException thrown by operation() before it returns a task is inside the try, so it is
        /// retried too.
        /// </summary>
        public async Task<T> ExecuteAsync<T>(Func<Task<T>> operation)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return await operation().ConfigureAwait(false);
                }
                catch (IOException) when (attempt < MaxAttempts)
                {
                    await Task.Delay(FirstDelay * attempt).ConfigureAwait(false);
                }
            }
        }
    }
}
