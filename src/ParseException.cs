/*
 * Exception with only a message, which the FilterNode connector checks throw.
 */
using System;

/// <summary>
/// パターンの構文エラー
/// </summary>
public sealed class ParseException : Exception
{
    public ParseException(string message)
        : base(message)
    {
    }
}
