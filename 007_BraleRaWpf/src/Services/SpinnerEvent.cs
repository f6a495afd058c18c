using System;
using System.Diagnostics.CodeAnalysis;

namespace BraleRa.Wpf.Services;

/// <summary>
/// The time-stamped event.
/// </summary>
/// <param name="Timestamp">
/// The timestamp.
/// </param>
/// <param name="Elapsed">
/// The elapsed.
/// </param>
/// <param name="Caller">
/// The caller.
/// </param>
/// <param name="Action">
/// The action.
/// </param>
/// <param name="Counter">
/// The counter.
/// </param>
internal sealed record SpinnerEvent( DateTime Timestamp, TimeSpan Elapsed, string Caller, string Action, int Counter );
