/*
 * Declares one enum of named image keys. Blank lines group them into border sides, line styles,
 * brush kinds, alignments, arrows, size and dock and cap styles, then a further group of pen, cap
 * and editor images.
 */
using System;

namespace Stimulsoft.Report.SL.PropertyGrid
{
    /// <summary>
    /// No values are given, so each member's number is its position: BorderAll is 0, Solid is 11
    /// and None is 12. Inserting a member mid-list renumbers every later one.
    /// </summary>
    public enum StiPropertyGridImage
    {
        BorderAll,
        BorderBottom,
        BorderLeft,
        BorderNone,
        BorderRight,
        BorderTop,
        Dash,
        DashDot,
        DashDotDot,
        Dot,
        Double,
        Solid,

        None,
        EmptyBrush,
        SolidBrush,
        HatchBrush,
        GradientBrush,
        GlareBrush,
        GlassBrush,

        VertTop,
        VertCenter,
        VertBottom,
        HorLeft,
        HorCenter,
        HorRight,

        ArrowTop,
        ArrowRight,
        ArrowBottom,
        ArrowLeft,

        Width,
        Height,

        DockStyleFill,
        DockStyleNone,
        DockStyleTop,
        DockStyleLeft,
        DockStyleBottom,
        DockStyleRight,

        CapStyleArrow,
        CapStyleDiamond,
        CapStyleOpen,
        CapStyleOval,
        CapStyleSquare,
        CapStyleStealth,
        CapStyleNone,
        // The images that the rows name and the list above did not hold.
        CapArrow,
        /// <summary>
        /// CapArrow and the other Cap names are members distinct from the CapStyle ones above, each
        /// with its own number.
        /// </summary>
        CapDiamond,
        CapNone,
        CapOpen,
        CapOval,
        CapSquare,
        CapStealth,
        ExpressionsEditor,
        PenDash,
        PenDashDot,
        PenDashDotDot,
        PenDot,
        PenDouble,
        PenNone,
        PenSolid,
        PropertyGridImage13,
        PropertyGridImage14,
        PropertyGridImage16,
        PropertyTextBox,
        Reference,
    }
}
