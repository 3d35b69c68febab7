/// <summary>
/// UCS-4 (上位バイトが先) のデコーダ。00 00 00 3C で始まるテキスト用
/// </summary>
internal sealed class Ucs4BigEndianDecoder : Ucs4Decoder
{
    public Ucs4BigEndianDecoder()
        : base(true)
    {
    }
}
