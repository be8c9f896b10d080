/*
 * Holds a toolbar's type, location and visibility as plain properties marked for Stimulsoft
 * serialization.
 */
using System;
using System.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Design.Toolbars
{
	internal class StiToolbarParam
	{
		#region Fields
		private Type type;
		private Point location;
		private bool visible;
		#endregion

		#region Properties
		[StiSerializable]
		public Type Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}

		[StiSerializable]
		public Point Location
		{
			get
			{
				return this.location;
			}
			set
			{
				this.location = value;
			}
		}

		[StiSerializable]
		public bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				this.visible = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Leaves all three at their defaults: null type, the origin, and hidden.
		/// </summary>
		public StiToolbarParam()
		{
		}

		public StiToolbarParam(Point location, bool visible, Type type)
		{
			this.Location = location;
			this.Visible = visible;
			// Setting the field directly matches the Type setter, which only assigns.
			this.type = type;
		}
		#endregion
	}
}
