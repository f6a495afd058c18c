/*
 * Grants one user or group full-control access on a directory by adding an allow rule to its
 * access control list and writing that list back, and logs success or any error to the console.
 */
using System;
using System.IO;
using System.Security.AccessControl;

namespace BraleRa.Wpf.Utilities
{
    public static class FileDirectoryHelper
    {
        /// <summary>
        /// Reads and writes the ACL through DirectoryInfo, so the path is handled as a directory.
        /// </summary>
        public static void GrantFullControlFile(string path, string user)
        {
            try
            {
                var fileInfo = new DirectoryInfo(path);
                var fileSecurity = fileInfo.GetAccessControl();
                // ContainerInherit together with ObjectInherit and no propagation limits makes the
                // rule apply to the folder itself and be inherited by all subfolders and files
                // below it.
                fileSecurity.AddAccessRule(new FileSystemAccessRule(
                    user,
                    FileSystemRights.FullControl,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None,
                    AccessControlType.Allow));
                // The rule takes effect only once the modified security object is written back
                // here.
                fileInfo.SetAccessControl(fileSecurity);

                Console.WriteLine($"Full control granted to {user} for {path}");
            }
            catch (Exception ex)
            {
                // Every exception is caught and printed, so the caller cannot tell success from
                // failure.
                Console.WriteLine("An error occurred: " + ex.Message);
            }
        }

        /// <summary>
        /// Adds the same rule as GrantFullControlFile, but checks first that the folder exists and
        /// reports a missing folder instead of throwing.
        /// </summary>
        public static void GrantFullControlToFolder(string folderPath, string user)
        {
            try
            {
                // Check if the folder exists
                if (Directory.Exists(folderPath))
                {
                    // Get the directory info for the folder
                    var directoryInfo = new DirectoryInfo(folderPath);

                    // Get the directory security settings
                    DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();

                    // Add the access rule for the specified user
                    directorySecurity.AddAccessRule(new FileSystemAccessRule(
                        user,
                        FileSystemRights.FullControl,
                        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                        PropagationFlags.None,
                        AccessControlType.Allow));

                    // Set the updated access control
                    directoryInfo.SetAccessControl(directorySecurity);

                    Console.WriteLine($"Full control granted to {user} for folder {folderPath}");
                }
                else
                {
                    Console.WriteLine($"Folder {folderPath} does not exist.");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred: " + ex.Message);
            }
        }
    }
}
