/*
 * Decodes UTF-32 text by handing every call to one UTF32Encoding decoder, built once for the
 * chosen byte order; the big-endian subclass only passes true. Because that inner decoder is kept
 * between calls, the bytes of a character split across two calls are joined on the next call.
 */
using System.Text;

/// <summary>
/// UCS-4 (下位バイトが先) のデコーダ。3C 00 00 00 で始まるテキスト用
/// </summary>
internal class Ucs4Decoder : Decoder
{
    private Decoder decoder;

    public Ucs4Decoder()
        : this(false)
    {
    }

    protected Ucs4Decoder(bool bigEndian)
    {
        this.decoder = new UTF32Encoding(bigEndian, false).GetDecoder();
    }

    public override int GetCharCount(byte[] bytes, int index, int count)
    {
        return this.decoder.GetCharCount(bytes, index, count);
    }

    public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
    {
        return this.decoder.GetChars(bytes, byteIndex, byteCount, chars, charIndex);
    }
}
