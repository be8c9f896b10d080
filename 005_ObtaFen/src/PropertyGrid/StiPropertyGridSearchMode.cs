/*
 * Selects how the property grid's search text is matched: anywhere, or only at the start.
 */
namespace ObtaFen.PropertyGrid;

public enum StiPropertyGridSearchMode
{
	Contains,

	StartsWith
}
