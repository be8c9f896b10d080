/*
 * Splits a progress span into consecutive sub-ranges, each clamped to the 0..1 interval by the
 * Minimum and Maximum setters. A null minimum or maximum passed to any Calculate method defaults
 * to 0 or 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
	public class StiProgressRange
	{
		#region Properties 
		private float minimum = 0f;
		public float Minimum 
		{
			get
			{
				return minimum;
			}
			set
			{
				// Clamps into 0..1, so 1.5 becomes 1 and -0.2 becomes 0; Maximum is clamped the
				// same way, and neither setter checks that Minimum stays below Maximum.
				this.minimum = Math.Max(0f, value);
				this.minimum = Math.Min(1f, this.minimum);
			}
		}

		private float maximum = 1f;
		public float Maximum 
		{
			get
			{
				return maximum;
			}
			set
			{
				this.maximum = Math.Max(0f, value);
				this.maximum = Math.Min(1f, this.maximum);
			}
		}
		#endregion 

		#region Methods 
		
		/// <summary>
		/// Proportion is the share of the width given to the first range: min 0.2, max 0.6 and
		/// proportion 0.25 give width 0.4, a split point of 0.3, and ranges 0.2-0.3 and 0.3-0.6.
		/// </summary>
		public static List<StiProgressRange> CalculateTwo(float? minimum, float? maximum, float proportion)
		{
			var min = minimum ?? 0f;
			var max = maximum ?? 1f;
			var width = max - min;

			var list = new List<StiProgressRange>(){
					new StiProgressRange(){Minimum = min, Maximum = min + proportion * width},
					new StiProgressRange(){Minimum = min + proportion * width, Maximum = max}
				};

			return list;
		}

		/// <summary>
		/// Both proportions are measured from min across the whole width, so arguments 0, 1, 0.3
		/// and 0.7 give 0-0.3, 0.3-0.7 and 0.7-1.
		/// </summary>
		public static List<StiProgressRange> CalculateThree(float? minimum, float? maximum, float proportion1, float proportion2)
		{
			var min = minimum ?? 0f;
			var max = maximum ?? 1f;

			var width = max - min;

			var list = new List<StiProgressRange>(){
					new StiProgressRange(){Minimum = min, Maximum = min + proportion1 * width},
					new StiProgressRange(){Minimum = min + proportion1 * width, Maximum = min + proportion2 * width},
					new StiProgressRange(){Minimum = min + proportion2 * width, Maximum = max}
				};

			return list;
		}


		/// <summary>
		/// Counts the true flags and splits into that many equal ranges, so three true flags act
		/// like a count of 3.
		/// </summary>
		public static List<StiProgressRange> Calculate(float? minimum, float? maximum, bool isFlag1 = false, bool isFlag2 = false, bool isFlag3 = false, bool isFlag4 = false, bool isFlag5 = false)
		{
			int count = 0;

			if (isFlag1)
				count++;

			if (isFlag2)
				count++;

			if (isFlag3)
				count++;

			if (isFlag4)
				count++;

			if (isFlag5)
				count++;

			return Calculate(minimum, maximum, count);
		}


		public static List<StiProgressRange> Calculate(float? minimum, float? maximum, int count)
		{
			var min = minimum ?? 0f;
			var max = maximum ?? 1f;

			var ranges = new List<StiProgressRange>();

			// Equal steps: min 0.2, max 0.8 and count 3 give step 0.2 and ranges 0.2-0.4, 0.4-0.6
			// and 0.6-0.8; a count of zero or less skips the loop and returns an empty list.
			var step = (max - min) / count;

			var startPosition = min;

			while (count > 0)
			{
				//step
				var minStep = startPosition;
				var maxStep = Math.Min(1f, startPosition + step);

				ranges.Add(new StiProgressRange()
				{
					Minimum = minStep,
					Maximum = maxStep
				});

				count -= 1;

				startPosition += step;
			}

			return ranges;
		}
		#endregion 
	}
}
