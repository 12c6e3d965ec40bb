// Stand-in for I2 Localization: the current language and the terms the scripts read. The terms are the
// game's own data in I2Languages.csv (src/Assets/Resources), copied beside the program; this file holds none.
using System;
using System.IO;
using System.Linq;

namespace I2.Loc {
    public static class LocalizationManager {
        public static string CurrentLanguage { get; set; } = "English";

        private static readonly string[][] Rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "I2Languages.csv"))
            .Select(line => line.Split(',')).ToArray();

        /// <summary>The term's row, in the column headed by the current language.</summary>
        internal static string GetTranslation(string term) {
            var column = Array.IndexOf(Rows[0], CurrentLanguage);
            return Rows.First(row => row[0] == term)[column];
        }
    }

    public static class ScriptLocalization {
        public static string PopupNativeGPNotSignedInTitle { get { return LocalizationManager.GetTranslation("PopupNativeGPNotSignedInTitle"); } }
        public static string PopupNativeGCNotSignedInTitle { get { return LocalizationManager.GetTranslation("PopupNativeGCNotSignedInTitle"); } }
    }
}
