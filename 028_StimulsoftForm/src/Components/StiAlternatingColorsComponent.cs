/*
 * Holds two back/fore colour pairs, a first and a second. Each colour starts at its constructor
 * argument, with that default also kept in a readonly field beside it. Every setter goes through
 * the base SetColorValue helper instead of plain assignment, so all four colours share one
 * assignment path.
 */
using Stimulsoft.Form.Components.Base;
using System.Drawing;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiAlternatingColorsComponent : StiChangeReportingComponent
	{
		private Color firstBackColor;
		private readonly Color defaultFirstBackColor;

		private Color firstForeColor;
		private readonly Color defaultFirstForeColor;

		private Color secondBackColor;
		private readonly Color defaultSecondBackColor;

		private Color secondForeColor;
		private readonly Color defaultSecondForeColor;

		internal Color FirstBackColor
		{
			get => firstBackColor;
			set => SetColorValue(ref firstBackColor, value);
		}

		internal Color FirstForeColor
		{
			get => firstForeColor;
			set => SetColorValue(ref firstForeColor, value);
		}

		internal Color SecondBackColor
		{
			get => secondBackColor;
			set => SetColorValue(ref secondBackColor, value);
		}

		internal Color SecondForeColor
		{
			get => secondForeColor;
			set => SetColorValue(ref secondForeColor, value);
		}

		/// <summary>
		/// Each default is written to both its readonly copy and its live field, so a fresh
		/// instance reads back exactly the four colours it was built with.
		/// </summary>
		public StiAlternatingColorsComponent(Color defaultFirstBackColor, Color defaultFirstForeColor, Color defaultSecondBackColor, Color defaultSecondForeColor)
		{
			this.defaultFirstBackColor = defaultFirstBackColor;
			this.firstBackColor = defaultFirstBackColor;

			this.defaultFirstForeColor = defaultFirstForeColor;
			this.firstForeColor = defaultFirstForeColor;

			this.defaultSecondBackColor = defaultSecondBackColor;
			this.secondBackColor = defaultSecondBackColor;

			this.defaultSecondForeColor = defaultSecondForeColor;
			this.secondForeColor = defaultSecondForeColor;
		}
	}
}
