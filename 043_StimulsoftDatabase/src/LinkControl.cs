/*
 * Draws join lines between field rows of two data sources on a diagram pane, and provides the
 * painters that render them. A LinkControl never paints itself. AlignLink picks which side of each
 * field row the line attaches to and sizes a padded bounding rectangle. PaintLink recomputes the
 * four-point line from the current field positions and hands it to QueryBuilder.LinkStyle, or to
 * Helpers.DefaultLinkPainter when no style is set. Painter classes are registered as Types in
 * LinkPainters and created by type, short name or friendly name. LinkPainterTypeConverter exposes
 * those friendly names as a drop-down. Every painter colour setter notifies its QueryBuilder only
 * when the value changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Stimulsoft.Base.Localization;


namespace Stimulsoft.Database
{
#region LinkControl
	/// <summary>
	/// Hidden from the designer toolbox; instances are created in code for an existing Link.
	/// </summary>
	[ToolboxItem(false)]
	internal class LinkControl : Control
	{
	#region Fields
		/// <summary>
		/// Four points forming the link polyline: attach point on the first field, end of its 16 px
		/// stub, end of the second stub, attach point on the second field. Filled by CalcLinkPoints
		/// and read by HitTest and the painters.
		/// </summary>
		private Point[] fLine;
		/// <summary>
		/// Padded area covering both attach points and their stubs, set by AlignLink.
		/// </summary>
		private Rectangle fPaintRectangle;
	#endregion

	#region Properties
		/// <summary>
		/// DiagramPane
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal DiagramPane DiagramPane { get; set; }
		/// <summary>
		/// First Side
		/// </summary>
		public LinkConnectToSide FirstSide { get; private set; }
		/// <summary>
		/// Second Side
		/// </summary>
		public LinkConnectToSide SecondSide { get; private set; }
		/// <summary>
		/// Link
		/// </summary>
		public Link Link { get; }
		#endregion 

	#region Constructor
		/// <summary>
		/// LinkControl
		/// </summary>
		public LinkControl(Link link)
		{
			Link = link;
			// Allocated once with four points; CalcLinkPoints overwrites them in place, so the
			// array reference stays the same for the control's life.
			fLine = new Point[4];
			Dock = DockStyle.None;
			// A zero size with no docking means the control occupies no area; the link is drawn on
			// whatever Graphics is passed to PaintLink.
			MaximumSize = new Size(0, 0);
			Location = new Point(0, 0);
			Size = new Size(0, 0);
			// Making the control selectable lets it receive focus. PaintLink compares it with
			// DiagramPane.FocusedControl to choose the focused look.
			TabStop = true;
			SetStyle(ControlStyles.Selectable, true);
			Visible = true;
		}
		#endregion

	#region Methods.Core		
		/// <summary>
		/// Calc EnterLine
		/// </summary>
		protected Rectangle CalcEnterLine(Graphics g, Rectangle r, LinkConnectToSide Side, LinkSideType LinkType)
		{
			// Builds a zero-height horizontal stub at the vertical middle of the field rectangle.
			// It reaches 16 px outward from the chosen side. Example: r = (X 100, Y 40, W 80, H
			// 20) on the Left side gives Y 50, X 100, Width -16, so Left is 100 and Right is 84.
			// On the Right side it gives X 180 and Right 196.
			Rectangle rLine = new Rectangle { Y = (r.Top + r.Bottom) / 2, Height = 0 };
			if (Side == LinkConnectToSide.Left)
			{
				rLine.X = r.Left;
				rLine.Width = -16;
			}
			else
			{
				rLine.X = r.Right;
				rLine.Width = 16;
			}
			return rLine;
		}
		/// <summary>
		/// Calc Link
		/// </summary>
		protected void CalcLinkPoints(Rectangle firstRect, Rectangle secondRect)
		{
			// A Graphics is created from the pane only to pass to CalcEnterLine, and is disposed
			// once the points are set.
			Graphics g = DiagramPane.CreateGraphics();
			var rLine1 = CalcEnterLine(g, firstRect, FirstSide, Link.LeftType);
			var rLine2 = CalcEnterLine(g, secondRect, SecondSide, Link.RightType);
			
			// Left/Top of each stub is its attach point on the field edge, and Right/Bottom is its
			// outer end. Because Height is 0, Top equals Bottom. The four points therefore run
			// field edge, stub end, other stub end, other field edge.
			fLine[0].X = rLine1.Left; fLine[0].Y = rLine1.Top;
			fLine[1].X = rLine1.Right; fLine[1].Y = rLine1.Bottom;
			fLine[2].X = rLine2.Right; fLine[2].Y = rLine2.Bottom;
			fLine[3].X = rLine2.Left; fLine[3].Y = rLine2.Top;
			g.Dispose();
		}		
		/// <summary>
		/// GetPopupMenu
		/// </summary>
		internal ContextMenuStrip GetPopupMenu()
		{
			// The QueryBuilder holds one shared popup menu. It is cleared and rebuilt on every
			// call, so the returned menu always refers to this control's Link handlers.
			Link.QueryBuilder.PopupMenuClear();
			Link.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "Remove"), Link.RemoveEvent, false, false, true, null);
			Link.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "Edit"), Link.OnEditPropsEvent, true, false, true, null);
			Link.QueryBuilder.PopupMenuCompleted();
			return Link.QueryBuilder.PopupMenu;
		}
		/// <summary>
		/// AlignLink
		/// </summary>
		internal void AlignLink()
		{
			var link = this;

			Rectangle r1, r2, r1a, r2a;

			Link DSLink = link.Link;
			DataSource DS2 = DSLink.RightDatasource;
			// Bails out while either data source is missing, has not yet created its controls, or
			// this control is being disposed. In that case sides and rectangle keep their previous
			// values.
			if (DS2 == null || !DS2.ControlsCreated || Disposing) return;
			DataSource DS1 = DSLink.LeftDatasource;
			if (DS1 == null || !DS1.ControlsCreated || Disposing) return;

			// The field rectangle comes in the data source control's coordinates. It is mapped to
			// screen and then to pane client coordinates so both fields can be compared in one
			// space.
			r1 = DS1.CalcFieldRect(DSLink.LeftField, true);
			r1a = DiagramPane.RectangleToClient(
				DS1.DSControl.RectangleToScreen(r1));

			r2 = DS2.CalcFieldRect(DSLink.RightField, true);
			r2a = DiagramPane.RectangleToClient(
				DS2.DSControl.RectangleToScreen(r2));


			Point loc;
			Size bounds = new Size();
			loc = new System.Drawing.Point();
			// First field lies fully left of the second, so the line goes from the first field's
			// right edge to the second's left edge. The bounds span the horizontal gap and both
			// rows vertically.
			if (r1a.Right < r2a.Left)
			{
				loc.X = r1a.Right;
				loc.Y = Math.Min(r1a.Top, r2a.Top);
				bounds.Width = r2a.Left - loc.X;
				bounds.Height = Math.Max(r1a.Bottom, r2a.Bottom) - loc.Y;
				FirstSide = LinkConnectToSide.Right;
				SecondSide = LinkConnectToSide.Left;
			}
			else if (r2a.Right < r1a.Left)
			{
				loc.X = r2a.Right;
				loc.Y = Math.Min(r1a.Top, r2a.Top);
				bounds.Width = r1a.Left - loc.X;
				bounds.Height = Math.Max(r1a.Bottom, r2a.Bottom) - loc.Y;
				FirstSide = LinkConnectToSide.Left;
				SecondSide = LinkConnectToSide.Right;
			}
			else if (Math.Abs(r1a.Left - r2a.Left) <= Math.Abs(r1a.Right - r2a.Right))
			{
				loc.X = Math.Min(r1a.Left, r2a.Left) - 16;
				loc.Y = Math.Min(r1a.Top, r2a.Top);
				bounds.Width = Math.Max(r1a.Left, r2a.Left) - loc.X;
				bounds.Height = Math.Max(r1a.Bottom, r2a.Bottom) - loc.Y;
				FirstSide = LinkConnectToSide.Left;
				SecondSide = LinkConnectToSide.Left;
			}
			else
			{
				loc.X = Math.Min(r1a.Right, r2a.Right) - 16;
				loc.Y = Math.Min(r1a.Top, r2a.Top);
				bounds.Width = Math.Max(r1a.Right, r2a.Right) - loc.X;
				bounds.Height = Math.Max(r1a.Bottom, r2a.Bottom) - loc.Y;
				FirstSide = LinkConnectToSide.Right;
				SecondSide = LinkConnectToSide.Right;
			}

			// Widens a bounds narrower than 16 px to 32 minus the old width, spreading out from
			// both ends. Example: loc.X 200 and width 10 give a = 194 and b = 216, so the new
			// width is 22.
			if (bounds.Width < 16)
			{
				int a = loc.X + bounds.Width - 16;
				int b = loc.X + 16;
				loc.X = a;
				bounds.Width = b - a;
			}

			// Pads the rectangle by 20 px above and below (height grows by 41) and 2 px left and
			// right (width grows by 4). This leaves room for marks and symbols drawn around the
			// line.
			int deltaPaint = 20;
			loc.Y -= deltaPaint;
			loc.X -= 2;
			bounds.Height += deltaPaint * 2 + 1;
			bounds.Width += 4;

			this.fPaintRectangle = new Rectangle(loc, bounds);
			link.CalcLinkPoints(r1, r2);
		}
		/// <summary>
		/// Re Align
		/// </summary>
		public void ReAlign()
		{
			// Realignment is delegated to the parent's layout pass, so this needs a non-null
			// Parent.
			Parent.PerformLayout();
		}
		/// <summary>
		/// Hit Test
		/// </summary>
		public bool HitTest(Point p)
		{
			// Traces the three segments from the last computed fLine. A point counts as a hit when
			// it falls within the outline of a 10 px pen, roughly 5 px either side of the line.
			// Before any points are calculated, all four points are (0,0).
			GraphicsPath gp = new GraphicsPath();
			gp.AddLine(fLine[0].X, fLine[0].Y, fLine[1].X, fLine[1].Y);
			gp.AddLine(fLine[1].X, fLine[1].Y, fLine[2].X, fLine[2].Y);
			gp.AddLine(fLine[2].X, fLine[2].Y, fLine[3].X, fLine[3].Y);
			return gp.IsOutlineVisible(p, new Pen(Color.Black, 10));
		}
		/// <summary>
		/// Paint Link 
		/// </summary>
		public void PaintLink(Graphics g)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			DataSource DS2 = Link.RightDatasource;
			// Unlike AlignLink, this also requires each data source's DSControl to exist and not
			// be disposing. Screen mapping needs a live control.
			if (DS2 == null || !DS2.ControlsCreated ||
				DS2.DSControl == null || DS2.DSControl.Disposing) return;
			DataSource DS1 = Link.LeftDatasource;
			if (DS1 == null || !DS1.ControlsCreated ||
				DS1.DSControl == null || DS1.DSControl.Disposing) return;

			Rectangle r1 = DS1.CalcFieldRect(Link.LeftField, true);
			r1 = DiagramPane.RectangleToClient(
				DS1.DSControl.RectangleToScreen(r1));

			Rectangle r2 = DS2.CalcFieldRect(Link.RightField, true);
			r2 = DiagramPane.RectangleToClient(
				DS2.DSControl.RectangleToScreen(r2));

			// Points are recalculated on every paint, so the line follows tables that have moved
			// or scrolled since the last AlignLink.
			CalcLinkPoints(r1, r2);
			// A style set on the QueryBuilder overrides the default painter. Both receive the same
			// points, sides and focus flag.
			if (Link.QueryBuilder.LinkStyle != null)
			{
				Link.QueryBuilder.LinkStyle.PaintLink(g, fLine,
					(DiagramPane.FocusedControl == this), FirstSide, SecondSide, Link);
			}
			else
			{
				Helpers.DefaultLinkPainter.PaintLink(g, fLine,
					(DiagramPane.FocusedControl == this), FirstSide, SecondSide, Link);
			}
		}
		#endregion
	}
	#endregion

	#region LinkPainterFriendlyNameAttribute
	/// <summary>
	/// Link Painter Friendly Name - Attribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class LinkPainterFriendlyNameAttribute : Attribute
	{
		/// <summary>
		/// Friendly Name
		/// </summary>
		public string FriendlyName { get; }
		/// <summary>
		/// LinkPainterFriendlyNameAttribute
		/// </summary>
		public LinkPainterFriendlyNameAttribute(string AName)
		{
			FriendlyName = AName;
		}
		/// <summary>
		/// ToString
		/// </summary>
		public override string ToString()
		{
			return FriendlyName;
		}
	}
	#endregion

	#region LinkPainter
	/// <summary>
	/// Link Painter
	/// </summary>
	[Serializable]
	public abstract class LinkPainter
	{
	#region Fields
		/// <summary>
		/// Excluded from serialization, so a deserialized painter has a null QueryBuilder. The
		/// setters check for null before notifying.
		/// </summary>
		[NonSerialized]
		private QueryBuilder fQueryBuilder;
		/// <summary>
		/// Fill colour used by derived painters for marks on an unfocused link. fMarkColorFocused
		/// is used when the link has focus.
		/// </summary>
		private Color fMarkColor;
		private Color fMarkColorFocused;
	#endregion

	#region Methods
		/// <summary>
		/// Paint Link
		/// </summary>
		public abstract void PaintLink(Graphics g, Point[] ALine, bool AFocused, 
			LinkConnectToSide AFirstSide, LinkConnectToSide ASecondSide, Link ALink);		
	#endregion

	#region Properties
		/// <summary>
		/// QueryBuilder
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public QueryBuilder QueryBuilder { get { return fQueryBuilder; } }
		/// <summary>
		/// Mark Color
		/// </summary>
		public Color MarkColor
		{
			get
			{
				return fMarkColor;
			}
			set
			{
				SetMarkColor(value);
			}
		}
		/// <summary>
		/// MarkColorFocused
		/// </summary>
		public Color MarkColorFocused
		{
			get
			{
				return fMarkColorFocused;
			}
			set
			{
				SetMarkColorFocused(value);
			}
		}
		#endregion

	#region Constructor
		/// <summary>
		/// LinkPainter
		/// </summary>
		public LinkPainter(QueryBuilder AQueryBuilder)
		{
			fQueryBuilder = AQueryBuilder;
			fMarkColor = SystemColors.Control;
			fMarkColorFocused = SystemColors.ControlDark;
		}		
		#endregion

	#region Methods		
		private void SetMarkColor(Color Value)
		{
			// Notifies the QueryBuilder only on an actual change, so assigning the same colour
			// causes no update.
			if (fMarkColor != Value)
			{
				fMarkColor = Value;
				if (QueryBuilder != null)
					QueryBuilder.DoUpdateControlParams();
			}
		}		
		private void SetMarkColorFocused(Color Value)
		{
			if (fMarkColorFocused != Value)
			{
				fMarkColorFocused = Value;
				if (QueryBuilder != null)
					QueryBuilder.DoUpdateControlParams();
			}
		}		
		/// <summary>
		/// Draw Line
		/// </summary>
		protected void DrawLine(Graphics g, Point[] ALine, Color cl, int dy, int Width)
		{
			// Works on a copy so shifting by dy never alters the caller's point array, which is
			// the LinkControl's fLine. With dy 0 the copy is drawn unchanged as one connected
			// polyline.
			Point[] L = new Point[ALine.Length];
			Array.Copy(ALine, L, ALine.Length);
			if (dy != 0)
			{
				for (int i = 0; i < L.Length; i++)
					L[i].Y += dy;
			}
			g.DrawLines(new Pen(cl, Width), L);
		}		
		/// <summary>
		/// Draw LeftSide Mark
		/// </summary>
		protected void DrawLeftSideMark(Link ALink, Graphics g, Pen APen, Brush ABrush, Point ACenter, int AMSize, int AMFactor)
		{
			// Draws a rectangle whose right edge passes through ACenter. It is 2*AMSize tall and
			// extends AMSize*AMFactor to the left, or to the right when AMFactor is negative.
			// Example: center (50,30), size 7, factor 1 covers x 43..50 and y 23..37. The fill is
			// drawn first so the outline sits on top; a null brush gives an outline only.
			Point[] pts = new Point[4];
			pts[0].X = ACenter.X;
			pts[0].Y = ACenter.Y - AMSize;
			pts[1].X = ACenter.X - AMSize * AMFactor;
			pts[1].Y = ACenter.Y - AMSize;
			pts[2].X = ACenter.X - AMSize * AMFactor;
			pts[2].Y = ACenter.Y + AMSize;
			pts[3].X = ACenter.X;
			pts[3].Y = ACenter.Y + AMSize;
			if (ABrush != null)
				g.FillPolygon(ABrush, pts);
			g.DrawPolygon(APen, pts);
		}		
		/// <summary>
		/// Draw Right Side Mark
		/// </summary>
		protected void DrawRightSideMark(Link ALink, Graphics g, Pen APen, Brush ABrush, Point ACenter, int AMSize, int AMFactor)
		{
			// Mirror of DrawLeftSideMark: the left edge passes through ACenter and the box extends
			// AMSize*AMFactor to the right.
			Point[] pts = new Point[4];
			pts[0].X = ACenter.X;
			pts[0].Y = ACenter.Y - AMSize;
			pts[1].X = ACenter.X + AMSize * AMFactor;
			pts[1].Y = ACenter.Y - AMSize;
			pts[2].X = ACenter.X + AMSize * AMFactor;
			pts[2].Y = ACenter.Y + AMSize;
			pts[3].X = ACenter.X;
			pts[3].Y = ACenter.Y + AMSize;
			if (ABrush != null)
				g.FillPolygon(ABrush, pts);
			g.DrawPolygon(APen, pts);
		}
		/// <summary>
		/// Draw Center Mark
		/// </summary>
		protected void DrawCenterMark(Link ALink, Graphics g, Pen APen, Brush ABrush, Point ACenter, int AMSize)
		{
			// Draws a diamond centred on ACenter with half-diagonal AMSize. Size 7 gives corners
			// at (x, y-7), (x+7, y), (x, y+7) and (x-7, y).
			Point[] pts = new Point[4];
			pts[0].X = ACenter.X;
			pts[0].Y = ACenter.Y - AMSize;
			pts[1].X = ACenter.X + AMSize;
			pts[1].Y = ACenter.Y;
			pts[2].X = ACenter.X;
			pts[2].Y = ACenter.Y + AMSize;
			pts[3].X = ACenter.X - AMSize;
			pts[3].Y = ACenter.Y;
			if (ABrush != null)
				g.FillPolygon(ABrush, pts);
			g.DrawPolygon(APen, pts);
		}
		/// <summary>
		/// Get Friendly Name
		/// </summary>
		public string GetFriendlyName()
		{
			// Reads attributes of the runtime type, so each subclass reports its own friendly
			// name. Attribute.GetCustomAttributes on a type also returns inherited attributes, so
			// a subclass without its own attribute reports its base painter's name.
			Attribute[] attribs = Attribute.GetCustomAttributes(GetType());
			foreach (Attribute i in attribs)
				if (i is LinkPainterFriendlyNameAttribute) return ((LinkPainterFriendlyNameAttribute)i).FriendlyName;
			return "Unnamed Link Painter";
		}
		#endregion
	}
	#endregion

	#region LinkPainters
	/// <summary>
	/// Link Painters
	/// </summary>
	public class LinkPainters : List<Type>
	{
		/// <summary>
		/// Get Painter Friendly Name
		/// </summary>
		public static string GetPainterFriendlyName(Type APainterClass)
		{
			// Same lookup as LinkPainter.GetFriendlyName, but on a Type, so names can be listed
			// without creating painters.
			Attribute[] attribs = Attribute.GetCustomAttributes(APainterClass);
			foreach (Attribute i in attribs)
				if (i is LinkPainterFriendlyNameAttribute) return ((LinkPainterFriendlyNameAttribute)i).FriendlyName;
			return "Unnamed Link Painter";
		}
		/// <summary>
		/// Get Painter Friendly Name
		/// </summary>
		public string GetPainterFriendlyName(int i)
		{
			// An index outside 0..Count-1 returns a fixed placeholder text instead of throwing.
			return (i >= 0 && i < Count) ? GetPainterFriendlyName(this[i]) : "Non-registered Link Painter";
		}
		/// <summary>
		/// Register Painter
		/// </summary>
		public void RegisterPainter(Type APainterClass)
		{
			// No duplicate or base-type check is made. A type registered twice appears twice in
			// the name list, and the lookups below return the first match.
			Add(APainterClass);
		}
		/// <summary>
		/// Create By Type
		/// </summary>
		public LinkPainter CreateByType(Type AType, QueryBuilder AQueryBuilder)
		{
			for (int i = 0; i < Count; i++)
				if (AType == this[i])
					return (LinkPainter)Activator.CreateInstance(this[i], new object[] { AQueryBuilder });
			return null;
		}		
		/// <summary>
		/// Create By Name
		/// </summary>
		public LinkPainter CreateByName(string AName, QueryBuilder AQueryBuilder)
		{
			for (int i = 0; i < Count; i++)
				if (AName == this[i].Name)
					return (LinkPainter)Activator.CreateInstance(this[i], new object[] { AQueryBuilder });
			
			return new LinkPainterAccess(AQueryBuilder);
		}		
		/// <summary>
		/// Create By Friendly Name
		/// </summary>
		public LinkPainter CreateByFriendlyName(string AName, QueryBuilder AQueryBuilder)
		{
			for (int i = 0; i < Count; i++)
				if (AName == GetPainterFriendlyName(this[i]))
					return (LinkPainter)Activator.CreateInstance(this[i], new object[] { AQueryBuilder });
			
			// Unknown friendly names also fall back to an Access-style painter, so a converter
			// value always yields a usable painter.
			return (LinkPainter)Activator.CreateInstance(typeof(LinkPainterAccess), new object[] { AQueryBuilder });
		}		
		/// <summary>
		/// Get Painters Friendly Names
		/// </summary>
		public string[] GetPaintersFriendlyNames()
		{
			// Names come out in registration order, matching the indices accepted by
			// GetPainterFriendlyName(int).
			string[] Result = new string[Count];
			for (int i = 0; i < Count; i++)
				Result[i] = GetPainterFriendlyName(i);
			return Result;
		}
	}
	#endregion

	#region LinkPainterSimple
	/// <summary>
	/// The friendly name "Simple" is what CreateByFriendlyName and the type converter match
	/// against.
	/// </summary>
	[Serializable]
	[LinkPainterFriendlyName("Simple")]
	/// <summary>
	/// Link Painter Simple
	/// </summary>
	public class LinkPainterSimple : LinkPainter
	{
	#region Fields
		private Color fLinkLinesColor;
		private Color fLinkShapesColor;
	#endregion

	#region Properties
		/// <summary>
		/// Link Color
		/// </summary>
		public Color LinkColor
		{
			get
			{
				return fLinkLinesColor;
			}
			set
			{
				SetLinkLinesColor(value);
			}
		}
		/// <summary>
		/// Link Shapes Color
		/// </summary>
		public Color LinkShapesColor
		{
			get
			{
				return fLinkShapesColor;
			}
			set
			{
				SetLinkShapesColor(value);
			}
		}
		#endregion

	#region Constructor
		/// <summary>
		/// LinkPainterSimple
		/// </summary>
		public LinkPainterSimple(QueryBuilder AQueryBuilder)
			: base(AQueryBuilder)
		{
			fLinkLinesColor = Color.Black;
			fLinkShapesColor = Color.White;
		}
		#endregion

	#region Methods		
		private void SetLinkLinesColor(Color Value)
		{
			if (fLinkLinesColor != Value)
			{
				fLinkLinesColor = Value;
				if (QueryBuilder != null)
					QueryBuilder.DoUpdateControlParams();
			}
		}		
		private void SetLinkShapesColor(Color Value)
		{
			if (fLinkShapesColor != Value)
			{
				fLinkShapesColor = Value;
				if (QueryBuilder != null)
					QueryBuilder.DoUpdateControlParams();
			}
		}		
		/// <summary>
		/// PaintEndMark
		/// </summary>
		protected void PaintEndMark(Graphics g, Point pointBegin, Point pointEnd, LinkConnectToSide Side, LinkSideType LinkType)
		{
			// Dir is -1 for a Left attach so shapes grow leftward, away from the field. Inner ends
			// get a 7 px circle anchored at the attach point. Other types get a triangle whose tip
			// is the attach point and whose 9 px base (y-5..y+4) lies 4 px outward.
			int Dir = (Side == LinkConnectToSide.Left) ? -1 : 1;

			if (LinkType == LinkSideType.Inner)
			{
				g.FillEllipse(new SolidBrush(LinkShapesColor), pointBegin.X, pointBegin.Y - 4, 7 * Dir, 7);
				g.DrawEllipse(new Pen(LinkColor), pointBegin.X, pointBegin.Y - 4, 7 * Dir, 7);
			}
			else
			{
				Point[] Triangle = new Point[3];
				Triangle[0] = pointBegin;
				Triangle[1] = new Point(pointBegin.X + 4 * Dir, pointBegin.Y - 5);
				Triangle[2] = new Point(Triangle[1].X, Triangle[1].Y + 9);
				g.FillPolygon(new SolidBrush(LinkShapesColor), Triangle);
				g.DrawPolygon(new Pen(LinkColor), Triangle);
			}
		}
		/// <summary>
		/// Paint Link
		/// </summary>
		public override void PaintLink(Graphics g, Point[] ALine, bool AFocused, LinkConnectToSide AFirstSide, LinkConnectToSide ASecondSide, Link ALink)
		{
			// A focused link is drawn with a 2 px line instead of 1 px.
			if (!AFocused)
				DrawLine(g, ALine, LinkColor, 0, 1);
			else
				DrawLine(g, ALine, LinkColor, 0, 2);
			// The first end uses the link's LeftType and the second end its RightType. pointEnd is
			// passed but not used by PaintEndMark.
			PaintEndMark(g, ALine[0], ALine[1], AFirstSide, ALink.LeftType);
			PaintEndMark(g, ALine[3], ALine[2], ASecondSide, ALink.RightType);
		}
		#endregion
	}
	#endregion

	#region LinkPainterAccess
	[Serializable]
	[LinkPainterFriendlyName("Access Style")]
	/// <summary>
	/// Link Painter Access
	/// </summary>
	public class LinkPainterAccess : LinkPainter
	{
	#region Fields
		private Color fLinkLinesColor;
		private LinkMarkStyle fMarkStyle;
	#endregion

	#region Properties
		
		/// <summary>
		/// Matches the constructor's default, so a designer treats Access as the unchanged value.
		/// </summary>
		[DefaultValue(LinkMarkStyle.Access)]
		/// <summary>
		/// Mark Style
		/// </summary>
		public LinkMarkStyle MarkStyle
		{
			get
			{
				return fMarkStyle;
			}
			set
			{
				SetMarkStyle(value);
			}
		}
		/// <summary>
		/// Link Color
		/// </summary>
		public Color LinkColor
		{
			get
			{
				return fLinkLinesColor;
			}
			set
			{
				SetLinkLinesColor(value);
			}
		}
		#endregion

	#region Constructor
		/// <summary>
		/// LinkPainterAccess
		/// </summary>
		public LinkPainterAccess(QueryBuilder AQueryBuilder)
			: base(AQueryBuilder)
		{
			fMarkStyle = LinkMarkStyle.Access;
			fLinkLinesColor = Color.Black;
		}
		#endregion

	#region Methods		
		private void SetLinkLinesColor(Color Value)
		{
			if (fLinkLinesColor != Value)
			{
				fLinkLinesColor = Value;
				if (QueryBuilder != null)
					QueryBuilder.DoUpdateControlParams();
			}
		}		
		private void SetMarkStyle(LinkMarkStyle Value)
		{
			if (fMarkStyle != Value)
			{
				fMarkStyle = Value;
				if (QueryBuilder != null)
					QueryBuilder.DoUpdateControlParams();
			}
		}		
		/// <summary>
		/// PaintEndMark
		/// </summary>
		protected void PaintEndMark(Graphics g, Point pointBegin, Point pointEnd, LinkConnectToSide Side, LinkSideType LinkType)
		{
			int dir = (Side == LinkConnectToSide.Left) ? -1 : 1;

			// Same shapes and geometry as LinkPainterSimple.PaintEndMark. Both are filled with
			// LinkColor and have no outline.
			switch (LinkType)
			{
				case LinkSideType.Inner:
					{
						g.FillEllipse(new SolidBrush(LinkColor), pointBegin.X, pointBegin.Y - 4, 7 * dir, 7);
					}
					break;
				default:
					{
						Point[] Triangle = new Point[3];
						Triangle[0] = pointBegin;
						Triangle[1] = new Point(pointBegin.X + 4 * dir, pointBegin.Y - 5);
						Triangle[2] = new Point(Triangle[1].X, Triangle[1].Y + 9);
						g.FillPolygon(new SolidBrush(LinkColor), Triangle);
					}
					break;
			}
		}		
		/// <summary>
		/// PaintCardinalitySymbol
		/// </summary>
		protected void PaintCardinalitySymbol(Graphics g, Point p, LinkCardinality c)
		{
			Image Picture;
			switch (c)
			{
				case LinkCardinality.One:
					Picture = Helpers.AccessLinkCardinality1;
					break;
				case LinkCardinality.Many:
					Picture = Helpers.AccessLinkCardinalityMany;
					break;
				default:
					Picture = null;
					break;
			}
			// The picture is centred horizontally on p and its bottom sits 4 px above p. Example:
			// an 8x8 image at p (100,50) is drawn at (96,38). Cardinalities other than One and
			// Many draw nothing.
			if (Picture != null)
			{
				GraphicsUnit Units = GraphicsUnit.World;
				RectangleF r = Picture.GetBounds(ref Units);
				r.Offset(p.X - Picture.Width / 2, p.Y - Picture.Height - 4);
				g.DrawImage(Picture, r);
			}
		}
		/// <summary>
		/// PaintAccessMarks
		/// </summary>
		protected void PaintAccessMarks(Graphics g, Point[] ALine, bool AFocused, LinkConnectToSide AFirstSide, LinkConnectToSide ASecondSide, Link ALink)
		{
			// A mark is drawn at the first end unless RightType is Inner and LeftCardinality is
			// known. That end's shape follows RightType. The second end uses the mirrored
			// condition, with its shape following LeftType.
			if ((ALink.RightType != LinkSideType.Inner) || (ALink.LeftCardinality == LinkCardinality.Unknown))
			{
				PaintEndMark(g, ALine[0], ALine[1], AFirstSide, ALink.RightType);
			}
			if ((ALink.LeftType != LinkSideType.Inner) || (ALink.RightCardinality == LinkCardinality.Unknown))
			{
				PaintEndMark(g, ALine[3], ALine[2], ASecondSide, ALink.LeftType);
			}
		}
		/// <summary>
		/// MiddlePoint
		/// </summary>
		private Point MiddlePoint(Point p1, Point p2)
		{
			// Integer division truncates, so odd sums lose half a pixel.
			return new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
		}		
		/// <summary>
		/// PaintMSEMMarks
		/// </summary>
		protected void PaintMSEMMarks(Graphics g, Point[] ALine, bool AFocused, LinkConnectToSide AFirstSide, LinkConnectToSide ASecondSide, Link ALink)
		{
			int Dir;			
			Color Cl = AFocused ? MarkColorFocused : MarkColor;
			Pen P = new Pen(LinkColor, 1);
			Point MidP = MiddlePoint(ALine[1], ALine[2]);
			// Dir is -1 when the first stub end lies right of the second. This flips the side
			// marks, so a "left" mark is then drawn to the right of the centre.
			if (ALine[1].X > ALine[2].X)
				Dir = -1;
			else
				Dir = 1;
			// Outer sides get a box beside the centre. The diamond is drawn last in every case, so
			// it overlaps the boxes at MidP.
			if (ALink.LeftType == LinkSideType.Outer)
			{
				DrawLeftSideMark(ALink, g, P, new SolidBrush(Cl), MidP, 7, Dir);
			}
			if (ALink.RightType == LinkSideType.Outer)
			{				
				DrawRightSideMark(ALink, g, P, new SolidBrush(Cl), MidP, 7, Dir);
			}
			DrawCenterMark(ALink, g, P, new SolidBrush(Cl), MidP, 7);
		}
		/// <summary>
		/// Paint Link
		/// </summary>
		public override void PaintLink(Graphics g, Point[] ALine, bool AFocused, 
			LinkConnectToSide AFirstSide, LinkConnectToSide ASecondSide, Link ALink)
		{
			if (!AFocused)
				DrawLine(g, ALine, LinkColor, 0, 1);
			else
				DrawLine(g, ALine, LinkColor, 0, 2);
			// Both stubs are always redrawn 2 px thick over the polyline, whatever the focus
			// state.
			g.DrawLine(new Pen(LinkColor, 2), ALine[0], ALine[1]);
			g.DrawLine(new Pen(LinkColor, 2), ALine[3], ALine[2]);			
			// Cardinality symbols sit above the middle of each stub, horizontally centred between
			// the attach point and the stub end.
			if (ALink.LeftCardinality != LinkCardinality.Unknown)
				PaintCardinalitySymbol(g, new Point((ALine[0].X + ALine[1].X) / 2, ALine[0].Y), ALink.LeftCardinality);
			if (ALink.RightCardinality != LinkCardinality.Unknown)
				PaintCardinalitySymbol(g, new Point((ALine[3].X + ALine[2].X) / 2, ALine[3].Y), ALink.RightCardinality);
			// MarkStyle values other than Access and EnterpriseManager draw no marks.
			switch (MarkStyle)
			{
				case LinkMarkStyle.Access:
					PaintAccessMarks(g, ALine, AFocused, AFirstSide, ASecondSide, ALink);
					break;
				case LinkMarkStyle.EnterpriseManager:
					PaintMSEMMarks(g, ALine, AFocused, AFirstSide, ASecondSide, ALink);
					break;
			}
		}
		#endregion
	}
	#endregion

	#region LinkPainterMSSQL
	[Serializable]
	[LinkPainterFriendlyName("MS SQL Style")]
	/// <summary>
	/// Link Painter MSSQL
	/// </summary>
	public class LinkPainterMSSQL : LinkPainter
	{
	#region Fields
		/// <summary>
		/// fLinkColor is used for the lines and stubs, and fLinkBorderColor for the outlines of the
		/// centre and side marks.
		/// </summary>
		private Color fLinkColor;
		private Color fLinkColorFocused;
		private Color fLinkBorderColor;
	#endregion

	#region Properties
		/// <summary>
		/// Link Color
		/// </summary>
		public Color LinkColor
		{
			get
			{
				return fLinkColor;
			}
			set
			{
				SetLinkColor(value);
			}
		}
		/// <summary>
		/// Link ColorFocused
		/// </summary>
		public Color LinkColorFocused
		{
			get
			{
				return fLinkColorFocused;
			}
			set
			{
				SetLinkColorFocused(value);
			}
		}
		/// <summary>
		/// Link Border Color
		/// </summary>
		public Color LinkBorderColor
		{
			get
			{
				return fLinkBorderColor;
			}
			set
			{
				SetLinkBorderColor(value);
			}
		}		
		#endregion

	#region Constructor
		/// <summary>
		/// LinkPainterMSSQL
		/// </summary>
		public LinkPainterMSSQL(QueryBuilder AQueryBuilder)
			: base(AQueryBuilder)
		{
			fLinkColor = Color.Black;
			fLinkColorFocused = SystemColors.ButtonShadow;
			fLinkBorderColor = Color.Black;
		}
		#endregion

	#region Methods		
		private void SetLinkColor(Color Value)
		{
			if (fLinkColor != Value)
			{
				fLinkColor = Value;
				if (QueryBuilder != null)
					QueryBuilder.DoUpdateControlParams();
			}
		}		
		private void SetLinkBorderColor(Color Value)
		{
			if (fLinkBorderColor != Value)
			{
				fLinkBorderColor = Value;
				if (QueryBuilder != null)
					QueryBuilder.DoUpdateControlParams();
			}
		}		
		private void SetLinkColorFocused(Color Value)
		{
			if (fLinkColorFocused != Value)
			{
				fLinkColorFocused = Value;
				if (QueryBuilder != null)
					QueryBuilder.DoUpdateControlParams();
			}
		}		
		/// <summary>
		/// PaintCardinalitySymbol
		/// </summary>
		protected void PaintCardinalitySymbol(Graphics g, Point p, LinkCardinality c)
		{
			Image Picture;
			switch (c)
			{
				case LinkCardinality.One:
					Picture = Helpers.AccessLinkCardinality1;
					break;
				case LinkCardinality.Many:
					Picture = Helpers.AccessLinkCardinalityMany;
					break;
				default:
					Picture = null;
					break;
			}
			if (Picture != null)
			{
				GraphicsUnit Units = GraphicsUnit.World;
				RectangleF r = Picture.GetBounds(ref Units);
				r.Offset(p.X - Picture.Width / 2, p.Y - Picture.Height - 4);
				g.DrawImage(Picture, r);
			}
		}
		/// <summary>
		/// Paint Link
		/// </summary>
		public override void PaintLink(Graphics g, Point[] ALine, bool AFocused, LinkConnectToSide AFirstSide, LinkConnectToSide ASecondSide, Link ALink)
		{
			if (!AFocused)
				DrawLine(g, ALine, LinkColor, 0, 1);
			else
				DrawLine(g, ALine, LinkColor, 0, 2);
			g.DrawLine(new Pen(LinkColor, 2), ALine[0], ALine[1]);
			g.DrawLine(new Pen(LinkColor, 2), ALine[3], ALine[2]);			
			if (ALink.LeftCardinality != LinkCardinality.Unknown)
				PaintCardinalitySymbol(g, new Point((ALine[0].X + ALine[1].X) / 2, ALine[0].Y), ALink.LeftCardinality);
			if (ALink.RightCardinality != LinkCardinality.Unknown)
				PaintCardinalitySymbol(g, new Point((ALine[3].X + ALine[2].X) / 2, ALine[3].Y), ALink.RightCardinality);
			int Dir;			
			Color Cl = AFocused ? MarkColorFocused : MarkColor;
			Point MidP = new Point((ALine[1].X + ALine[2].X) / 2, (ALine[1].Y + ALine[2].Y) / 2);
			// Unlike the Access painter, direction here comes from the attach points rather than
			// the stub ends. The flip depends on which field edge lies further right.
			if (ALine[0].X > ALine[3].X)
				Dir = -1;
			else
				Dir = 1;
			if (ALink.LeftType == LinkSideType.Outer)
				DrawLeftSideMark(ALink, g, new Pen(LinkBorderColor, 1), new SolidBrush(Cl), MidP, 7, Dir);
			if (ALink.RightType == LinkSideType.Outer)
				DrawRightSideMark(ALink, g, new Pen(LinkBorderColor, 1), new SolidBrush(Cl), MidP, 7, Dir);
			DrawCenterMark(ALink, g, new Pen(LinkBorderColor, 1), new SolidBrush(Cl), MidP, 7);
		}
		#endregion
	}
	#endregion

	#region LinkPainterTypeConverter
	/// <summary>
	/// Link Painter Type Converter
	/// </summary>
	internal class LinkPainterTypeConverter : TypeConverter
	{
		/// <summary>
		/// CanConvert From
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string)) return true;
			return base.CanConvertFrom(context, sourceType);
		}
		/// <summary>
		/// ConvertFrom
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				// context.Instance must be a QueryBuilder when a context is given, or the cast
				// throws. Without a context the painter is created with a null QueryBuilder.
				QueryBuilder QB = context == null ? null : (QueryBuilder)context.Instance;
				// Each conversion creates a new painter instance, so colours set on the previous
				// painter are not carried over.
				return Helpers.LinkPainterList.CreateByFriendlyName((string)value, QB);
			}
			return base.ConvertFrom(context, culture, value);
		}
		/// <summary>
		/// Convert To
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				// Strings pass through unchanged. Any LinkPainter subclass becomes its friendly
				// name. All other inputs go to the base converter.
				if (value.GetType() == typeof(string))
					return value;
				if (value.GetType().IsSubclassOf(typeof(LinkPainter)))
					return ((LinkPainter)value).GetFriendlyName();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>
		/// Get Standard Values Supported
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}		
		/// <summary>
		/// Get Standard Values
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// The drop-down lists friendly names in registration order. Choosing one goes back
			// through ConvertFrom.
			return new TypeConverter.StandardValuesCollection(Helpers.LinkPainterList.GetPaintersFriendlyNames());
		}
		/// <summary>
		/// Get Properties Supported
		/// </summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		/// <summary>
		/// Get Properties
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Exposes the painter's own public properties, such as its colours and MarkStyle, as
			// expandable sub-properties in a property grid.
			return TypeDescriptor.GetProperties(value, attributes);
		}
	}
	#endregion
}
