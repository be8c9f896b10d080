/*
 * Calculated list of decimals whose arrays are compared element by element and must have a set
 * length.
 */
using System;
using System.Linq;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiCalculatedNumberListComponent : StiCalculatedReferenceComponent<decimal[]>
	{
		private int requiredListSize;

		internal int RequiredListSize
		{
			get => requiredListSize;
			set => SetEquatableValue(ref requiredListSize, value);
		}

		/// <summary>
		/// The length test runs first, so [1,2] against [1,2,3] is unequal without scanning; both
		/// arrays must be non-null.
		/// </summary>
		private protected override bool ValuesAreEqual(decimal[] left, decimal[] rigth) =>
			left.Length == rigth.Length && left.SequenceEqual(rigth);

		private protected override void EnsureNewValueCorrectness(decimal[] newValue)
		{
			// With RequiredListSize 3, a two-element array throws "3 expected but 2 got".
			if (newValue.Length != requiredListSize)
				throw new InvalidOperationException(
					$"New Number list has wrong size: {requiredListSize} expected but {newValue.Length} got");
		}
	}
}
