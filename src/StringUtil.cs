/*
 * Ordinal, case-insensitive equality, under which two nulls compare equal.
 */
using System;

internal static class StringUtil
{
    // 大文字小文字を区別しない比較
    public static bool EqualsIgnoreCase(string a, string b)
    {
        return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }
}
