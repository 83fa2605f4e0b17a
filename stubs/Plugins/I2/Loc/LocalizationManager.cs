// Stands in for I2 Localization's LocalizationManager: no translations ship, so a term comes back as its key.
namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage = "English";

        public static string GetTermTranslation(string term, bool fixForRTL = true)
        {
            return term;
        }

        public static bool HasLanguage(string language, bool allowRegion, bool initialize)
        {
            return language == "English";
        }
    }
}
