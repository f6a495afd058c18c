using System;
using System.Windows.Forms;

namespace BraleRa
{
    /// <summary>
    /// Folder picker with the options Form1 sets, shown through the framework's FolderBrowserDialog.
    /// The edit-box options are kept for callers; FolderBrowserDialog has no edit box to apply them to.
    /// </summary>
    public class FolderBrowserDialogEx
    {
        public string Description { get; set; } = string.Empty;
        public bool ShowNewFolderButton { get; set; } = true;
        public bool ShowEditBox { get; set; }
        public bool ShowFullPathInEditBox { get; set; }
        public string SelectedPath { get; set; } = string.Empty;
        public Environment.SpecialFolder RootFolder { get; set; } = Environment.SpecialFolder.Desktop;

        public DialogResult ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog
            {
                Description = Description,
                ShowNewFolderButton = ShowNewFolderButton,
                RootFolder = RootFolder,
                SelectedPath = SelectedPath,
            })
            {
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    SelectedPath = dialog.SelectedPath;
                }
                return result;
            }
        }
    }
}
