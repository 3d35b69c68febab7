/*
 * A node of a parsed pattern tree whose children are literal strings or nested FilterNode objects.
 * A lone "*" literal sets a match-all flag instead of adding a child. AddConnector records the
 * single join operator a node may use, and SetQuantifier records a fuzzy mode. Matches first
 * checks a string against the literals exactly, then resolves literals to declarations through a
 * Resolver and recurses into nested nodes.
 */
using System;

public sealed class FilterNode
{
    #region プロパティ
    private FilterNode parent;
    private System.Collections.ArrayList children;
    private ConditionJoin conjunction;        // 複数パターンの条件で前パターンからどのような関係にあるか

    private Quantifier wildcardMode;           // あいまい検索のモード

    private bool matchAll;               // パターンが空である(特殊パターン=*の検出用)

    #endregion

    #region コンストラクタ
    public FilterNode(FilterNode parent)
    {
        this.parent = parent;
        this.children = new System.Collections.ArrayList();
        this.conjunction = ConditionJoin.None;
        this.wildcardMode = Quantifier.None;
    }
    #endregion

    public Quantifier GetQuantifier()
    {
        return this.wildcardMode;
    }

    // マッチすべてフラグのチェック
    public bool IsEmptyMatch()
    {
        // True only for a node built from "*" alone; any other literal or child makes it false.
        return this.matchAll && children.Count == 0;
    }

    // 親を取得
    public FilterNode GetParent()
    {
        return this.parent;
    }

    // (subPattern)文字列リストの文字列要素か、特殊パターン=*ではないGlobPatternが入る
    public void AddChild(FilterNode subPattern)
    {
        this.children.Add(subPattern);
    }

    // (s)条件演算子又はワイルドカードの設定
    public void AddLiteral(string s)
    {
        // 特殊パターンの場合は、繰り返し構築しないのでspecialpattenを確認しなくてよい
        if (string.Equals(s, "*", StringComparison.OrdinalIgnoreCase))
        {
            // The "*" is not stored as a child, so Matches never compares against it.
            this.matchAll = true;
        }

        // GlobPattern要素か文字列
        else
        {
            this.children.Add(s);
        }
    }

    // 条件演算子、ワイルドカードの設定
    public void AddConnector(char c)
    {
        // 演算子の前にパターンが無い場合
        if (!this.matchAll && this.children.Count == 0)
        {
            // An operator needs a pattern before it, either a "*" or at least one child.
            throw new ParseException(string.Format(
                System.Globalization.CultureInfo.CurrentUICulture,
                ResourceText.sx(-2055066322),
                c
            ));
        }

        // ',' maps to Sequence, '|' to Or and '&' to And; any other character maps to None.
        ConditionJoin newConjunction = ConditionJoin.None;

        switch (c)
        {
            case ',':
                newConjunction = ConditionJoin.Sequence;

                break;
            case '|':
                newConjunction = ConditionJoin.Or;

                break;
            case '&':
                newConjunction = ConditionJoin.And;

                break;
            default:
                newConjunction = ConditionJoin.None;

                break;
        }

        // 条件演算子noneは記号無しの場合しかありえない
        // 1パターンのグローパターンに違う--条件演算子は指定出来ない
        if (this.conjunction != ConditionJoin.None && this.conjunction != newConjunction)
        {
            throw new ParseException(string.Format(
                System.Globalization.CultureInfo.CurrentUICulture,
                "条件演算子に不整合が発生しました:{0} -> {1}",
                c,
                this.conjunction
            ));
        }
        // Example: in "a,b|c" the ',' sets Sequence and the '|' then throws; an unknown first
        // character leaves None, so a later operator is still accepted.
        this.conjunction = newConjunction;
    }

    public void SetQuantifier(char c)
    {
        Quantifier quantifier = Quantifier.None;

        switch (c)
        {
            case '?':
                quantifier = Quantifier.Standard;

                break;
            case '*':
                quantifier = Quantifier.Wildcard;

                break;
            case '+':
                quantifier = Quantifier.Extra;

                break;
        }
        // Any character other than '?', '*' or '+' resets the mode to None.
        this.wildcardMode = quantifier;
    }

    public bool Matches(string s, Resolver resolver)
    {

        if (resolver == null)
        {
            throw new ArgumentNullException("c");
        }

        // First pass: a case-insensitive exact match on any string child wins before any resolver
        // lookup happens.
        foreach (Object o in this.children)
        {
            if (o is string && string.Equals((string)o, s, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }


        foreach (Object o in this.children)
        {
            string patt = o as string;

            if (patt != null)
            {
                // A string child that names a declaration matches when that declaration's start
                // tag is optional and it can contain s, which may recurse through the resolver.
                ExpressionMatcher declaration = resolver.FindDeclaration(patt);

                if (declaration != null && declaration.IsStartTagOptional() && declaration.CanContain(s, resolver))
                {
                    return true;
                }
                continue;
            }
            // Every non-string child is cast to FilterNode, and any other object type would throw
            // here.
            FilterNode subPattern = (FilterNode)o;

            if (subPattern.Matches(s, resolver))
            {
                return true;
            }
        }

        // それ以外
        return false;
    }
}
