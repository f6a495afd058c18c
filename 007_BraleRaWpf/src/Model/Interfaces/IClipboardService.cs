namespace BraleRa.Wpf.Model.Interfaces
{
    /// <summary>
    /// Wraps the clipboard so it can be replaced in tests.
    /// </summary>
    public interface IClipboardService
    {
        /// <summary>
        /// Sets the specified text in the clipboard.
        /// </summary>
        /// <param name="text">The text to be set in the clipboard.</param>
        void SetText(string text);

        /// <summary>
        /// Determines whether the clipboard contains text.
        /// </summary>
        /// <returns><c>true</c> if the clipboard contains text; otherwise, <c>false</c>.</returns>
        bool ContainsText();
    }
}
