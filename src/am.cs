/// <summary>
/// UCS-4 (上位バイトが先) のデコーダ。00 00 00 3C で始まるテキスト用
/// </summary>
internal sealed class am : al
{
    public am()
        : base(true)
    {
    }
}
