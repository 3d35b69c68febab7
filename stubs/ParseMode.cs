// スタブ: MarkupCleaner の解析モード。プログラムが呼ぶ Html だけを持ちます。
public enum ParseMode
{
    Html = 0,
}
