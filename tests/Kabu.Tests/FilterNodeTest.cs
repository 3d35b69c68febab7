/*
 * Builds FilterNode groups of element names joined by '|' and checks which names they admit,
 * resolving declarations through a Resolver. It also checks which connector sequences are refused
 * with ParseException.
 */
using System;
using Xunit;

public class FilterNodeTest
{
    private static readonly Resolver NoDeclarations = new Resolver(new ExpressionMatcher[0]);

    /// <summary>
    /// The names are joined by '|' connectors; for example, ("th", "td") builds th | td.
    /// </summary>
    private static FilterNode Group(FilterNode parent, params string[] names)
    {
        FilterNode node = new FilterNode(parent);
        for (int index = 0; index < names.Length; index++)
        {
            if (index > 0)
            {
                node.AddConnector('|');
            }
            node.AddLiteral(names[index]);
        }
        return node;
    }

    // 名前と入れ子のグループ (ジョブ 12)
    [Fact]
    public void NamesAndNestedGroupsAreAdmitted()
    {
        FilterNode node = Group(null, "th", "td");
        node.AddChild(Group(node, "caption"));
        // "TD" matches the literal td, so names are compared without regard to case.
        Assert.True(node.Matches("TD", NoDeclarations));
        Assert.True(node.Matches("caption", NoDeclarations));
        Assert.False(node.Matches("tr", NoDeclarations));
        // The call throws even though "td" is a literal of the group, so the null resolver is
        // rejected before any matching.
        Assert.Throws<ArgumentNullException>(() => node.Matches("td", null));
    }

    [Fact]
    public void ElementWithOptionalStartTagAdmitsItsContent()
    {
        FilterNode node = Group(null, "tbody", "thead");
        // "TBODY" is found for the group's tbody because Resolver ignores case. tr is admitted
        // through tbody, which is declared with true, while th under thead, declared with false,
        // is not.
        Resolver resolver = new Resolver(new[]
        {
            new ExpressionMatcher("TBODY", true, Group(null, "tr")),
            new ExpressionMatcher("thead", false, Group(null, "th")),
        });
        Assert.True(node.Matches("tr", resolver));
        Assert.False(node.Matches("th", resolver));
    }

    [Fact]
    public void ConnectorWithNothingBeforeItIsRefused()
    {
        Assert.Throws<ParseException>(() => new FilterNode(null).AddConnector(','));
    }

    [Fact]
    public void MixedConnectorsAreRefused()
    {
        FilterNode node = Group(null, "a", "b");
        // Only the '&' call is expected to throw; this second '|' must be accepted.
        node.AddConnector('|');
        Assert.Throws<ParseException>(() => node.AddConnector('&'));
    }
}
