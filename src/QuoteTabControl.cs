using System.Windows.Forms;

/// <summary>
/// 銘柄リストのタブ
/// </summary>
public sealed class QuoteTabControl : TabControl
{
}
