/*
 * A TextReader that picks a decoder for a byte stream and then decodes it on demand. It first
 * checks the first four bytes for a byte-order mark or for '<' in a UTF-16 or UTF-32 byte pattern.
 * Failing that, it decodes up to 16 KB with the given encoding (UTF-8 by default) and looks for a
 * charset in meta tags. It then rewinds to byte 0, skips any byte-order mark, and serves
 * characters from charBuffer, refilling from the stream as they run out. The sniffing helpers work
 * only on characters already decoded, while Read and Peek pull more bytes; a stream that cannot
 * seek is copied to memory first, because of the rewind.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

internal sealed class EncodingDetectingReader : TextReader
{
    /// <summary>
    /// Always seekable, because the constructor copies a non-seekable stream into memory.
    /// </summary>
    private Stream baseStream = null;
    private byte[] byteBuffer;
    /// <summary>
    /// Index of the first byte in byteBuffer not yet decoded; byteLen is how many bytes in it are
    /// valid.
    /// </summary>
    private int bytePos;
    private int byteLen;
    /// <summary>
    /// Set only when a meta tag names an encoding that Encoding.GetEncoding accepts, so it stays
    /// null after detection from a byte-order mark.
    /// </summary>
    private Encoding detectedEncoding = null;
    private Decoder currentDecoder = null;
    private char[] charBuffer;
    /// <summary>
    /// posChars is the next character to hand out and nextPosChars is one past the last decoded
    /// one; both index charBuffer.
    /// </summary>
    int posChars = 0;
    int nextPosChars = 0;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="encoding"></param>
    public EncodingDetectingReader(Stream stream, Encoding encoding)
    {
        // Default to UTF8
        if (encoding == null)
            encoding = Encoding.UTF8;

        // The rewind after sniffing needs Seek, so a stream that cannot seek is read fully into a
        // MemoryStream.
        if (!stream.CanSeek)
            stream = CopyToMemory(stream);

        this.baseStream = stream;

        byteBuffer = new byte[16384];

        // Fewer than four bytes may come back, in which case DetectDecoder returns null.
        byteLen = stream.Read(byteBuffer, 0, 4);     // Read First 4 Bytes

        charBuffer = new char[16384];

        // DetectDecoder advances bytePos only past a byte-order mark, not past a bare '<' pattern.
        currentDecoder = DetectDecoder(byteBuffer, ref bytePos, byteLen);        // Attach Decoder (BoM is at most 4 bytes)

        // The byte-order mark length: 0, 2, 3 or 4 bytes, e.g. 3 for UTF-8.
        int posBytes = bytePos;

        // Decoder is null
        if (currentDecoder == null)
        {
            // We need to auto-detect the Encoding
            // Read more of the stream and look for hints   

            // Default to provided Encoding
            currentDecoder = encoding.GetDecoder();

            // Read More
            // We have 4 bytes read already so read more
            byteLen = byteLen + stream.Read(byteBuffer, 4, 16384 - 4);

            // The whole first block is decoded with the fallback decoder so that the meta scan can
            // read the tag text.
            this.FillCharBuffer();

            Decoder decoder = ReadMetaCharset();

            if (decoder != null)
                currentDecoder = decoder;
        }

        // The characters decoded while sniffing are discarded. Reading restarts at byte 0 with the
        // chosen decoder, cleared of any partial character left from sniffing.
        this.baseStream.Seek(0, SeekOrigin.Begin);
        // Reset drops any partial character the decoder kept from sniffing.
        currentDecoder.Reset();
        nextPosChars = posChars = 0;

        if (posBytes > 0)
        {
            // Consumes the byte-order mark again so that reading after the rewind starts at the
            // first content byte.
            stream.Read(byteBuffer, 0, posBytes);
        }

        // With byteLen zero and both character positions zero, the first Read call refills from
        // the stream.
        bytePos = byteLen = 0;
    }

    public Encoding GetEncoding()
    {
        return detectedEncoding;
    }

    /// <summary>
    /// Reads the source to its end in 100000-byte chunks, closes it, and returns the copy rewound
    /// to position 0.
    /// </summary>
    private static Stream CopyToMemory(Stream stream)
    {
        int bufferSizeBytes = 100000;
        byte[] buffer = new byte[bufferSizeBytes];

        int numBytesRead;
        MemoryStream ms = new MemoryStream();
        while ((numBytesRead = stream.Read(buffer, 0, bufferSizeBytes)) > 0)
            ms.Write(buffer, 0, numBytesRead);

        ms.Seek(0, SeekOrigin.Begin);

        stream.Close();

        return ms;
    }

    /// <summary>
    /// Moves unread characters to the front, then decodes byteBuffer from bytePos to byteLen and
    /// writes the characters from posChars on. It grows charBuffer by the decoded count when the
    /// space after nextPosChars is smaller, and marks all bytes decoded. Both callers in this class
    /// call it when the characters are used up or none have been decoded yet.
    /// </summary>
    internal void FillCharBuffer()
    {
        if (posChars > 0)
        {
            if (posChars < nextPosChars)
                Array.Copy(charBuffer, posChars, charBuffer, 0, nextPosChars - posChars);
            nextPosChars -= posChars;
            posChars = 0;
        }

        int charCount = currentDecoder.GetCharCount(byteBuffer, bytePos, byteLen - bytePos);

        int bufferRemaining = charBuffer.Length - nextPosChars;

        // buffer is not big enough
        // make room
        if (bufferRemaining < charCount)
        {
            char[] largerBuffer = new char[charBuffer.Length + charCount];

            Array.Copy(charBuffer, posChars, largerBuffer, 0, nextPosChars - posChars);

            charBuffer = largerBuffer;
        }

        nextPosChars = posChars + currentDecoder.GetChars(byteBuffer, bytePos, byteLen - bytePos, charBuffer, posChars);

        bytePos = byteLen;
    }

    internal static Decoder DetectDecoder(byte[] buffer, ref int i, int length)
    {

        if (4 <= length - i)
        {
            // The first four bytes packed big-endian. FF FE 00 00 is checked before the two-byte
            // FF FE, so a UTF-32 little-endian mark is not taken for UTF-16.
            uint cookie = (uint)((buffer[i] << 24) | (buffer[i + 1] << 16) | (buffer[i + 2] << 8) | buffer[i + 3]);

            // 4 byte markers
            switch (cookie)
            {
                case 0xFFFE0000:
                    i = i + 4;
                    return new Ucs4Decoder();
                // '<' as a UTF-32 little-endian character with no mark, so no bytes are skipped.
                case 0x3C000000:
                    return new Ucs4Decoder();
                case 0x0000FEFF:
                    i = i + 4;
                    return new Ucs4BigEndianDecoder();
                case 0x0000003C:
                    return new Ucs4BigEndianDecoder();
            }

            // UTF-8 BOM == 0xEF 0xBB 0xBF
            cookie >>= 8;
            if (cookie == 0xEFBBBF)
            {
                i = i + 3;
                return Encoding.UTF8.GetDecoder();
            }

            // 2 byte markers
            cookie >>= 8;
            switch (cookie)
            {
                case 0xFEFF:
                    i = i + 2;
                    return Encoding.BigEndianUnicode.GetDecoder();
                case 0x003C:
                    return Encoding.BigEndianUnicode.GetDecoder();
                case 0xFFFE:
                    i = i + 2;
                    return new UnicodeEncoding(false, false).GetDecoder();
                case 0x3C00:
                    return new UnicodeEncoding(false, false).GetDecoder();
            }
        }

        return null;
    }

    /// <summary>
    /// Reads only from characters already decoded and never touches the stream; returns -1 when
    /// they are used up.
    /// </summary>
    private int ReadChar()
    {
        if (posChars < nextPosChars)
            return charBuffer[posChars++];

        return -1;
    }

    private int PeekChar()
    {
        int ch = ReadChar();
        if (ch != -1)
            posChars--;

        return ch;
    }

    /// <summary>
    /// Consumes characters while they match s. After a mismatch past the first character the
    /// position is not moved back.
    /// </summary>
    private bool MatchString(string s)
    {
        int ch = PeekChar();
        if (ch != s[0])
            return false;

        int i = 0;
        int len = s.Length;
        while (ch != -1 && i < len)
        {
            ch = ReadChar();
            char c = s[i];
            if (ch != c)
                return false;

            i++;
        }

        return true;
    }

    /// <summary>
    /// Consumes spaces, tabs, CR and LF, and stops with the next other character unread.
    /// </summary>
    private void SkipWhitespace()
    {
        char ch = (char)PeekChar();
        while (ch == ' ' || ch == '\t' || ch == '\r' || ch == '\n')
        {
            int assumedPos = posChars;
            ch = (char)ReadChar();

            if (ch != ' ' && ch != '\t' && ch != '\r' && ch != '\n')     // Not Whitespace
                posChars = assumedPos;     //Not whitespace so rollback               
        }

    }

    /// <summary>
    /// For "utf-8" it returns utf-8 and leaves the position after the closing quote; "" gives an
    /// empty string. Without an opening ' or " it returns null and consumes nothing.
    /// </summary>
    private string ReadQuotedValue()
    {
        int ch = PeekChar();
        // Starts with ' or "
        if (ch == 39 || ch == 34)
        {
            ReadChar();           // move to next char

            int pos = posChars;    // note char after '|" is start
            for (int c = ReadChar(); c != -1 && c != ch; c = ReadChar())
            {
            }

            if (posChars <= pos)
                return string.Empty;

            return new string(charBuffer, pos, (posChars - pos) - 1);
        }
        return null;
    }

    /// <summary>
    /// The next name is consumed even when it differs from name; a value is returned only for a
    /// case-insensitive match followed by = and a quoted value.
    /// </summary>
    private string ReadAttribute(string name)
    {
        SkipWhitespace();
        string token = ReadName();
        if (string.Equals(name, token, StringComparison.OrdinalIgnoreCase))
        {
            SkipWhitespace();
            if (MatchString("="))
            {
                SkipWhitespace();
                return ReadQuotedValue();
            }
        }
        return null;
    }

    /// <summary>
    /// next is the attribute name, or null when no name follows; an attribute with no quoted value
    /// still sets next but returns null.
    /// </summary>
    private string ReadNextAttribute(out string next)
    {
        SkipWhitespace();
        next = ReadName();
        if (next != null)
        {
            SkipWhitespace();
            if (MatchString("="))
            {
                SkipWhitespace();
                return ReadQuotedValue();
            }
        }
        return null;
    }

    /// <summary>
    /// Consumes up to and including the first occurrence of next, or to the end of the decoded
    /// characters.
    /// </summary>
    private void SkipPast(string next)
    {
        int ch = ReadChar();
        int length = next.Length;
        int index = 0;
        while (index < length && ch != -1)
        {
            if (next[index] == ch)
            {
                index++;
                if (index == length)
                    return;
            }
            else
                index = 0;


            ch = ReadChar();
        }
    }

    /// <summary>
    /// Fast path for text that starts with "&lt;meta " followed by an http-equiv attribute and then
    /// a charset attribute. Otherwise the full scan continues from wherever the fast path stopped.
    /// </summary>
    internal Decoder ReadMetaCharset()
    {
        if (MatchString("<meta "))
        {
            string httpEquiv = ReadAttribute("http-equiv");
            if (httpEquiv != null)
            {
                string charset = ReadAttribute("charset");
                if (charset != null)
                {
                    try
                    {
                        Encoding enc = Encoding.GetEncoding(charset);
                        if (enc != null)
                        {
                            detectedEncoding = enc;
                            return enc.GetDecoder();
                        }
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                SkipPast(">");
            }
        }

        return DetectFromMetaTags();
    }

    /// <summary>
    /// Scans for each '&lt;' whose tag name is meta, case-insensitive, and collects its http-equiv
    /// and content attributes until no further name is read.
    /// </summary>
    internal Decoder DetectFromMetaTags()
    {
        Decoder decoderRes = null;
        string furtherEncoding;

        for (int ch = ReadChar(); ch != -1; ch = ReadChar())
        {
            char c = (char)ch;
            // Find '<'
            if (c == '<')
            {
                string tag = ReadName();
                if (tag != null && StringUtil.EqualsIgnoreCase(tag, "meta"))
                {
                    string httpEquiv = null;
                    string actualValue = null;
                    string result;
                    while (true)
                    {
                        result = this.ReadNextAttribute(out tag);
                        if (tag == null)
                            break;

                        if (StringUtil.EqualsIgnoreCase(tag, "http-equiv"))
                        {
                            httpEquiv = result;
                        }
                        else if (StringUtil.EqualsIgnoreCase(tag, "content"))
                        {
                            actualValue = result;
                        }
                    }

                    if (httpEquiv != null && StringUtil.EqualsIgnoreCase(httpEquiv, "Content-Type") && actualValue != null)
                    {
                        // For content "text/html; charset=Shift_JIS" the name is taken between '='
                        // and the next ';' or the end, then trimmed, giving Shift_JIS. The search
                        // for "charset=" is case-sensitive.
                        int index = actualValue.IndexOf("charset=");
                        if (index >= 0)
                        {
                            index = actualValue.IndexOf("=", index);
                            if (index >= 0)
                            {
                                index = index + 1;
                                int toIndex = actualValue.IndexOf(";", index);
                                if (toIndex < 0) toIndex = actualValue.Length;

                                furtherEncoding = actualValue.Substring(index, toIndex - index).Trim();

                                try
                                {
                                    Encoding enc = Encoding.GetEncoding(furtherEncoding);
                                    detectedEncoding = enc;
                                    decoderRes = enc.GetDecoder();
                                }
                                catch (ArgumentException)
                                {
                                    // An encoding name that GetEncoding rejects moves the scan on
                                    // to later tags.
                                    continue;
                                }

                                return decoderRes;
                            }
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Reads a run of letters, digits, '-', '_' and ':' starting at the current position; returns
    /// null if the first character is none of these.
    /// </summary>
    internal string ReadName()
    {
        int ch = PeekChar();
        if (ch == -1)
            return null;

        char c = (char)ch;
        int start = posChars;
        while (posChars < (nextPosChars - 1) && (char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == ':'))
        {
            c = charBuffer[++posChars];
        }

        if (start == posChars)    // No valid characters found
            return null;

        return new string(charBuffer, start, posChars - start);
    }

    // bypass whitespace characters
    internal void SkipNewlines()
    {
        char ch = (char)PeekChar();
        while (posChars < (nextPosChars - 1) && (ch == ' ' || ch == '\r' || ch == '\n'))
        {
            ch = charBuffer[++posChars];
        }
    }

    // skip to the given character
    internal void SeekChar(char ch)
    {
        char c = (char)PeekChar();
        while (posChars < (nextPosChars - 1) && c != ch)
        {
            c = charBuffer[++posChars];
        }
    }

    /// <summary>
    /// Skips to '=', then any spaces and line breaks, and takes the next character as the quote.
    /// For = "abc" it returns abc and leaves the position after the closing quote.
    /// </summary>
    internal string ReadDelimitedValue()
    {
        this.SeekChar('=');
        if (posChars < nextPosChars)
        {
            posChars++;
            SkipNewlines();  // Skip whitespace

            if (posChars < nextPosChars)
            {
                char qchar = charBuffer[posChars];  // qchar is " || '
                posChars++;  // skip the quote
                int start = posChars;
                this.SeekChar(qchar);
                if (posChars < nextPosChars)
                {
                    string res;
                    if (posChars != start) res = new string(charBuffer, start, posChars - start);
                    else
                        res = String.Empty;

                    posChars++;      // You have to skip the " or '

                    return res;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Peek goes through Read, so unlike PeekChar it may pull more bytes from the stream.
    /// </summary>
    public override int Peek()
    {
        int ch = Read();
        if (ch != -1)
            posChars--;

        return ch;
    }

    /// <summary>
    /// When every decoded character has been handed out, up to 16 KB more bytes are read and
    /// decoded. A read of zero bytes means end of stream and returns -1.
    /// </summary>
    public override int Read()
    {
        if (posChars == nextPosChars)
        {
            byteLen = baseStream.Read(byteBuffer, 0, byteBuffer.Length);
            bytePos = 0;
            if (byteLen == 0)
                return -1;
            this.FillCharBuffer();
        }
        if (posChars < nextPosChars)
        {
            return charBuffer[posChars++];
        }
        return -1;
    }

    /// <summary>
    /// Returns at most the characters decoded so far, so the count may be less than requested
    /// before the end; 0 means end of stream.
    /// </summary>
    public override int Read(char[] cbuffer, int index, int count)
    {
        if (posChars == nextPosChars)
        {
            byteLen = baseStream.Read(byteBuffer, 0, byteBuffer.Length);
            bytePos = 0;
            if (byteLen == 0)
                return 0;
            this.FillCharBuffer();
        }
        if (posChars < nextPosChars)
        {
            count = Math.Min(nextPosChars - posChars, count);
            Array.Copy(charBuffer, posChars, cbuffer, index, count);
            posChars += count;
            return count;
        }
        return 0;
    }

    /// <summary>
    /// Delegates to Read, so it can also return fewer than count characters before the end.
    /// </summary>
    public override int ReadBlock(char[] buffer, int index, int count)
    {
        return this.Read(buffer, index, count);
    }

    /// <summary>
    /// Copies one line, including its CR, LF or CR LF, into cbuffer at index, stopping at count
    /// characters. It reads only characters already decoded, so it returns 0 once they are used up.
    /// </summary>
    public int ReadLineInto(char[] cbuffer, int index, int count)
    {
        int entriesRead = 0;

        for (int ch = this.ReadChar(); ch != -1; ch = ReadChar())
        {
            cbuffer[entriesRead + index] = (char)ch;
            entriesRead++;

            if (entriesRead == count)
                break;

            if (ch == 13)
            {
                if (PeekChar() != 10)
                    break;

                ch = this.ReadChar();
                cbuffer[entriesRead + index] = (char)ch;
                entriesRead++;
                break;
            }

            if (ch == 10)
                break;
        }

        return entriesRead;
    }

    public override string ReadToEnd()
    {
        // Reads in 100000-character chunks until Read returns 0.
        char[] chars = new char[100000];
        int len;

        StringBuilder sb = new StringBuilder();
        while ((len = this.Read(chars, 0, chars.Length)) > 0)
        {
            sb.Append(chars, 0, len);
        }

        return sb.ToString();
    }

    public override void Close()
    {
        // For a stream copied by CopyToMemory this closes the copy; the original was closed during
        // the copy.
        baseStream.Close();
    }

    protected override void Dispose(bool disposing)
    {
        baseStream.Close();
    }
}
