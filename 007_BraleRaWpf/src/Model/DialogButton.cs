/*
 * Describes one dialog button, with an optional hot key and style and validation flags.
 */
using System.Windows.Input;

namespace BraleRa.Wpf.Model;

public record DialogButton(string Id, string Text, Key? HotKey = null, bool IsAltColor = false, bool IsTriggerValidation = false);
