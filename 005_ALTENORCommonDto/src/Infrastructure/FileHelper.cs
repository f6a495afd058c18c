/*
 * File utilities of the job folder sync: the MD5 of a file (as SyviTo computes it, Base64), the
 * comparison of two text files' contents, and the read-only attribute.
 */
using System;
using System.IO;
using System.Text;

namespace ALTENOR.Common.Infrastructure
{
    public static class FileHelper
    {
        public static string CalculateMd5OfFile(string filePath) => SyviTo.Util.CalculateMd5OfFile(filePath);

        /// <summary>
        /// True when both contents read as the same text; line endings (CRLF, LF, CR) do not count
        /// as a difference. A missing content is never equal.
        /// </summary>
        public static bool CompareTextFiles(byte[]? first, byte[]? second)
        {
            if (first is null || second is null)
            {
                return false;
            }

            return NormalizeLineEndings(first).Equals(NormalizeLineEndings(second), StringComparison.Ordinal);
        }

        public static bool GetFileReadOnlyAttributeValue(string filePath)
        {
            return (File.GetAttributes(filePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
        }

        public static void SetFileReadOnlyAttribute(string filePath, bool isReadOnly)
        {
            var attributes = File.GetAttributes(filePath);
            attributes = isReadOnly
                ? attributes | FileAttributes.ReadOnly
                : attributes & ~FileAttributes.ReadOnly;
            File.SetAttributes(filePath, attributes);
        }

        private static string NormalizeLineEndings(byte[] content)
        {
            using var reader = new StreamReader(new MemoryStream(content), Encoding.UTF8, detectEncodingFromByteOrderMarks: true);
            return reader.ReadToEnd().Replace("\r\n", "\n").Replace('\r', '\n');
        }
    }
}
