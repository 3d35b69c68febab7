/// <summary>
/// Four quantifier kinds numbered 0 to 3; None is the default value.
/// </summary>
public enum Quantifier
{
	None = 0,
	Standard = 1,
	Wildcard = 2,
	Extra = 3,
}
