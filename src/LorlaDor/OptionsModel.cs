using System;
using System.IO;
using JIniFileHandling;

namespace LorlaDor
{
    /// <summary>
    /// The user's options, kept in an INI file in the application-data folder; Set saves the file.
    /// </summary>
    public class OptionsModel : BaseModel
    {
        public static string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LorlaDor");

        IniFile ini = new IniFile(Path.Combine(folder, "options.ini"));

        /// <summary>
        /// No options file existed at start.
        /// </summary>
        public bool firstTime;

        public string userLogin { get; set; } = "";
        public string userPassword { get; set; } = "";
        public string installPath { get; set; } = "";
        public string installPathWoWClassic { get; set; } = "";
        public string installPathWoWClassicEra { get; set; } = "";
        public string installPathWoWClassicAnn { get; set; } = "";
        public string launcherPath { get; set; } = "";
        public bool autoGuidesUpdate { get; set; } = true;
        public bool minimizeOnClose { get; set; } = true;
        public bool darkTheme { get; set; } = true;

        public OptionsModel()
        {
            firstTime = !File.Exists(ini.path);

            foreach (var property in GetType().GetProperties())
            {
                string value = ini.Read("Options", property.Name);
                if (value != null)
                    property.SetValue(this, Convert.ChangeType(value, property.PropertyType));
            }
        }

        public override void Set(string name, object value)
        {
            base.Set(name, value);
            ini.Write("Options", name, Convert.ToString(value));
        }
    }
}
