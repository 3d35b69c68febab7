// スタブ: プログラムの隠し文字列表 (ResourceText) はこのソースにありません。
// sx は文字列を復号せず、そのキーを不変カルチャの文字列として返します。
using System.Globalization;

public static class ResourceText
{
    public static string sx(int key)
    {
        return key.ToString(CultureInfo.InvariantCulture);
    }
}
