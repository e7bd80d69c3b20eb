using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Setup
{
    /// <summary>
    /// Settings read once from the key=value file Settings.txt beside the program. An unknown key,
    /// or any key when the file cannot be read, gives "".
    /// </summary>
    public static class Settings
    {
        public static bool batchMode = false;
        private static Dictionary<string, string> m_values = null;

        /// <summary>
        /// All keys and values. Keys ending in _LYR name a theme's table file.
        /// </summary>
        internal static Dictionary<string, string> Values
        {
            get
            {
                if (m_values == null)
                {
                    m_values = new Dictionary<string, string>();
                    string strFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.txt");
                    try
                    {
                        foreach (string line in File.ReadAllLines(strFile))
                        {
                            int ix = line.IndexOf('=');
                            if (ix > 0)
                                m_values[line.Substring(0, ix).Trim()] = line.Substring(ix + 1).Trim();
                        }
                    }
                    catch (Exception)
                    {
                        // Unattended runs must not block on a dialog.
                        if (!batchMode)
                            MessageBox.Show("Cannot read settings file " + strFile);
                    }
                }
                return m_values;
            }
        }

        public static string GetValue(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : "";
        }
    }
}
