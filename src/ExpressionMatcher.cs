/// <summary>
/// 一つの要素宣言: 名前、開始タグを省略できるか、内容モデル
/// </summary>
public sealed class ExpressionMatcher
{
    #region プロパティ
    private string name;
    private bool startTagOptional;
    /// <summary>
    /// Content model; CanContain delegates to it, so it has to be non-null before CanContain is
    /// called.
    /// </summary>
    private FilterNode content;
    #endregion

    #region コンストラクタ
    public ExpressionMatcher(string name, bool startTagOptional, FilterNode content)
    {
        this.name = name;
        this.startTagOptional = startTagOptional;
        this.content = content;
    }
    #endregion

    public string GetName()
    {
        return this.name;
    }

    // 開始タグを省略できるか
    public bool IsStartTagOptional()
    {
        return this.startTagOptional;
    }

    // 内容モデルが name を許すか
    public bool CanContain(string name, Resolver resolver)
    {
        // The resolver is passed through unchanged, so the answer depends entirely on the content
        // model's Matches.
        return this.content.Matches(name, resolver);
    }
}
