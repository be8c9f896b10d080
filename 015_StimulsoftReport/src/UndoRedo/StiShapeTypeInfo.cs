/*
 * Each class stores the settings of one shape type and overrides ConvertFrom to build a fresh
 * shape type object from them. Direction-based shapes pass their stored direction, and the plain
 * arrow also passes its width and height.
 */
#region Using directives

using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.ShapeTypes;
#endregion

namespace Stimulsoft.Report.UndoRedo
{
	#region StiDiagonalDownLineShapeType
	/// <summary>
	/// Has no fields, so ConvertFrom always returns a default diagonal-down line.
	/// </summary>
	public class StiDiagonalDownLineShapeTypeInfo : StiShapeTypeInfo
	{
		public override StiShapeTypeService ConvertFrom()
		{
			return new StiDiagonalDownLineShapeType();
		}
	}
	#endregion

	#region StiComplexArrowShapeType
	public class StiComplexArrowShapeTypeInfo : StiShapeTypeInfo
	{
		/// <summary>
		/// The only value the complex arrow needs to be rebuilt.
		/// </summary>
		public StiShapeDirection Direction;

		public override StiShapeTypeService ConvertFrom()
		{
			return new StiComplexArrowShapeType(this.Direction);
		}
	}
	#endregion

	#region StiChevronShapeType
	public class StiChevronShapeTypeInfo : StiShapeTypeInfo
	{
		public StiShapeDirection Direction;

		public override StiShapeTypeService ConvertFrom()
		{
			return new StiChevronShapeType(this.Direction);
		}
	}
	#endregion

	#region StiBentArrowShapeType
	public class StiBentArrowShapeTypeInfo : StiShapeTypeInfo
	{
		public StiShapeDirection Direction;

		public override StiShapeTypeService ConvertFrom()
		{
			return new StiBentArrowShapeType(this.Direction);
		}
	}
	#endregion

	#region StiArrowShapeType
	public class StiArrowShapeTypeInfo : StiShapeTypeInfo
	{
		public StiShapeDirection Direction;
		public float ArrowWidth;
		public float ArrowHeight;

		public override StiShapeTypeService ConvertFrom()
		{
			// ArrowWidth goes before ArrowHeight in the call, after the direction.
			return new StiArrowShapeType(this.Direction, this.ArrowWidth, this.ArrowHeight);
		}
	}
	#endregion
}
