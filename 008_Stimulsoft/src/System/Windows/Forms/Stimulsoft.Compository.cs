/*
 * Declares types under Stimulsoft.System namespaces, plus one empty class in System.Windows.Forms,
 * that carry the type and member names of WPF media, Windows Forms, code-access-security and
 * remoting types. Most members hold no logic: methods have empty bodies, get-only auto-properties
 * are never assigned and so return their type's default, and constructors drop their arguments.
 * The two permission classes share a pattern in which a constructor turns a PermissionState or
 * flag into m_flags through SetUnrestricted and Reset, and Flags reads or overwrites it. Pen,
 * Cursor, Application, BaseCollection and DataGridViewBand keep or derive small pieces of state,
 * described at each member.
 */
using System.Security.Permissions;

#region System.Windows.Forms.Forms
namespace System.Windows.Forms
{
    /// <summary>
    /// Has no members; declaring it is enough to make the System.Windows.Forms namespace exist in
    /// this assembly, so a using directive for that namespace resolves against it.
    /// </summary>
    public class Forms
    {

    }
}
#endregion

#region Stimulsoft.System.Security.Permissions.ReflectionPermission
namespace Stimulsoft.System.Security.Permissions
{
    public sealed class ReflectionPermission
    {
        #region Fields
        /// <summary>
        /// The value the unrestricted state maps to: all four named reflection flags ORed together;
        /// being const, it is fixed at compile time.
        /// </summary>
        internal const ReflectionPermissionFlag AllFlagsAndMore =
            ReflectionPermissionFlag.TypeInformation |
            ReflectionPermissionFlag.MemberAccess |
            ReflectionPermissionFlag.ReflectionEmit |
            ReflectionPermissionFlag.RestrictedMemberAccess;

        /// <summary>
        /// Current grant; the public Flags setter can replace it with any value, combined or not,
        /// without validation.
        /// </summary>
        private ReflectionPermissionFlag m_flags;
        #endregion

        #region Constructors
        /// <summary>
        /// Unrestricted maps to AllFlagsAndMore and None to NoFlags; any other PermissionState
        /// value, such as an out-of-range cast integer, throws an ArgumentException whose message
        /// is the literal key string.
        /// </summary>
        public ReflectionPermission(PermissionState state)
        {
            if (state == PermissionState.Unrestricted)
            {
                SetUnrestricted(true);
            }
            else if (state == PermissionState.None)
            {
                SetUnrestricted(false);
            }
            else
            {
                throw new global::System.ArgumentException("Argument_InvalidPermissionState");
            }
        }

        /// <summary>
        /// SetUnrestricted(false) clears m_flags to NoFlags through Reset, and the next line then
        /// overwrites it, so the result always equals flag exactly, e.g. MemberAccess alone stays
        /// MemberAccess.
        /// </summary>
        public ReflectionPermission(ReflectionPermissionFlag flag)
        {
            SetUnrestricted(false);
            m_flags = flag;
        }
        #endregion

        #region Methods
        /// <summary>
        /// True grants every flag in AllFlagsAndMore; false goes through Reset, so both states
        /// leave m_flags fully defined.
        /// </summary>
        private void SetUnrestricted(bool unrestricted)
        {
            if (unrestricted)
                m_flags = AllFlagsAndMore;
            else
                Reset();
        }

        private void Reset()
        {
            m_flags = ReflectionPermissionFlag.NoFlags;
        }
        #endregion

