/*
 * Indexes ExpressionMatcher declarations by GetName, ignoring case, so "TBODY" is found as
 * "tbody". A later declaration with an existing name replaces the earlier one, and an unknown name
 * gives null instead of throwing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 要素宣言を名前 (大文字小文字を区別しない) で引く
/// </summary>
public sealed class Resolver
{
    private Dictionary<string, ExpressionMatcher> declarations = new Dictionary<string, ExpressionMatcher>(StringComparer.OrdinalIgnoreCase);

    public Resolver(IEnumerable<ExpressionMatcher> declarations)
    {
        foreach (ExpressionMatcher declaration in declarations)
        {
            this.declarations[declaration.GetName()] = declaration;
        }
    }

    // 宣言が無ければ null
    public ExpressionMatcher FindDeclaration(string name)
    {
        ExpressionMatcher declaration;
        // A null name makes TryGetValue throw ArgumentNullException.
        this.declarations.TryGetValue(name, out declaration);
        return declaration;
    }
}
