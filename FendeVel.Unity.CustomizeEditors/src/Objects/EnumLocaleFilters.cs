/*
 * Locale filter choices: this locale only, this locale upward, or all locales.
 */
namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public enum EnumLocaleFilters
    {
        LocaleOnly,
        LocaleUp,
        AllLocales
    }
}
