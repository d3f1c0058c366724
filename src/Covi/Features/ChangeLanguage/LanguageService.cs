/*
 * Lists the languages the app has resources for and stores the user's choice in Xamarin.Essentials
 * Preferences. Applying a language sets the UI culture for the current thread and for threads
 * created afterwards, so resource lookups use it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xamarin.Essentials;

namespace Covi.Features.ChangeLanguage
{
    /// <summary>
    /// The languages the app ships resources for, and the one the user chose.
    /// </summary>
    public class LanguageService
    {
        private const string LanguageKey = "language";
        private const string NeutralLanguage = "en";

        /// <summary>
        /// Scans the disk again on every read.
        /// </summary>
        public IReadOnlyList<CultureInfo> ProvidedLanguages
        {
            get
            {
                // Each shipped translation is a satellite assembly in a folder named by its culture.
                var folder = Path.GetDirectoryName(typeof(LanguageService).Assembly.Location);
                // Only folders that contain the resource assembly count; a folder named "fr" gives
                // "fr".
                var satellites = Directory.GetDirectories(folder)
                    .Where(directory => File.Exists(Path.Combine(directory, "Covi.resources.dll")))
                    .Select(directory => Path.GetFileName(directory));
                // "en" always comes first, and Distinct drops a duplicate "en" folder;
                // CultureInfo.GetCultureInfo throws for a folder name that is not a culture.
                return new[] { NeutralLanguage }.Concat(satellites).Distinct().Select(CultureInfo.GetCultureInfo).ToList();
            }
        }

        /// <summary>
        /// Null until a language has been saved; the value persists across launches.
        /// </summary>
        public string SavedLanguage => Preferences.Get(LanguageKey, null);

        public bool ApplySavedLanguage()
        {
            // An empty saved value counts as no choice, so startup shows the language page.
            if (string.IsNullOrEmpty(SavedLanguage))
            {
                return false;
            }

            Apply(SavedLanguage);
            return true;
        }

        public void SaveAndApply(string language)
        {
            Preferences.Set(LanguageKey, language);
            Apply(language);
        }

        private static void Apply(string language)
        {
            var culture = CultureInfo.GetCultureInfo(language);
            // The default covers threads created later, and the next line covers the thread
            // running now.
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
