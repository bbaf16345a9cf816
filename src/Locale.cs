/// <summary>
/// Localized text from the Localization sheet (loaded into NGUI's Localization by
/// LocalizationTable). Arguments fill the text's {0}, {1}... placeholders.
/// </summary>
public static class Locale
{
    public static string Get(string key, params object[] args)
    {
        string text = Localization.Get(key);
        if (args == null || args.Length == 0)
            return text;
        return string.Format(text, args);
    }
}
