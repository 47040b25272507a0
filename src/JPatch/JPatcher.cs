using System.IO;
using System.IO.Compression;
using System.Net;

namespace JPatch
{
    /// <summary>
    /// Downloads files and unpacks zips over a folder. Failures are thrown to the caller.
    /// </summary>
    public class JPatcher
    {
        public static void DownloadFile(string url, string path)
        {
            using (var client = new WebClient())
            {
                client.DownloadFile(url, path);
            }
        }

        /// <summary>
        /// Files already in the folder are replaced by those of the same name in the zip.
        /// </summary>
        public static void Unzip(string zipPath, string folder)
        {
            using (ZipArchive zip = ZipFile.OpenRead(zipPath))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string path = Path.Combine(folder, entry.FullName);

                    if (entry.Name == "")
                    {
                        Directory.CreateDirectory(path);
                        continue;
                    }

                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    entry.ExtractToFile(path, true);
                }
            }
        }
    }
}
