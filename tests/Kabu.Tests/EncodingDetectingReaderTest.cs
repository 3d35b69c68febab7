/*
 * Checks how EncodingDetectingReader chooses its decoder. A byte order mark comes first, then a
 * meta charset, and otherwise the fallback encoding passed in is used. It also checks that UTF-16
 * and UCS-4 text in either byte order is read whether or not it carries a mark.
 */
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

public class EncodingDetectingReaderTest
{
    /// <summary>
    /// The reader is disposed after ReadToEnd, so each call both reads and closes its MemoryStream.
    /// </summary>
    private static string Read(byte[] bytes, Encoding fallback)
    {
        using (EncodingDetectingReader reader = new EncodingDetectingReader(new MemoryStream(bytes), fallback))
        {
            return reader.ReadToEnd();
        }
    }

    // バイト順マーク (ジョブ 11)
    [Fact]
    public void ByteOrderMarkChoosesTheDecoder()
    {
        // The fallback is ASCII, which cannot produce 株. The expected string therefore shows that
        // the UTF-8 mark chose the decoder and was not itself returned as text.
        byte[] bytes = new byte[] { 0xEF, 0xBB, 0xBF }.Concat(Encoding.UTF8.GetBytes("<p>株</p>")).ToArray();
        Assert.Equal("<p>株</p>", Read(bytes, Encoding.ASCII));
    }

    [Fact]
    public void MetaCharsetChoosesTheDecoder()
    {
        string page = "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=Shift_JIS\"></head><body>貸株残高</body></html>";
        // The bytes are Shift_JIS while the fallback is UTF-8, so the round trip only succeeds if
        // the meta tag won. GetEncoding then has to report it as shift_jis.
        using (EncodingDetectingReader reader = new EncodingDetectingReader(new MemoryStream(Encoding.GetEncoding("Shift_JIS").GetBytes(page)), Encoding.UTF8))
        {
            Assert.Equal(page, reader.ReadToEnd());
            Assert.Equal("shift_jis", reader.GetEncoding().WebName);
        }
    }

    [Fact]
    public void WithoutMarkOrMetaTheGivenEncodingReads()
    {
        Encoding latin1 = Encoding.GetEncoding("iso-8859-1");
        // With neither a mark nor a meta tag, é comes back only if the latin-1 fallback was used.
        Assert.Equal("<p>café</p>", Read(latin1.GetBytes("<p>café</p>"), latin1));

        // 見本の 16384 バイト目で切れた文字、読み終えた後の Read、Dispose で閉じるストリーム
        string page = new string('a', 16383) + "株価";
        // The 16383 ASCII bytes are followed by 株, which takes three bytes in UTF-8. The 16384th
        // byte is therefore its first byte, and the rest of the character lies beyond the sample.
        MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(page));
        using (EncodingDetectingReader reader = new EncodingDetectingReader(stream, Encoding.UTF8))
        {
            Assert.Equal(page, reader.ReadToEnd());
            // Once everything has been read, Read returns 0 rather than throwing.
            Assert.Equal(0, reader.Read(new char[4], 0, 4));
        }
        // CanRead is false once the reader is disposed, which shows the reader closed the stream
        // it was given.
        Assert.False(stream.CanRead);
    }

    [Fact]
    public void Utf16AndUcs4AreReadWithAndWithoutMark()
    {
        string page = "<html><head><title>株価</title></head><body>テスト</body></html>";
        // Neither a mark nor a meta tag is present and the fallback is UTF-8, so only the bytes
        // themselves can lead the reader to UTF-16 in each byte order.
        Assert.Equal(page, Read(new UnicodeEncoding(false, false).GetBytes(page), Encoding.UTF8));
        Assert.Equal(page, Read(new UnicodeEncoding(true, false).GetBytes(page), Encoding.UTF8));
        Assert.Equal(page, Read(new byte[] { 0xFF, 0xFE }.Concat(new UnicodeEncoding(false, false).GetBytes(page)).ToArray(), Encoding.UTF8));
        Assert.Equal(page, Read(new byte[] { 0xFE, 0xFF }.Concat(new UnicodeEncoding(true, false).GetBytes(page)).ToArray(), Encoding.UTF8));

        byte[] little = new UTF32Encoding(false, false).GetBytes("<a>株</a>");
        byte[] big = new UTF32Encoding(true, false).GetBytes("<a>株</a>");
        // Both texts begin with '<', so they start with the 3C 00 00 00 and 00 00 00 3C patterns
        // named on the UCS-4 decoders.
        Assert.Equal("<a>株</a>", Read(little, Encoding.UTF8));
        Assert.Equal("<a>株</a>", Read(big, Encoding.UTF8));
        // FF FE also begins the UTF-16 little-endian mark, so telling it apart from the UCS-4 mark
        // needs all four bytes.
        Assert.Equal("<a>株</a>", Read(new byte[] { 0xFF, 0xFE, 0, 0 }.Concat(little).ToArray(), Encoding.UTF8));
        Assert.Equal("<a>株</a>", Read(new byte[] { 0, 0, 0xFE, 0xFF }.Concat(big).ToArray(), Encoding.UTF8));
    }
}
