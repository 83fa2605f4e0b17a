// Stands in for I2 Localization's LocalizationManager: no translations ship, so a term comes back as its key.
namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage = "English";

        public static string GetTermTranslation(string Term, bool FixForRTL = true)
        {
            return Term;
        }

        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true)
        {
            return Language == "English";
        }
    }
}
