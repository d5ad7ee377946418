/*
 * Stores named string values under one current-user registry key: a read only opens the key and
 * gives "" for a missing key, a missing value or one that is not a string, while a write creates
 * the key when needed and stores null as "".
 */
using Microsoft.Win32;

namespace SurferBuddy
{
    /// <summary>
    /// String settings kept in the registry under HKEY_CURRENT_USER\Software\&lt;name&gt;.
    /// A value that was never set reads as "".
    /// </summary>
    public class RegSettings
    {
        public static readonly RegSettings SurferBuddy = new RegSettings(@"Software\SurferBuddy");

        private readonly string keyPath;

        public RegSettings(string keyPath)
        {
            this.keyPath = keyPath;
        }

        public string this[string name]
        {
            get
            {
                // OpenSubKey gives null when the key is missing, so a read never creates it.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
                {
                    return key?.GetValue(name) as string ?? "";
                }
            }
            set
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
                {
                    key.SetValue(name, value ?? "");
                }
            }
        }
    }
}
