/*
 * Declares an enumeration with no explicit numbers, so each member's value is its position from
 * zero: BorderAll is 0, BorderTop is 5, CapStyleNone is 37.
 */
using System;

namespace Stimulsoft.Report.PropertyGrid
{
    public enum StiPropertyGridImage
    {
        BorderAll,
        BorderBottom,
        BorderLeft,
        BorderNone,
        BorderRight,
        BorderTop,
        BusinessObject,
        DockStyleFill,
        DockStyleNone,
        DockStyleTop,
        DockStyleLeft,
        DockStyleBottom,
        DockStyleRight,
        DataSource,
        DataRelation,
        String,
        Dash,
        DashDot,
        DashDotDot,
        Dot,
        Double,
        Solid,
        /// <summary>
        /// None is 22, not 0, so an unset field of this type defaults to BorderAll.
        /// </summary>
        None,
        EmptyBrush,
        SolidBrush,
        HatchBrush,
        GradientBrush,
        GlareBrush,
        GlassBrush,
        Width,
        Height,
        CapStyleArrow,
        CapStyleDiamond,
        CapStyleOpen,
        CapStyleOval,
        CapStyleSquare,
        CapStyleStealth,
        /// <summary>
        /// Adding members only after this one keeps the values of the existing members unchanged.
        /// </summary>
        CapStyleNone
    }
}