        #region Properties
        public ReflectionPermissionFlag Flags
        {
            get { return m_flags; }
            set { m_flags = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns without reading m_flags, so a call completes without an exception for any flag
        /// value, including NoFlags.
        /// </summary>
        public void Demand()
        {

        }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Security.Permissions.SecurityPermission
namespace Stimulsoft.System.Security.Permissions
{
    /// <summary>
    /// Same shape as ReflectionPermission, but its SetUnrestricted only acts on true, which changes
    /// how the None branch and the flag constructor reach their values.
    /// </summary>
    public sealed class SecurityPermission
    {
        #region Fields
        private global::System.Security.Permissions.SecurityPermissionFlag m_flags;
        #endregion

        #region Constructors
        public SecurityPermission(PermissionState state)
        {
            if (state == PermissionState.Unrestricted)
            {
                SetUnrestricted(true);
            }
            else if (state == PermissionState.None)
            {
                SetUnrestricted(false);
                // SetUnrestricted(false) leaves m_flags untouched here, so this call is the step
                // that explicitly assigns NoFlags for the None state.
                Reset();
            }
            else
            {
                throw new global::System.ArgumentException("Argument_InvalidPermissionState");
            }
        }

        public SecurityPermission(global::System.Security.Permissions.SecurityPermissionFlag flag)
        {
            // With false this call changes nothing, so the assignment on the next line alone
            // decides the stored flags.
            SetUnrestricted(false);
            m_flags = flag;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only the true branch writes, setting AllFlags; false returns with m_flags as it was.
        /// </summary>
        private void SetUnrestricted(bool unrestricted)
        {
            if (unrestricted)
                m_flags = global::System.Security.Permissions.SecurityPermissionFlag.AllFlags;
        }

        private void Reset()
        {
            m_flags = global::System.Security.Permissions.SecurityPermissionFlag.NoFlags;
        }
        #endregion

        #region Properties
        public global::System.Security.Permissions.SecurityPermissionFlag Flags
        {
            get { return m_flags; }
            set { m_flags = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns without reading m_flags, so it completes for any flag value.
        /// </summary>
        public void Demand()
        {

        }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Runtime.Remoting.Remoting
namespace Stimulsoft.System.Runtime.Remoting
{
    public class Remoting
    {

    }
}
#endregion

#region Stimulsoft.System.Windows.DependencyProperty
namespace Stimulsoft.System.Windows
{
    /// <summary>
    /// No constructor or setter assigns these get-only properties, so PropertyType and Name are
    /// null on every instance.
    /// </summary>
    public sealed class DependencyProperty
    {
        #region Properties
        public global::System.Type PropertyType { get; }

        public string Name { get; }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.FontStretches
namespace Stimulsoft.System.Windows
{
    /// <summary>
    /// None of these get-only static properties is assigned, so each returns the default value of
    /// FontStretch.
    /// </summary>
    public static class FontStretches
    {
        public static FontStretch Condensed { get; }
        
        public static FontStretch Expanded { get; }
        
        public static FontStretch ExtraCondensed { get; }
        
        public static FontStretch ExtraExpanded { get; }
        
        public static FontStretch Medium { get; }
        
        public static FontStretch Normal { get; }

        public static FontStretch SemiCondensed { get; }
        
        public static FontStretch SemiExpanded { get; }
        
        public static FontStretch UltraCondensed { get; }
        
        public static FontStretch UltraExpanded { get; }
    }
}
#endregion

#region Stimulsoft.System.Windows.FontStyles
namespace Stimulsoft.System.Windows
{
    /// <summary>
    /// Never assigned, so Italic, Normal and Oblique each return the default value of FontStyle.
    /// </summary>
    public static class FontStyles
    {
        public static FontStyle Italic { get; }
        
        public static FontStyle Normal { get; }
        
        public static FontStyle Oblique { get; }
    }
}
#endregion

#region Stimulsoft.System.Windows.Threading.DispatcherObject
namespace Stimulsoft.System.Windows.Threading
{
    public class DispatcherObject
    {

    }
}
#endregion

#region Stimulsoft.System.Windows.Media.Brush
namespace Stimulsoft.System.Windows.Media
{
    public abstract class Brush
    {
        #region Constructors
        /// <summary>
        /// Protected, so only derived types such as SolidColorBrush can create a Brush.
        /// </summary>
        protected Brush()
        {
        }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Media.CombinedGeometry
namespace Stimulsoft.System.Windows.Media
{
    public class CombinedGeometry : Geometry
    {
        #region Constructors
        /// <summary>
        /// The arguments are not stored, so the instance keeps no reference to either geometry or
        /// to the combine mode.
        /// </summary>
        public CombinedGeometry(GeometryCombineMode geometryCombineMode, Geometry geometry1, Geometry geometry2)
        {
        }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Media.DrawingContext
namespace Stimulsoft.System.Windows.Media
{
    /// <summary>
    /// Derived classes must implement the seven abstract drawing and push/pop members; DrawText is
    /// concrete and non-virtual, so a subclass can only hide it with new, not override it.
    /// </summary>
    public abstract class DrawingContext : Stimulsoft.System.Windows.Threading.DispatcherObject
    {
        #region Methods
        public abstract void DrawRectangle(Brush brush, Pen pen, Rect rectangle);

        /// <summary>
        /// Empty body: nothing is drawn and neither argument is read.
        /// </summary>
        public void DrawText(FormattedText formattedText, Point origin)
        {

        }

        public abstract void PushTransform(Transform transform);
        
        public abstract void DrawImage(ImageSource imageSource, Rect rectangle);

        public abstract void Pop();
        
        public abstract void DrawGeometry(Brush brush, Pen pen, Geometry geometry);
        
        public abstract void DrawEllipse(Brush brush, Pen pen, Point center, double radiusX, double radiusY);

        public abstract void PushClip(Geometry clipGeometry);
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Media.FontFamily
namespace Stimulsoft.System.Windows.Media
{
    public class FontFamily
    {

    }
}
#endregion

#region Stimulsoft.System.Windows.Media.FormattedText
namespace Stimulsoft.System.Windows.Media
{
    public class FormattedText
    {
        #region Properties
        /// <summary>
        /// Width and Height are never assigned, so both read 0 whatever text or emSize was passed.
        /// </summary>
        public double Width { get; }
        
        public double Height { get; }
        #endregion

        #region Constructors
        public FormattedText(string textToFormat, global::System.Globalization.CultureInfo culture,
            FlowDirection flowDirection, Typeface typeface, double emSize,
            Brush foreground)
        {
            
        }

        /// <summary>
        /// Differs from the other constructor only by pixelsPerDip; neither keeps any argument.
        /// </summary>
        public FormattedText(string textToFormat, global::System.Globalization.CultureInfo culture,
            FlowDirection flowDirection, Typeface typeface, double emSize,
            Brush foreground, double pixelsPerDip)
        {

        }
        #endregion

    }
}
#endregion

#region Stimulsoft.System.Windows.Media.Geometry
namespace Stimulsoft.System.Windows.Media
{
    public class Geometry : Stimulsoft.System.Windows.Media.Animation.Animatable
    {
        
    }
}
#endregion

#region Stimulsoft.System.Windows.Media.ImageSource
namespace Stimulsoft.System.Windows.Media
{
    /// <summary>
    /// Derived classes must supply Width and Height; the base keeps no size of its own.
    /// </summary>
    public abstract class ImageSource
    {
        #region Properties
        public abstract double Width { get; }

        public abstract double Height { get; }
        #endregion

        #region Constructors
        protected ImageSource()
        {
            
        }
        #endregion

    }
}
#endregion

#region Stimulsoft.System.Windows.Media.LineSegment
namespace Stimulsoft.System.Windows.Media
{
    public class LineSegment : PathSegment
    {
        #region Properties
        public Point Point { get; set; }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Media.PathFigure
namespace Stimulsoft.System.Windows.Media
{
    public class PathFigure : Stimulsoft.System.Windows.Media.Animation.Animatable
    {
        #region Properties
        /// <summary>
        /// Null until assigned, so a caller must set Segments before calling Add on it.
        /// </summary>
        public PathSegmentCollection Segments { get; set; }

        public Point StartPoint { get; set; }
        #endregion

    }
}
#endregion

#region Stimulsoft.System.Windows.Media.PathGeometry
namespace Stimulsoft.System.Windows.Media
{
    public class PathGeometry : Geometry
    {
        #region Constructors
        /// <summary>
        /// The figures sequence is never enumerated or stored.
        /// </summary>
        public PathGeometry(global::System.Collections.Generic.IEnumerable<PathFigure> figures)
        {

        }
        #endregion

    }
}
#endregion

#region Stimulsoft.System.Windows.Media.PathSegment
namespace Stimulsoft.System.Windows.Media
{
    public class PathSegment : Stimulsoft.System.Windows.Media.Animation.Animatable
    {

    }
}
#endregion

#region Stimulsoft.System.Windows.Media.PathSegmentCollection
namespace Stimulsoft.System.Windows.Media
{
    public class PathSegmentCollection
    {
        #region Properties
        /// <summary>
        /// Never assigned and Add keeps nothing, so Count stays 0 after any number of Add calls.
        /// </summary>
        public int Count { get; }
        #endregion

        #region Methods
        public void Add(PathSegment value)
        {

        }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Media.Pen
namespace Stimulsoft.System.Windows.Media
{
    public class Pen
    {
        #region Properties
        public Brush Brush { get; }

        public double Thickness { get; }
        #endregion

        #region Constructors
        public Pen(Brush brush, double thickness)
        {
            // A null brush throws ArgumentNullException naming "brush"; thickness is stored
            // unchecked, so zero or negative values are accepted, and both properties are fixed
            // after construction.
            this.Brush = brush ?? throw new global::System.ArgumentNullException("brush");
            this.Thickness = thickness;
        }
        #endregion

    }
}
#endregion

#region Stimulsoft.System.Windows.Media.PointCollection
namespace Stimulsoft.System.Windows.Media
{
    public class PointCollection
    {
        #region Properties
        public Point this[int index]
        {
            // Returns a new default Point for any index without a range check, so -1 or an index
            // past Count throws nothing.
            get
            {
                return new Point();
            }
            // The assigned value is discarded; reading the same index afterwards still gives a
            // default Point.
            set
            {

            }
        }
        
        /// <summary>
        /// Never assigned, so always 0, whatever collection the constructor received.
        /// </summary>
        public int Count { get;  }
        #endregion

        #region Constructors
        public PointCollection(global::System.Collections.Generic.IEnumerable<Point> collection)
        {

        }
        #endregion

    }
}
#endregion

#region Stimulsoft.System.Windows.Media.PolyLineSegment
namespace Stimulsoft.System.Windows.Media
{
    public class PolyLineSegment : PathSegment
    {
        #region Constructors
        /// <summary>
        /// Neither the points nor isStroked is kept.
        /// </summary>
        public PolyLineSegment(global::System.Collections.Generic.IEnumerable<Point> points, bool isStroked)
        {

        }
        #endregion

    }
}
#endregion

#region Stimulsoft.System.Windows.Media.Rect
namespace Stimulsoft.System.Windows.Media
{
    public class Rect
    {

    }
}
#endregion

#region Stimulsoft.System.Windows.Media.SolidColorBrush
namespace Stimulsoft.System.Windows.Media
{
    public sealed class SolidColorBrush : Brush
    {
        #region Properties
        /// <summary>
        /// The constructor does not assign this, so Color holds its type's default until set
        /// through the property.
        /// </summary>
        public Color Color { get; set; }
        #endregion

        #region Constructors
        public SolidColorBrush(Color color)
        {

        }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Media.StreamGeometry
namespace Stimulsoft.System.Windows.Media
{
    public class StreamGeometry : Geometry, global::System.IDisposable
    {
        #region Methods
        /// <summary>
        /// Holds no resources, so Dispose can run any number of times.
        /// </summary>
        public void Dispose()
        {
        
        }
        #endregion

        #region Methods
        /// <summary>
        /// Always returns null, so a caller that writes through the returned context throws
        /// NullReferenceException.
        /// </summary>
        public StreamGeometryContext Open()
        {
            return null;
        }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Media.Transform
namespace Stimulsoft.System.Windows.Media
{
    public abstract class Transform
    {
        #region Constructors
        protected Transform()
        {

        }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Media.Typeface
namespace Stimulsoft.System.Windows.Media
{
    public class Typeface
    {
        #region Constructors
        /// <summary>
        /// Both constructors drop their arguments; no family, style, weight or stretch is recorded.
        /// </summary>
        public Typeface(string typefaceName)
        {

        }

        public Typeface(FontFamily fontFamily, FontStyle style, FontWeight weight, FontStretch stretch)
        {

        }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Media.Animation.Animatable
namespace Stimulsoft.System.Windows.Media.Animation
{
    public class Animatable
    {

    }
}
#endregion

#region Stimulsoft.System.Windows.Documents.TextElement
namespace Stimulsoft.System.Windows.Documents
{
    public abstract class TextElement
    {
        #region Properties
        /// <summary>
        /// Static readonly and never initialized, so both fields are null for the life of the
        /// process.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty; 
        public static readonly DependencyProperty BackgroundProperty;
        #endregion

        #region Constructors
        protected TextElement()
        {

        }
        #endregion

    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.AccessibleObject
namespace Stimulsoft.System.Windows.Forms
{
    public class AccessibleObject
    {
        #region Properties
        public virtual string Name { get; set; }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.Application
namespace Stimulsoft.System.Windows.Forms
{
    public class Application
    {
        #region Properties
        public static string ProductName { get; }
        
        /// <summary>
        /// Captured from the thread culture when the class's static fields initialize; later
        /// changes to the thread culture are not reflected unless this property is set.
        /// </summary>
        public static global::System.Globalization.CultureInfo CurrentCulture { get; set; } = global::System.Threading.Thread.CurrentThread.CurrentCulture;

        /// <summary>
        /// No initializer, so null until assigned; callers must check before iterating.
        /// </summary>
        public static global::System.Collections.Generic.List<Form> OpenForms { get; set; }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.BaseCollection
namespace Stimulsoft.System.Windows.Forms
{
    /// <summary>
    /// Behaves as an always-empty ICollection: Count is 0, it reports itself unsynchronized and
    /// uses itself as the lock object.
    /// </summary>
    public class BaseCollection : global::System.MarshalByRefObject, global::System.Collections.ICollection
    {
        #region Properties
        public int Count
        {
            get { return 0; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies nothing and checks neither array nor index, so even a null array returns
        /// normally.
        /// </summary>
        public void CopyTo(global::System.Array array, int index)
        {
        }

        public global::System.Collections.IEnumerator GetEnumerator()
        {
            // Enumerating a zero-length array, so a foreach over this collection runs no
            // iterations.
            return new object[0].GetEnumerator();
        }
        #endregion   
    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.BindingContext
namespace Stimulsoft.System.Windows.Forms
{
    public class BindingContext
    {
        #region Properties
        public BindingManagerBase this[object dataSource, string dataMember]
        {
            // Returns null for every key pair, including null arguments, so callers must handle a
            // missing manager.
            get
            {
                return null;
            }
        }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.BindingManagerBase
namespace Stimulsoft.System.Windows.Forms
{
    public class BindingManagerBase
    {
        #region Properties
        /// <summary>
        /// A delegate-typed property rather than an event, so assignment with = replaces every
        /// handler and any code holding the object can invoke it.
        /// </summary>
        public global::System.EventHandler PositionChanged { get; set; }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.BindingSource
namespace Stimulsoft.System.Windows.Forms
{
    public class BindingSource
    {
        #region Properties
        public object DataSource { get; set; }

        /// <summary>
        /// DataSource and List are independent; setting DataSource does not fill or change List.
        /// </summary>
        public global::System.Collections.Generic.IList<object> List { get; set; }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.Button
namespace Stimulsoft.System.Windows.Forms
{
    public class Button : Control
    {
        #region Properties
        public DialogResult DialogResult { get; set; }

        public Stimulsoft.Drawing.Image Image { get; set; }

        /// <summary>
        /// Never assigned, so always false.
        /// </summary>
        public bool Focused { get; }

        public global::System.Drawing.ContentAlignment ImageAlign { get; set; }

        public global::System.Drawing.ContentAlignment TextAlign { get; set; }

        public bool UseVisualStyleBackColor { get; set; }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.CheckBox
namespace Stimulsoft.System.Windows.Forms
{
    public class CheckBox : Control
    {
        #region Properties
        public bool Checked { get; set; }

        /// <summary>
        /// Setting Checked does not invoke this delegate; the two properties are independent.
        /// </summary>
        public global::System.EventHandler CheckedChanged { get; set; }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.Clipboard
namespace Stimulsoft.System.Windows.Forms
{
    public class Clipboard
    {
        #region Methods
        /// <summary>
        /// Neither method stores the data, so nothing is placed anywhere by these calls.
        /// </summary>
        public static void SetDataObject(object data, bool copy)
        {
        }

        public static void SetData(string format, object data)
        {

        }
        #endregion

    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.ContainerControl
namespace Stimulsoft.System.Windows.Forms
{
    public class ContainerControl : ScrollableControl
    {

    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.ControlPaint
namespace Stimulsoft.System.Windows.Forms
{
    public class ControlPaint
    {
        #region Methods
        /// <summary>
        /// Draws nothing on the graphics object for any rectangle or style.
        /// </summary>
        public static void DrawBorder3D(Stimulsoft.Drawing.Graphics graphics, global::System.Drawing.Rectangle rectangle, Border3DStyle style)
        {

        }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.CurrencyManager
namespace Stimulsoft.System.Windows.Forms
{
    public class CurrencyManager : BindingManagerBase
    {
        #region Properties
        /// <summary>
        /// Independent auto-properties: setting Position neither checks it against Count nor
        /// invokes PositionChanged.
        /// </summary>
        public int Position { get; set; }

        public int Count { get; set; }

        public global::System.Data.DataRowView Current { get; set; }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.Cursor
namespace Stimulsoft.System.Windows.Forms
{
    public class Cursor
    {
        #region Fields
        /// <summary>
        /// Kept only as a reference: Cursor neither reads nor disposes it, so the caller keeps
        /// ownership of the stream.
        /// </summary>
        private global::System.IO.Stream stream;
        #endregion

        #region Constructors
        public Cursor(global::System.IO.Stream stream)
        {
            this.stream = stream;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Static, so one value is shared by all code; setting it only stores the point.
        /// </summary>
        public static global::System.Drawing.Point Position { get; set; }
        #endregion        
    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.Cursors
namespace Stimulsoft.System.Windows.Forms
{
    /// <summary>
    /// No property here is ever assigned, and Cursor is a class, so every one of them returns null.
    /// </summary>
    public sealed class Cursors
    {
        #region Properties
        public static Cursor AppStarting { get; }

        public static Cursor PanSW { get; }

        public static Cursor PanSouth { get; }

        public static Cursor PanSE { get; }

        public static Cursor PanNW { get; }

        public static Cursor PanNorth { get; }

        public static Cursor PanNE { get; }

        public static Cursor PanEast { get; }

        public static Cursor NoMoveVert { get; }

        public static Cursor NoMoveHoriz { get; }

        public static Cursor NoMove2D { get; }

        public static Cursor VSplit { get; }

        public static Cursor HSplit { get; }

        public static Cursor Help { get; }

        public static Cursor WaitCursor { get; }

        public static Cursor UpArrow { get; }

        public static Cursor SizeWE { get; }

        public static Cursor SizeNWSE { get; }

        public static Cursor SizeNS { get; }

        public static Cursor SizeNESW { get; }

        public static Cursor SizeAll { get; }

        public static Cursor No { get; }

        public static Cursor IBeam { get; }

        public static Cursor Default { get; }

        public static Cursor Cross { get; }

        public static Cursor Arrow { get; }

        public static Cursor PanWest { get; }

        public static Cursor Hand { get; }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.DataGridTableStyle
namespace Stimulsoft.System.Windows.Forms
{
    public class DataGridTableStyle
    {
        #region Properties
        public global::System.Drawing.Color AlternatingBackColor { get; set; }

        public global::System.Drawing.Color GridLineColor { get; set; }

        public global::System.Drawing.Color ForeColor { get; set; }

        public global::System.Drawing.Color BackColor { get; set; }
        
        public global::System.Drawing.Color HeaderBackColor { get; set; }

        public global::System.Drawing.Color HeaderForeColor { get; set; }

        public global::System.Drawing.Color SelectionBackColor { get; set; }

        public string MappingName { get; set; }

        public global::System.Drawing.Color SelectionForeColor { get; set; }

        /// <summary>
        /// Null until assigned; code adding column styles must create the list first.
        /// </summary>
        public global::System.Collections.Generic.List<DataGridTextBoxColumn> GridColumnStyles { get; set; }
        #endregion
    }
}
#endregion

#region Stimulsoft.System.Windows.Forms.DataGridViewBand
namespace Stimulsoft.System.Windows.Forms
{
    public class DataGridViewBand : DataGridViewElement, global::System.ICloneable, global::System.IDisposable
    {
        #region Properties
        public virtual DataGridViewCellStyle DefaultCellStyle { get; set; }
        #endregion

        #region Methods
        public object Clone()
        {
            // MemberwiseClone is shallow, so the clone shares the same DefaultCellStyle object and
            // a change to that style shows in both.
            return MemberwiseClone();
        }

        /// <summary>
        /// Virtual with an empty body, so derived bands can add cleanup by overriding it.
        /// </summary>
        public virtual void Dispose()
        {
        }
        #endregion
    }
}
#endregion
