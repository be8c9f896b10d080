/*
 * Image component that adds a StiSignatureType, a pen colour and a text colour, each starting at
 * its constructor default, plus a Text string. Type is assigned through SetEnumValue and both
 * colours through SetColorValue. The inherited image bytes keep their own compare-then-report
 * setter.
 */
using System;

using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form;
using Stimulsoft.Form.Items;
using System.Runtime;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiSignatureComponent : StiImageComponentBase
	{
		private StiSignatureType type;
		private readonly StiSignatureType defaultType;

		private Color penColor;
		private readonly Color defaultPenColor;

		private Color textColor;
		private readonly Color defaultTextColor;

		internal StiSignatureType Type
		{
			get => type;
			set => this.SetEnumValue(ref this.type, value);
		}

		/// <summary>
		/// Text is a plain auto-property with no constructor default and no helper-routed setter,
		/// unlike every other setting here; it starts as null.
		/// </summary>
		internal string Text { get; set; }

		internal Color PenColor
		{
			get => penColor;
			set => SetColorValue(ref penColor, value);
		}

		internal Color TextColor
		{
			get => textColor;
			set => SetColorValue(ref textColor, value);
		}

		internal StiSignatureComponent(
			StiSignatureType defaultType,
			byte[] defaultImageBytes,
			Color defaultPenColor,
			Color defaultTextColor
			)
			: base(defaultImageBytes)
		{
			this.defaultType = defaultType;
			this.type = defaultType;

			this.defaultPenColor = defaultPenColor;
			this.penColor = defaultPenColor;

			this.defaultTextColor = defaultTextColor;
			this.textColor = defaultTextColor;
		}
	}
}
