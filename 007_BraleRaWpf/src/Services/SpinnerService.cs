/*
 * Keeps a count of outstanding busy operations and exposes IsLoading, which is true while that
 * count is above zero. Engage adds one and Release removes one, so callers must pair them. Both
 * finish synchronously and log a SpinnerEvent with the caller's member name, the count, and the
 * time since a stopwatch shared by all instances started.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using BraleRa.Wpf.Infrastructure.Base;
using Microsoft.Extensions.Logging;
namespace BraleRa.Wpf.Services
{
    public class SpinnerService : BaseService, ISpinnerService
    {
        private readonly ILogger<SpinnerService> _logger;
        /// <summary>
        /// Points at the most recently constructed instance.
        /// </summary>
        public static SpinnerService Instance { get; set; }
        public SpinnerService(ILogger<SpinnerService> logger)
        {
            Instance = this;
            _logger = logger;
        }
        private static readonly Stopwatch _sw = Stopwatch.StartNew();
        private int _counter = 0;
        private bool _isLoading;

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public Task Engage([CallerMemberName] string caller = "")
        {
            Interlocked.Increment(ref _counter);
            UpdateLoading();
            Log(caller, "Engage");
            return Task.CompletedTask;
        }

        public int Counter => _counter;

        public Task Release([CallerMemberName] string caller = "")
        {
            // Release never takes the count below zero. After two Engage calls the count is 2; two
            // Releases bring it to 1 and then 0, and IsLoading turns false only at 0. A third
            // Release only logs a warning.
            if (_counter > 0)
            {
                Interlocked.Decrement(ref _counter);
            }
            else
            {
                _logger.LogWarning("SpinnerService.Release called when counter is already zero.");
                _counter = 0;
            }
            UpdateLoading();
            Log(caller, "Release");
            return Task.CompletedTask;
        }

        private void UpdateLoading()
        {
            IsLoading = _counter > 0;
        }

        private void Log(string caller, string action)
        {
           var spinnerEvent = new SpinnerEvent(DateTime.Now,_sw.Elapsed, caller, action, _counter);
            _logger.LogInformation("{@SpinnerEvent}", spinnerEvent );
                          
        }
    }
}
