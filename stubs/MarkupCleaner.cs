// スタブ: プログラムが使っていた SGML/HTML → XML リーダーの代わりです。
// 解析は HtmlAgilityPack に任せ、最初の読み込みで入力全体を整形式の XML (要素名は小文字) にして返します。
using System.Collections.Generic;
using System.IO;
using System.Xml;
using HtmlAgilityPack;

public sealed class MarkupCleaner : TextReader
{
    private TextReader input;
    private string docType;
    private ParseMode mode;
    private TextReader output;

    public void SetInputStream(TextReader input)
    {
        this.input = input;
    }

    public void SetDocType(string docType)
    {
        this.docType = docType;
    }

    public void SetParseMode(ParseMode mode)
    {
        this.mode = mode;
    }

    public override int Peek()
    {
        return this.GetOutput().Peek();
    }

    public override int Read()
    {
        return this.GetOutput().Read();
    }

    public override int Read(char[] buffer, int index, int count)
    {
        return this.GetOutput().Read(buffer, index, count);
    }

    // 最初の読み込みで入力全体を解析し、XML を作ります。
    private TextReader GetOutput()
    {
        if (this.output == null)
        {
            HtmlDocument document = new HtmlDocument();
            document.Load(this.input);

            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings() { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement(this.docType.ToLowerInvariant());
                foreach (HtmlNode node in document.DocumentNode.ChildNodes)
                {
                    if (node.Name == this.docType.ToLowerInvariant())
                    {
                        WriteChildren(writer, node);
                    }
                    else
                    {
                        WriteNode(writer, node);
                    }
                }
                writer.WriteEndElement();
            }
            this.output = new StringReader(text.ToString());
        }
        return this.output;
    }

    private static void WriteChildren(XmlWriter writer, HtmlNode parent)
    {
        foreach (HtmlNode node in parent.ChildNodes)
        {
            WriteNode(writer, node);
        }
    }

    private static void WriteNode(XmlWriter writer, HtmlNode node)
    {
        if (node.NodeType == HtmlNodeType.Text)
        {
            writer.WriteString(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text));
        }
        else if (node.NodeType == HtmlNodeType.Element && IsName(node.Name))
        {
            writer.WriteStartElement(node.Name.ToLowerInvariant());
            HashSet<string> written = new HashSet<string>();
            foreach (HtmlAttribute attribute in node.Attributes)
            {
                // 名前空間宣言と重複した属性は XML にできないので書きません。
                string name = attribute.Name.ToLowerInvariant();
                if (IsName(name) && name != "xmlns" && written.Add(name))
                {
                    writer.WriteAttributeString(name, HtmlEntity.DeEntitize(attribute.Value));
                }
            }
            WriteChildren(writer, node);
            writer.WriteEndElement();
        }
    }

    private static bool IsName(string name)
    {
        try
        {
            return name.IndexOf(':') < 0 && XmlConvert.VerifyName(name) != null;
        }
        catch (XmlException)
        {
            return false;
        }
    }
}
