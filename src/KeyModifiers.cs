using System;

/// <summary>
/// RegisterHotKey に渡す修飾キー
/// </summary>
[Flags]
public enum KeyModifiers
{
    Alt = 1,
    Control = 2,
    Shift = 4,
    Windows = 8,
}
