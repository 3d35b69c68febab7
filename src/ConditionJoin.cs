/// <summary>
/// How conditions combine: None (zero), And, Or, or Sequence, numbered 0 to 3.
/// </summary>
public enum ConditionJoin
{
	None = 0,
	And = 1,
	Or = 2,
	Sequence = 3,
}
