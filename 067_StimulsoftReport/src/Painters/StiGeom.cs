/*
 * Describes chart drawing operations as plain data records that a separate painter can read back;
 * nothing here draws. Each record holds a ChartKey fixed at construction and reports its kind
 * through Type, so a consumer switches on Type and casts to the concrete class. All StiSegmentGeom
 * subclasses report Segment, so they can only be told apart by class. Segment records have no pen
 * and are meant for a StiPathGeom's Geoms list, while StiPenGeom records are what the border,
 * ellipse, curve, lines and path records point to. Constructors only copy their arguments into
 * fields and check nothing.
 */
using Stimulsoft.Report.Chart;
using Stimulsoft.Base.Drawing;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using Stimulsoft.Report.Components;
using System;

namespace Stimulsoft.Report.Painters
{
    #region StiGeom
    /// <summary>
    /// Base of every geometry record. It holds the ChartKey given at construction, which cannot
    /// change afterwards because key has no setter, and each subclass must name its kind through
    /// Type.
    /// </summary>
    public abstract class StiGeom
    {
        #region Fields
        private ChartKey key;
        #endregion

        #region Properties
        /// <summary>
        /// Consumers dispatch on this value. It is not unique per class: every StiSegmentGeom
        /// subclass inherits Segment, so the concrete class must be tested as well.
        /// </summary>
        public abstract StiGeomType Type
        {
            get;
        }
        #endregion

        #region Properties.Imped
        /// <summary>
        /// Read-only, so the key stays the same for the object's whole lifetime.
        /// </summary>
        public ChartKey Key
        {
            get
            {
                return this.key;
            }
        }

        /// <summary>
        /// Recomputed from Key on every read rather than stored, so it can never drift from Key.
        /// </summary>
        public string Name
        {
            get
            {
                return this.Key.ToString();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Since the class is abstract, this runs only through a subclass constructor; every
        /// subclass here passes its key straight through.
        /// </summary>
        public StiGeom(ChartKey key)
        {
            this.key = key;
        }
        #endregion
    }
    #endregion

    #region StiSegmentGeom
    /// <summary>
    /// Common base for the pieces a StiPathGeom is built from. It is not abstract and fixes Type to
    /// Segment for itself and every subclass, because none of them overrides Type.
    /// </summary>
    public class StiSegmentGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.Segment;
            }
        }
        #endregion

