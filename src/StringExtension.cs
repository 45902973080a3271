public static class StringExtension
{
    /// <summary>
    /// Keeps the text up to and including the first occurrence of value: "demoooo" with "o" gives
    /// "demo". Text without value is returned whole.
    /// </summary>
    public static string RemoveEverythingAfterFirst(this string text, string value)
    {
        int index = text.IndexOf(value, System.StringComparison.Ordinal);

        return index < 0 ? text : text.Substring(0, index + value.Length);
    }
}
