/*
 * Calculated string component whose equality uses string.Equals, an ordinal, case-sensitive
 * comparison.
 */
using System;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiCalculatedStringComponent : StiCalculatedReferenceComponent<string>
	{
		private protected sealed override bool ValuesAreEqual(string left, string rigth)
		{
			return left.Equals(rigth);
		}
	}
}
