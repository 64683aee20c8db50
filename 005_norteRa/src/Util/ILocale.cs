/*
 * Locale contract: read the current locale name and apply a locale.
 */
namespace norteRa.Util
{
    public interface ILocale
    {
        string GetCurrent();

        void SetLocale();
    }
}
