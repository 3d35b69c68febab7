/// <summary>
/// Enumerates declared attribute value types in DTD style, numbered 0 to 16, with Default as zero.
/// </summary>
public enum AttributeType
{
	Default = 0,
	CDATA = 1,
	ENTITY = 2,
	ENTITIES = 3,
	ID = 4,
	IDREF = 5,
	IDREFS = 6,
	NAME = 7,
	NAMES = 8,
	NMTOKEN = 9,
	NMTOKENS = 10,
	NUMBER = 11,
	NUMBERS = 12,
	NUTOKEN = 13,
	NUTOKENS = 14,
	NOTATION = 15,
	ENUMERATION = 16,
}
