/*
 * Base for components that hold an image as a byte array. The setter compares first by reference
 * and then by content, and opens a change transaction reporting ImageBytes only when the bytes
 * differ. Cloning copies both arrays so a clone never shares a buffer with its source.
 */
using System;
using System.Linq;

using Stimulsoft.Base.Context;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form;
using Stimulsoft.Form.Items;
using System.Runtime;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Form.Components
{
	internal abstract class StiImageComponentBase : StiChangeReportingComponent
	{
		private byte[] imageBytes;
		private byte[] defaultImageBytes;

		#region IStiCloneable
		public override object Clone()
		{
			var clone = (StiImageComponentBase)base.Clone();
			clone.imageBytes = (byte[])this.imageBytes?.Clone();
			clone.defaultImageBytes = (byte[])this.defaultImageBytes?.Clone();

			return clone;
		}
		#endregion IStiCloneable

		internal byte[] ImageBytes
		{
			get => imageBytes;
			set
			{
				// A null array and an empty array compare equal here, because both convert to
				// empty spans, so switching between them reports nothing.
				if (imageBytes == value || ByteArraysAreEqual(imageBytes, value)) 
					return;

				using (var transaction = GetChangeTransaction())
				{
					imageBytes = value;
					transaction.Report(this, nameof(ImageBytes));
				}
			}
		}

		private static bool ByteArraysAreEqual(ReadOnlySpan<byte> left, ReadOnlySpan<byte> right)
		{
			return left.SequenceEqual(right);
		}

		public StiImageComponentBase(byte[] defaultImageBytes)
		{
			this.defaultImageBytes = defaultImageBytes;
			this.imageBytes = defaultImageBytes;
		}
	}
}
