/*
 * Server checks name their element by its ToString text, or null when no element is set.
 */
namespace Stimulsoft.Server.Check
{
	public abstract class StiServerCheck : StiCheck
	{
		public override string ElementName
		{
			get { return Element?.ToString(); }
		}
	}
}
