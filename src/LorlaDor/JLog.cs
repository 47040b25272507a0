using System;
using System.IO;

namespace LorlaDor
{
    public static class JLog
    {
        /// <summary>
        /// Appends a time-stamped line to log.txt beside the options file; never throws.
        /// </summary>
        public static void LogToFile(string text)
        {
            try
            {
                Directory.CreateDirectory(OptionsModel.folder);
                File.AppendAllText(Path.Combine(OptionsModel.folder, "log.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }
    }
}
