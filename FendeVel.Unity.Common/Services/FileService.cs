/*
 * Makes a string usable as a file name by replacing invalid characters with underscores.
 */
using System.IO;
using System.Linq;

namespace FendeVel.Unity.Common.Services
{
    public class FileService : IFileService
    {
        public string GetValidFileName(string name)
        {
            char[] invalid = Path.GetInvalidFileNameChars().Concat(new[] { ':', '*', '?', '"', '<', '>', '|', '\\', '/' }).ToArray();
            // Null yields an empty string, and "a:b" becomes "a_b".
            return new string((name ?? string.Empty).Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }
    }
}