        #region Methods
        public StiSegmentGeom(ChartKey key) 
            : base(key)
        {
        }
        #endregion
    }
    #endregion

    #region StiArcSegmentGeom
    /// <summary>
    /// Holds a rectangle and two angles for an arc piece. StiPieSegmentGeom holds exactly the same
    /// three values, so the class is the only difference a consumer can test, since both report
    /// Segment.
    /// </summary>
    public class StiArcSegmentGeom : StiSegmentGeom
    {
        #region Fields
        private RectangleF rect;
        private float startAngle;
        private float sweepAngle;
        #endregion

        #region Properties.Imped
        public RectangleF Rect
        {
            get 
            {
                return this.rect;
            }
            set 
            {
                this.rect = value;
            }
        }

        public float StartAngle
        {
            get 
            {
                return this.startAngle;
            }
            set 
            {
                this.startAngle = value;
            }
        }

        public float SweepAngle
        {
            get 
            {
                return this.sweepAngle;
            }
            set 
            {
                this.sweepAngle = value;
            }
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Values are stored as given, with no check that the rectangle is non-empty or that the
        /// sweep is non-zero.
        /// </summary>
        public StiArcSegmentGeom(
            ChartKey key, 
            RectangleF rect, 
            float startAngle, 
            float sweepAngle)
            : base(key)
        {
            this.rect = rect;
            this.startAngle = startAngle;
            this.sweepAngle = sweepAngle;
        }
        #endregion
    }
    #endregion

    #region StiBorderGeom
    /// <summary>
    /// Describes a border by a fill, an outline pen and a bounds value. StiEllipseGeom has the same
    /// field set and differs only in Type.
    /// </summary>
    public class StiBorderGeom : StiGeom
    {
        #region Fields
        /// <summary>
        /// Typed as object, so this class accepts any value or null. Whoever draws the record must
        /// check the runtime type.
        /// </summary>
        private object background;
        private StiPenGeom borderPen;
        /// <summary>
        /// Typed as object rather than RectangleF, unlike the arc and shadow records, so a boxed
        /// rectangle or any other value may be stored.
        /// </summary>
        private object rect;
        #endregion

        #region Properties.Imped
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.Border;
            }
        }

        public object Background
        {
            get 
            {
                return this.background;
            }
            set 
            {
                this.background = value;
            }
        }

        public StiPenGeom BorderPen
        {
            get 
            {
                return this.borderPen;
            }
            set 
            {
                this.borderPen = value;
            }
        }

        public object Rect
        {
            get 
            {
                return this.rect;
            }
            set 
            {
                this.rect = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// background and rect are both object, so passing them in swapped order still compiles. No
        /// null checks are made, so a null pen reaches the consumer unchanged.
        /// </summary>
        public StiBorderGeom(ChartKey key, object background, StiPenGeom borderPen, object rect)
            : base(key)
        {
            this.background = background;
            this.borderPen = borderPen;
            this.rect = rect;
        }
        #endregion
    }
    #endregion

    #region StiCachedShadowGeom
    /// <summary>
    /// Shadow record made only of plain values: a rectangle, the sides and a printing flag. Unlike
    /// StiShadowGeom it has no radius and no context reference.
    /// </summary>
    public class StiCachedShadowGeom : StiGeom
    {
        #region Fields
        private RectangleF rect;
        private StiShadowSides sides;
        private bool isPrinting;
        #endregion

        #region Properties.Impled
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.CachedShadow;
            }
        }

        public RectangleF Rect
        {
            get 
            {
                return this.rect;
            }
            set 
            {
                this.rect = value;
            }
        }

        public StiShadowSides Sides
        {
            get 
            {
                return sides;
            }
            set 
            {
                sides = value;
            }
        }

        public bool IsPrinting
        {
            get 
            {
                return this.isPrinting;
            }
            set 
            {
                this.isPrinting = value;
            }
        }
        #endregion

        #region Methods
        public StiCachedShadowGeom(ChartKey key, RectangleF rect, StiShadowSides sides, bool isPrinting)
            : base(key)
        {
            this.rect = rect;
            this.sides = sides;
            this.isPrinting = isPrinting;
        }
        #endregion
    }
    #endregion

    #region StiCloseFigureSegmentGeom
    /// <summary>
    /// Has no data beyond its key. Inside a path's Geoms list, its class and its position in the
    /// list are all it contributes.
    /// </summary>
    public class StiCloseFigureSegmentGeom : StiSegmentGeom
    {
        #region Methods
        public StiCloseFigureSegmentGeom(ChartKey key)
            : base(key)
        {
        }
        #endregion
    }
    #endregion

    #region StiCurveGeom
    /// <summary>
    /// A stand-alone curve with its own pen, whereas StiCurveSegmentGeom has no pen and is meant to
    /// sit inside a path.
    /// </summary>
    public class StiCurveGeom : StiGeom
    {
        #region Fields
        private StiPenGeom pen;
        private float tension;
        /// <summary>
        /// Arrays are reference types, so the caller's array is kept. Later writes to that array
        /// show through Points.
        /// </summary>
        private PointF[] points;
        #endregion

        #region Properties.Imped
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.Curve;
            }
        }

        public StiPenGeom Pen
        {
            get 
            {
                return this.pen;
            }
            set 
            {
                this.pen = value;
            }
        }

        public float Tension
        {
            get
            {
                return tension;
            }
            set
            {
                tension = value;
            }
        }

        public PointF[] Points
        {
            get
            {
                return this.points;
            }
            set
            {
                this.points = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// tension is the last parameter, after points. Assigning the fields in a different order
        /// from the parameters has no effect.
        /// </summary>
        public StiCurveGeom(ChartKey key, StiPenGeom pen, PointF[] points, float tension)
            : base(key)
        {
            this.pen = pen;
            this.tension = tension;
            this.points = points;
        }
        #endregion
    }
    #endregion

    #region StiCurveSegmentGeom
    /// <summary>
    /// Curve piece of a path. It has no pen field, so within a StiPathGeom the path's Pen is the
    /// only pen the record set provides.
    /// </summary>
    public class StiCurveSegmentGeom : StiSegmentGeom
    {
        #region Fields
        /// <summary>
        /// This 0.55 start value never survives construction: the only constructor always
        /// overwrites it with its tension argument.
        /// </summary>
        private float tension = 0.55f;
        private PointF[] points;
        #endregion

        #region Properties.Imped
        public float Tension
        {
            get
            {
                return tension;
            }
            set
            {
                tension = value;
            }
        }

        public PointF[] Points
        {
            get 
            {
                return this.points;
            }
            set 
            {
                this.points = value;
            }
        }
        #endregion

        #region Methods
        public StiCurveSegmentGeom(ChartKey key, PointF[] points, float tension)
            : base(key)
        {
            this.points = points;
            this.tension = tension;
        }
        #endregion
    }
    #endregion

    #region StiEllipseGeom
    /// <summary>
    /// Same fill, pen and bounds layout as StiBorderGeom, with only Type different. Code handling
    /// both can share logic after the switch on Type.
    /// </summary>
    public class StiEllipseGeom : StiGeom
    {
        #region Fields
        private object background;
        private StiPenGeom borderPen;
        private object rect;
        #endregion

        #region Properties.Impled
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.Ellipse;
            }
        }

        public object Background
        {
            get 
            {
                return this.background;
            }
            set 
            {
                this.background = value;
            }
        }

        public StiPenGeom BorderPen
        {
            get 
            {
                return this.borderPen;
            }
            set 
            {
                this.borderPen = value;
            }
        }

        public object Rect
        {
            get 
            {
                return this.rect;
            }
            set 
            {
                this.rect = value;
            }
        }
        #endregion

        #region Methods
        public StiEllipseGeom(ChartKey key, object background, StiPenGeom borderPen, object rect)
            : base(key)
        {
            this.background = background;
            this.borderPen = borderPen;
            this.rect = rect;
        }
        #endregion
    }
    #endregion

    #region StiLinesGeom
    /// <summary>
    /// A point sequence with its own pen. StiLinesSegmentGeom holds points without a pen, for use
    /// inside a path.
    /// </summary>
    public class StiLinesGeom : StiGeom
    {
        #region Fields
        private StiPenGeom pen;
        private PointF[] points;
        #endregion

        #region Properties.Imped
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.Lines;
            }
        }

        public StiPenGeom Pen
        {
            get 
            {
                return this.pen;
            }
            set 
            {
                this.pen = value;
            }
        }

        public PointF[] Points
        {
            get 
            {
                return this.points;
            }
            set 
            {
                this.points = value;
            }
        }
        #endregion

        #region Methods
        public StiLinesGeom(ChartKey key, StiPenGeom pen, PointF[] points)
            : base(key)
        {
            this.pen = pen;
            this.points = points;
        }
        #endregion
    }
    #endregion

    #region StiLinesSegmentGeom
    /// <summary>
    /// Holds points only. A null or empty array is stored as given, because the constructor does
    /// not check it.
    /// </summary>
    public class StiLinesSegmentGeom : StiSegmentGeom
    {
        #region Fields
        private PointF[] points;
        #endregion

        #region Properties.Imped
        public PointF[] Points
        {
            get 
            {
                return this.points;
            }
            set 
            {
                this.points = value;
            }
        }
        #endregion

        #region Methods
        public StiLinesSegmentGeom(ChartKey key, PointF[] points)
            : base(key)
        {
            this.points = points;
        }
        #endregion
    }
    #endregion

    #region StiPathGeom
    /// <summary>
    /// Composite record made of a fill, an outline pen, a bounds value and an ordered list of
    /// segment pieces.
    /// </summary>
    public class StiPathGeom : StiGeom
    {
        #region Static.Fields
        /// <summary>
        /// A single object instance created once and shared by all StiPathGeom values. The field is
        /// public and not readonly, so any code can replace it for every user at once.
        /// </summary>
        public static object GetBoundsState = new object();
        #endregion

        #region Fields
        private object background;
        private StiPenGeom pen;
        private object rect;
        /// <summary>
        /// Typed to StiSegmentGeom, so only segment records fit. The list is held by reference, so
        /// items the caller adds after construction become part of this path.
        /// </summary>
        private List<StiSegmentGeom> geoms;
        #endregion

        #region Properties.Impled
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.Path;
            }
        }

        public object Background
        {
            get 
            {
                return this.background;
            }
            set 
            {
                this.background = value;
            }
        }

        public StiPenGeom Pen
        {
            get 
            {
                return this.pen;
            }
            set 
            {
                this.pen = value;
            }
        }

        public object Rect
        {
            get 
            {
                return this.rect;
            }
            set 
            {
                this.rect = value;
            }
        }

        public List<StiSegmentGeom> Geoms
        {
            get 
            {
                return this.geoms;
            }
            set 
            {
                this.geoms = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// geoms comes before rect in the parameter list. background and rect are both object, so
        /// swapping them compiles silently.
        /// </summary>
        public StiPathGeom(ChartKey key, object background, StiPenGeom pen, List<StiSegmentGeom> geoms, object rect)
            : base(key)
        {
            this.background = background;
            this.pen = pen;
            this.geoms = geoms;
            this.rect = rect;
        }
        #endregion
    }
    #endregion

    #region StiPenGeom
    /// <summary>
    /// Stroke description made of a brush, a thickness, a style and an alignment. It derives from
    /// StiGeom and has its own key, so the border, ellipse, curve, lines and path records can
    /// reference it as a record.
    /// </summary>
    public class StiPenGeom : StiGeom
    {
        #region Fields
        /// <summary>
        /// Object-typed like the Background fields, so no brush type is enforced.
        /// </summary>
        private object brush;
        /// <summary>
        /// The three-argument constructor always replaces this. The two-argument one passes 1f, so
        /// new StiPenGeom(key, brush) still ends with thickness 1.
        /// </summary>
        private float thickness = 1f;
        /// <summary>
        /// Neither constructor sets penStyle or alignment, so both keep their enum default value
        /// until the properties are set.
        /// </summary>
        private StiPenStyle penStyle;
        private StiPenAlignment alignment;
        #endregion

        #region Properties.Impled
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.Pen;
            }
        }

        public object Brush
        {
            get 
            {
                return this.brush;
            }
            set 
            {
                this.brush = value;
            }
        }

        public float Thickness
        {
            get 
            {
                return this.thickness;
            }
            set 
            {
                this.thickness = value;
            }
        }

        public StiPenStyle PenStyle
        {
            get
            {
                return penStyle;
            }
            set
            {
                penStyle = value;
            }
        }

        public StiPenAlignment Alignment
        {
            get
            {
                return alignment;
            }
            set
            {
                alignment = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Forwards to the three-argument constructor, which is the only place base(key) and the
        /// brush are applied.
        /// </summary>
        public StiPenGeom(ChartKey key, object brush)
            : this(key, brush, 1f)
        {
        }

        public StiPenGeom(ChartKey key, object brush, float thickness)
            : base(key)
        {
            this.brush = brush;
            this.thickness = thickness;
        }
        
        #endregion
    }
    #endregion

    #region StiPieSegmentGeom
    /// <summary>
    /// Same rectangle-and-two-angles layout as StiArcSegmentGeom. Both report Segment, so only the
    /// class separates them.
    /// </summary>
    public class StiPieSegmentGeom : StiSegmentGeom
    {
        #region Fields
        private RectangleF rect;
        private float startAngle;
        private float sweepAngle;
        #endregion

        #region IRectangleImpled
        public RectangleF Rect
        {
            get 
            {
                return this.rect;
            }
            set 
            {
                this.rect = value;
            }
        }

        public float StartAngle
        {
            get 
            {
                return this.startAngle;
            }
            set 
            {
                this.startAngle = value;
            }
        }

        public float SweepAngle
        {
            get 
            {
                return this.sweepAngle;
            }
            set 
            {
                this.sweepAngle = value;
            }
        }
        #endregion
        
        #region Methods
        public StiPieSegmentGeom(
            ChartKey key, 
            RectangleF rect, 
            float startAngle, 
            float sweepAngle)
            : base(key)
        {
            this.rect = rect;
            this.startAngle = startAngle;
            this.sweepAngle = sweepAngle;
        }
        #endregion
    }
    #endregion

    #region StiPopSmothingModeGeom
    /// <summary>
    /// Carries nothing but its key; all of its meaning is in Type.
    /// </summary>
    public class StiPopSmothingModeGeom : StiGeom
    {
        #region Properties.Impled
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.PopSmothingMode;
            }
        }
        #endregion

        #region Methods
        public StiPopSmothingModeGeom(ChartKey key)
            : base(key)
        {
        }
        #endregion
    }
    #endregion

    #region StiPopTextRenderingHintGeom
    /// <summary>
    /// Data-free like the other pop records: the key and Type are all it carries.
    /// </summary>
    public class StiPopTextRenderingHintGeom : StiGeom
    {
        #region Properties.Impled
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.PopTextRenderingHint;
            }
        }
        #endregion

        #region Methods
        public StiPopTextRenderingHintGeom(ChartKey key)
            : base(key)
        {

        }
        #endregion
    }
    #endregion

    #region StiPopTransformGeom
    /// <summary>
    /// Has no fields. The rotate push is the only push or pop record here that carries a value.
    /// </summary>
    public class StiPopTransformGeom : StiGeom
    {
        #region Properties.Impled
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.PopTransform;
            }
        }
        #endregion

        #region Methods
        public StiPopTransformGeom(ChartKey key)
            : base(key)
        {
        }
        #endregion
    }
    #endregion

    #region StiPushRotateTransformGeom
    /// <summary>
    /// The only push or pop record with data: a single rotation Angle, stored without any range
    /// check or normalisation.
    /// </summary>
    public class StiPushRotateTransformGeom : StiGeom
    {
        #region Fields
        private float angle;
        #endregion

        #region Properties.Impled
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.PushRotateTransform;
            }
        }
        #endregion

        #region Properties.Impled
        public float Angle
        {
            get 
            {
                return this.angle;
            }
            set 
            {
                this.angle = value;
            }
        }
        #endregion
        
        #region Methods
        public StiPushRotateTransformGeom(ChartKey key, float angle)
            : base(key)
        {
            this.angle = angle;
        }
        #endregion        
    }
    #endregion

    #region StiPushSmothingModeToAntiAliasGeom
    /// <summary>
    /// No fields; the state it requests is fixed by its Type alone.
    /// </summary>
    public class StiPushSmothingModeToAntiAliasGeom : StiGeom
    {
        #region Properties.Impled
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.PushSmothingModeToAntiAlias;
            }
        }
        #endregion

        #region Methods
        public StiPushSmothingModeToAntiAliasGeom(ChartKey key)
            : base(key)
        {
        }
        #endregion
    }
    #endregion

    #region StiPushTextRenderingHintToAntiAliasGeom
    /// <summary>
    /// No fields. As with the smoothing push, the target setting is implied by Type and not stored.
    /// </summary>
    public class StiPushTextRenderingHintToAntiAliasGeom : StiGeom
    {
        #region Properties.Impled
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.PushTextRenderingHintToAntiAlias;
            }
        }
        #endregion

        #region Methods
        public StiPushTextRenderingHintToAntiAliasGeom(ChartKey key)
            : base(key)
        {
        }
        #endregion
    }
    #endregion

    #region StiShadowGeom
    /// <summary>
    /// Shadow record that, unlike StiCachedShadowGeom, keeps a radius and a reference to a
    /// StiContext supplied by the caller.
    /// </summary>
    public class StiShadowGeom : StiGeom
    {
        #region Fields
        private RectangleF rect;
        private float radius;
        private StiContext shadowContext;
        #endregion

        #region Properties.Impled
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.Shadow;
            }
        }

        public RectangleF Rect
        {
            get 
            {
                return this.rect;
            }
            set 
            {
                this.rect = value;
            }
        }

        public float Radius
        {
            get 
            {
                return this.radius;
            }
            set 
            {
                this.radius = value;
            }
        }

        public StiContext ShadowContext
        {
            get 
            {
                return this.shadowContext;
            }
            set 
            {
                this.shadowContext = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The context is the second parameter, ahead of rect and radius. None of the three values
        /// is checked.
        /// </summary>
        public StiShadowGeom(ChartKey key, StiContext shadowContext, RectangleF rect, float radius)
            : base(key)
        {
            this.shadowContext = shadowContext;
            this.rect = rect;
            this.radius = radius;
        }
        #endregion
    }
    #endregion

    #region StiStringFormatGeom
    /// <summary>
    /// Copies a System.Drawing.StringFormat's alignment, flags, hotkey prefix, line alignment and
    /// trimming into plain fields. The record therefore stays usable after that StringFormat is
    /// changed or disposed.
    /// </summary>
    public class StiStringFormatGeom : StiGeom
    {
        #region Fields
        /// <summary>
        /// Not read from the StringFormat: the constructor leaves it false, and only the setter
        /// changes it.
        /// </summary>
        private bool isGeneric;
        private StringAlignment alignment;
        private StringFormatFlags formatFlags;
        private HotkeyPrefix hotkeyPrefix;
        private StringAlignment lineAlignment;
        private StringTrimming trimming;
        #endregion

        #region Properties.Impled
        public override StiGeomType Type
        {
            get 
            {
                return StiGeomType.Pen;
            }
        }

        public bool IsGeneric
        {
            get
            {
                return isGeneric;
            }
            set
            {
                isGeneric = value;
            }
        }

        public StringAlignment Alignment
        {
            get
            {
                return alignment;
            }
            set
            {
                alignment = value;
            }
        }

        public StringFormatFlags FormatFlags
        {
            get
            {
                return formatFlags;
            }
            set
            {
                formatFlags = value;
            }
        }
        public HotkeyPrefix HotkeyPrefix
        {
            get
            {
                return hotkeyPrefix;
            }
            set
            {
                hotkeyPrefix = value;
            }
        }
        public StringAlignment LineAlignment
        {
            get
            {
                return lineAlignment;
            }
            set
            {
                lineAlignment = value;
            }
        }

        public StringTrimming Trimming
        {
            get
            {
                return trimming;
            }
            set
            {
                trimming = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Built with ChartKey.Undefined, so Key and Name do not identify these records. sf must
        /// not be null, because its properties are read directly.
        /// </summary>
        public StiStringFormatGeom(StringFormat sf)
            : base(ChartKey.Undefined)
        {
            this.alignment = sf.Alignment;
            this.formatFlags = sf.FormatFlags;
            this.hotkeyPrefix = sf.HotkeyPrefix;
            this.lineAlignment = sf.LineAlignment;
            this.trimming = sf.Trimming;
        }
        #endregion
    }
    #endregion
}
