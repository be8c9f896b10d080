/*
 * Holds plain snapshots of report settings (icon-set items, filters and shape kinds) as public
 * fields and rebuilds live report objects from them on demand. Each snapshot class has a
 * ConvertFrom method that builds a fresh object from its stored values, so one snapshot can be
 * turned back into objects many times without sharing instances. Filters also convert the other
 * way: ConvertTo captures a filter collection into an array. The two ConvertFrom overloads either
 * append the rebuilt filters to a given collection or return them as a new array. Every class runs
 * a license check in its static constructor before the type is first used.
 */
#region Файл
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
#endregion

namespace Stimulsoft.Report.UndoRedo
{
	#region StiIconSetItemInfo
	/// <summary>
	/// The attribute names the provider that LicenseManager.Validate consults in the static
	/// constructor of this class.
	/// </summary>
	[LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
	public class StiIconSetItemInfo
	{
		#region Fields
        /// <summary>
        /// These four fields match the StiIconSetItem constructor arguments, in the order
        /// ConvertFrom passes them.
        /// </summary>
        public StiIcon Icon;
        public StiIconSetOperation Operation;
        public StiIconSetValueType ValueType;
        public float Value;
		#endregion

		#region Methods
        /// <summary>
        /// Each call builds a new item, so two calls on one snapshot give two distinct objects
        /// holding equal values.
        /// </summary>
        public StiIconSetItem ConvertFrom()
        {
            return new StiIconSetItem(this.Icon, this.Operation, this.ValueType, this.Value);
        }
		#endregion

        /// <summary>
        /// Runs once per type before its first use; if Validate throws, type initialization fails
        /// and every later use of the type throws a TypeInitializationException.
        /// </summary>
        static StiIconSetItemInfo()
        {
            LicenseManager.Validate(typeof(StiIconSetItemInfo));
        }
	}
	#endregion

	#region StiFilterInfo
	[LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
	public partial class StiFilterInfo
	{
		#region Fields
        /// <summary>
        /// Both ConvertFrom overloads copy these seven fields one by one, so a new field has to be
        /// copied in both places and captured when the snapshot is built.
        /// </summary>
        public StiFilterCondition Condition;
        public StiFilterDataType DataType;
        public string Column;
        public StiFilterItem Item;
        public string Value1;
        public string Value2;
        public string Expression;

		#endregion

        #region Methods

        /// <summary>
        /// An empty collection yields null rather than an empty array, and coll must not be null
        /// because Count is read first; for example, a collection of three filters gives an array
        /// of three snapshots in enumeration order.
        /// </summary>
        public static StiFilterInfo[] ConvertTo(StiFiltersCollection coll)
        {
            if (coll.Count == 0) return null;

            StiFilterInfo[] list = new StiFilterInfo[coll.Count];
            // The array is sized from Count and filled by a counter during enumeration, so the
            // collection must not change while this loop runs.
            int index = 0;
            foreach (StiFilter flt in coll)
            {
                list[index] = new StiFilterInfo(flt);
                index++;
            }

            return list;
        }

        /// <summary>
        /// Appends to coll without clearing it, so existing filters stay in place; a null list
        /// leaves coll untouched, which also covers the null that ConvertTo returns for an empty
        /// collection.
        /// </summary>
        public static void ConvertFrom(StiFilterInfo[] list, StiFiltersCollection coll)
        {            
            if (list == null) return;

            foreach (StiFilterInfo info in list)
            {
                // A new filter is created for each snapshot, so restoring the same snapshot twice
                // never puts one filter object into two collections.
                StiFilter flt = new StiFilter();
                flt.Condition = info.Condition;
                flt.DataType = info.DataType;
                flt.Column = info.Column;
                flt.Item = info.Item;
                flt.Value1 = info.Value1;
                flt.Value2 = info.Value2;
                flt.Expression = info.Expression;

                coll.Add(flt);
            }
        }


        /// <summary>
        /// A null list returns null, not an empty array; an empty collection therefore round-trips
        /// through ConvertTo and this overload as null.
        /// </summary>
        public static StiFilter[] ConvertFrom(StiFilterInfo[] list)
        {
            if (list == null) return null;

            // The result has exactly one filter per snapshot, in the same order as the input
            // array.
            StiFilter[] filterList = new StiFilter[list.Length];
            int index = 0;
            foreach (StiFilterInfo info in list)
            {
                StiFilter flt = new StiFilter();
                flt.Condition = info.Condition;
                flt.DataType = info.DataType;
                flt.Column = info.Column;
                flt.Item = info.Item;
                flt.Value1 = info.Value1;
                flt.Value2 = info.Value2;
                flt.Expression = info.Expression;

                filterList[index] = flt;
                index++;
            }

            return filterList;
        }

        #endregion

        /// <summary>
        /// Performs the same license check as the other snapshot classes.
        /// </summary>
        static StiFilterInfo()
        {
            LicenseManager.Validate(typeof(StiFilterInfo));
        }
    }
	#endregion

    #region StiShapeTypeInfo
    /// <summary>
    /// Each subclass stores only the parameters its shape needs, and the abstract ConvertFrom lets
    /// callers rebuild a shape without knowing its concrete kind.
    /// </summary>
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public abstract class StiShapeTypeInfo
    {
        public abstract Stimulsoft.Report.Components.ShapeTypes.StiShapeTypeService ConvertFrom();

        static StiShapeTypeInfo()
        {
            LicenseManager.Validate(typeof(StiShapeTypeInfo));
        }
    }
    #endregion

    #region StiShapeTypeInfo Implements

    #region StiVerticalLineShapeTypeInfo
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiVerticalLineShapeTypeInfo : StiShapeTypeInfo
    {
        /// <summary>
        /// This shape carries no parameters, so a new default instance is returned on each call.
        /// </summary>
        public override Stimulsoft.Report.Components.ShapeTypes.StiShapeTypeService ConvertFrom()
        {
            return new Stimulsoft.Report.Components.ShapeTypes.StiVerticalLineShapeType();
        }

        static StiVerticalLineShapeTypeInfo()
        {
            LicenseManager.Validate(typeof(StiVerticalLineShapeTypeInfo));
        }
    }
    #endregion

    #region StiTriangleShapeTypeInfo
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiTriangleShapeTypeInfo : StiShapeTypeInfo
    {
        /// <summary>
        /// Direction is the only state kept for a triangle and is passed straight to the shape
        /// constructor on conversion.
        /// </summary>
        public Stimulsoft.Report.Components.ShapeTypes.StiShapeDirection Direction;

        public override Stimulsoft.Report.Components.ShapeTypes.StiShapeTypeService ConvertFrom()
        {
            // Passing Direction through the constructor means the rebuilt triangle points the same
            // way as the one captured.
            return new Stimulsoft.Report.Components.ShapeTypes.StiTriangleShapeType(Direction);
        }

        static StiTriangleShapeTypeInfo()
        {
            LicenseManager.Validate(typeof(StiTriangleShapeTypeInfo));
        }
    }
    #endregion

    #region StiTrapezoidShapeTypeInfo
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiTrapezoidShapeTypeInfo : StiShapeTypeInfo
    {
        public override Stimulsoft.Report.Components.ShapeTypes.StiShapeTypeService ConvertFrom()
        {
            // Like the other parameterless shapes here, it returns a new instance each time.
            return new Stimulsoft.Report.Components.ShapeTypes.StiTrapezoidShapeType();
        }

        static StiTrapezoidShapeTypeInfo()
        {
            LicenseManager.Validate(typeof(StiTrapezoidShapeTypeInfo));
        }
    }
    #endregion

    #region StiTopAndBottomLineShapeTypeInfo
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiTopAndBottomLineShapeTypeInfo : StiShapeTypeInfo
    {
        public override Stimulsoft.Report.Components.ShapeTypes.StiShapeTypeService ConvertFrom()
        {
            return new Stimulsoft.Report.Components.ShapeTypes.StiTopAndBottomLineShapeType();
        }

        static StiTopAndBottomLineShapeTypeInfo()
        {
            LicenseManager.Validate(typeof(StiTopAndBottomLineShapeTypeInfo));
        }
    }
    #endregion

    #region StiSnipSameSideCornerRectangleShapeTypeInfo
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiSnipSameSideCornerRectangleShapeTypeInfo : StiShapeTypeInfo
    {
        public override Stimulsoft.Report.Components.ShapeTypes.StiShapeTypeService ConvertFrom()
        {
            return new Stimulsoft.Report.Components.ShapeTypes.StiSnipSameSideCornerRectangleShapeType();
        }

        static StiSnipSameSideCornerRectangleShapeTypeInfo()
        {
            LicenseManager.Validate(typeof(StiSnipSameSideCornerRectangleShapeTypeInfo));
        }
    }
    #endregion

    #region StiSnipDiagonalSideCornerRectangleShapeTypeInfo
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiSnipDiagonalSideCornerRectangleShapeTypeInfo : StiShapeTypeInfo
    {
        public override Stimulsoft.Report.Components.ShapeTypes.StiShapeTypeService ConvertFrom()
        {
            return new Stimulsoft.Report.Components.ShapeTypes.StiSnipDiagonalSideCornerRectangleShapeType();
        }

        static StiSnipDiagonalSideCornerRectangleShapeTypeInfo()
        {
            LicenseManager.Validate(typeof(StiSnipDiagonalSideCornerRectangleShapeTypeInfo));
        }
    }
    #endregion

    #region StiRoundedRectangleShapeTypeInfo
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiRoundedRectangleShapeTypeInfo : StiShapeTypeInfo
    {
        /// <summary>
        /// The corner rounding value, copied onto the rebuilt shape after construction.
        /// </summary>
        public float Round;

        public override Stimulsoft.Report.Components.ShapeTypes.StiShapeTypeService ConvertFrom()
        {
            Stimulsoft.Report.Components.ShapeTypes.StiRoundedRectangleShapeType shape =
                new Stimulsoft.Report.Components.ShapeTypes.StiRoundedRectangleShapeType();
            // The shape is made with its parameterless constructor, so Round has to be assigned
            // afterwards or the saved value would be lost.
            shape.Round = this.Round;
            return shape;
        }

        static StiRoundedRectangleShapeTypeInfo()
        {
            LicenseManager.Validate(typeof(StiRoundedRectangleShapeTypeInfo));
        }
    }
    #endregion

    #region StiRegularPentagonShapeTypeInfo
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiRegularPentagonShapeTypeInfo : StiShapeTypeInfo
    {
        public override Stimulsoft.Report.Components.ShapeTypes.StiShapeTypeService ConvertFrom()
        {
            // No stored parameters; a new default pentagon is returned on each call.
            return new Stimulsoft.Report.Components.ShapeTypes.StiRegularPentagonShapeType();
        }

        static StiRegularPentagonShapeTypeInfo()
        {
            LicenseManager.Validate(typeof(StiRegularPentagonShapeTypeInfo));
        }
    }
    #endregion

    #region StiRectangleShapeTypeInfo
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiRectangleShapeTypeInfo : StiShapeTypeInfo
    {
        public override Stimulsoft.Report.Components.ShapeTypes.StiShapeTypeService ConvertFrom()
        {
            // No stored parameters; a new default rectangle is returned on each call.
            return new Stimulsoft.Report.Components.ShapeTypes.StiRectangleShapeType();
        }

        static StiRectangleShapeTypeInfo()
        {
            LicenseManager.Validate(typeof(StiRectangleShapeTypeInfo));
        }
    }
    #endregion

    #region StiPlusShapeTypeInfo
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiPlusShapeTypeInfo : StiShapeTypeInfo
    {
        public override Stimulsoft.Report.Components.ShapeTypes.StiShapeTypeService ConvertFrom()
        {
            // No stored parameters; a new default plus shape is returned on each call.
            return new Stimulsoft.Report.Components.ShapeTypes.StiPlusShapeType();
        }

        static StiPlusShapeTypeInfo()
        {
            LicenseManager.Validate(typeof(StiPlusShapeTypeInfo));
        }
    }
    #endregion

    #endregion
}
