/*
 * Calculated-value component fixed to a single decimal, with no members of its own.
 */
namespace Stimulsoft.Form.Components
{
	internal sealed class StiCalculatedNumberComponent : StiCalculatedValueComponent<decimal>
	{
	}
}
