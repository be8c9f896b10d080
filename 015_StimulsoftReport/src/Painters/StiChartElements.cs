/*
 * Defines a drawing API for chart painters that is independent of the rendering backend, and picks
 * the backend implementation at run time from the kind of drawing context the caller holds.
 * Painters call Get once with their context, then pass the same context to every drawing,
 * measuring and state call on the returned object. A GDI+ Graphics context resolves to the
 * in-process GDI implementation. Any other context is served by an implementation found by
 * reflection in a separate WPF report assembly. State calls come in pairs: a Push or Save call
 * returns or takes the value that its matching Pop or Restore call needs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Each member takes the drawing context as a plain object, so one set of chart painting code
    /// can target different graphics libraries without referencing their types.
    /// </summary>
    public abstract class StiChartElements
    {
        #region Methods
        public abstract SizeF MeasureString(object context, string text, Font font);

        public abstract SizeF MeasureString(object context, string text, Font font, int width, StringFormat sf);

        public abstract void DrawString(object context, string text, Font font, StiBrush brush, Rectangle rect, StringFormat sf);

        public abstract void DrawString(object context, string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf);

        /// <summary>
        /// Unlike the overloads below, this one takes no rotation mode; the GDI implementation
        /// fills it in as CenterCenter.
        /// </summary>
        public abstract RectangleF MeasureRotatedString(object context, string text, Font font, RectangleF rect, StringFormat sf, float angle);

        public abstract RectangleF MeasureRotatedString(object context, string text, Font font, RectangleF rect, StringFormat sf, StiRotationMode mode, float angle);

        public abstract RectangleF MeasureRotatedString(object context, string text, Font font, PointF point, StringFormat sf, StiRotationMode mode, float angle, int maximalWidth);

        public abstract RectangleF MeasureRotatedString(object context, string text, Font font, PointF point, StringFormat sf, StiRotationMode mode, float angle);

        /// <summary>
        /// The shadow drawing itself is done by the given shadow helper, which gets the context's
        /// graphics and the area to shade.
        /// </summary>
        public abstract void DrawShadow(object context, StiShadowGraphics sg, RectangleF rect, float radius);

        public abstract void DrawRotatedString(object context, string text, Font font, StiBrush brush, Rectangle rect, StringFormat sf, float angle, bool antialiasing);

        public abstract void DrawRotatedString(object context, string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, float angle, bool antialiasing);

        public abstract void DrawRotatedString(object context, string text, Font font, StiBrush brush, PointF pos, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing);

        public abstract void DrawRotatedString(object context, string text, Font font, StiBrush brush, Rectangle rect, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing);

        public abstract void DrawRotatedString(object context, string text, Font font, StiBrush brush, Rectangle rect, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing, int maximalWidth);

        public abstract void DrawRotatedString(object context, string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing, int maximalWidth);

        public abstract void DrawRotatedString(object context, string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing);

        public abstract void DrawRotatedString(object context, string text, Font font, StiBrush brush, PointF pos, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing, int maximalWidth);

        public abstract void DrawCachedShadow(object context, Rectangle rect, StiShadowSides sides, bool isPrinting);

        public abstract void DrawCachedShadow(object context, RectangleF rect, StiShadowSides sides, bool isPrinting);

        /// <summary>
        /// Returns an opaque value that must be handed back unchanged to PopClip on the same
        /// context.
        /// </summary>
        public abstract object PushClip(object context, Rectangle rect);

        public abstract object PushClip(object context, RectangleF rect);

        public abstract void PopClip(object context, object value);

        /// <summary>
        /// The matching Pop call also takes coordinates; in the GDI implementation it applies them
        /// as a further translation, so undoing a push of (x, y) means popping with (-x, -y).
        /// </summary>
        public abstract void PushTranslateTransform(object context, float x, float y);

        public abstract void PopTranslateTransform(object context, float x, float y);

        /// <summary>
        /// Same pairing rule as the translation pair: PopRotateTransform applies its angle as a new
        /// rotation, so a push of 30 is undone by a pop of -30.
        /// </summary>
        public abstract void PushRotateTransform(object context, float angle);

        public abstract void PopRotateTransform(object context, float angle);

        public abstract void DrawLine(object context, Pen pen, float x1, float y1, float x2, float y2);

        public abstract void DrawLines(object context, Pen pen, PointF[] points);

        public abstract void DrawRectangle(object context, Pen pen, Rectangle rect);

        public abstract void DrawRectangle(object context, Pen pen, int x, int y, int width, int height);

        public abstract void DrawRectangle(object context, Pen pen, float x, float y, float width, float height);

        public abstract void DrawEllipse(object context, Pen pen, float x, float y, float width, float height);

        public abstract void DrawEllipse(object context, Pen pen, RectangleF rect);

        public abstract void FillEllipse(object context, StiBrush brush, float x, float y, float width, float height);

        public abstract void FillEllipse(object context, StiBrush brush, RectangleF rect);

        public abstract void DrawPath(object context, Pen pen, GraphicsPath path);

        public abstract void FillPath(object context, StiBrush brush, GraphicsPath path, RectangleF rect);

        public abstract void DrawCurve(object context, Pen pen, PointF[] points, float tension);

        public abstract void FillRectangle(object context, StiBrush brush, Rectangle rect);

        public abstract void FillRectangle(object context, StiBrush brush, RectangleF rect);

        public abstract void FillRectangle(object context, StiBrush brush, int x, int y, int width, int height);

        /// <summary>
        /// The returned object is backend specific and is only meaningful when passed back to
        /// RestoreState on the same context.
        /// </summary>
        public abstract object SaveState(object context);

        public abstract void RestoreState(object context, object value);

        public abstract object SaveTransform(object context);

        public abstract void RestoreTransform(object context, object value);

        public abstract void ResetClip(object context);

        /// <summary>
        /// Smoothing and text hint values travel as object so the backend can use its own
        /// enumeration; values from one backend cannot be passed to another.
        /// </summary>
        public abstract object GetSmoothingMode(object context);

        public abstract void SetSmoothingMode(object context, object value);

        public abstract void SetSmoothingModeToAntiAlias(object context);

        public abstract void SetSmoothingModeToDefault(object context);

        public abstract object GetTextRenderingHint(object context);

        public abstract void SetTextRenderingHint(object context, object value);

        public abstract void SetTextRenderingHintToAntiAlias(object context);

        /// <summary>
        /// Maps a context to its backend. Any context that is not a Graphics, null included, goes
        /// down the reflection path.
        /// </summary>
        public static StiChartElements Get(object context)
        {
            // GDI+ contexts share one cached instance rather than building a new painter per call.
            if (context is Graphics)
                return StiGdiChartElements.GetInstance();

            // The type is resolved by its full assembly-qualified name, so the assembly must be
            // loadable with exactly that identity; Type.GetType returns null rather than throwing
            // when it is not.
            Type type = Type.GetType("Stimulsoft.Report.Painters.StiWpfChartElements, Stimulsoft.Report.Wpf, Version=2010.2.708.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a");
            if (type == null) throw new Exception("Assembly 'Stimulsoft.Report.Wpf' is not found!");

            // The WPF type is expected to expose a public static parameterless GetInstance,
            // mirroring the GDI class.
            MethodInfo method = type.GetMethod("GetInstance", BindingFlags.Static | BindingFlags.InvokeMethod | BindingFlags.Public);
            // The 'as' cast yields null instead of throwing if the invoked method returns
            // something that is not a StiChartElements.
            return method.Invoke(null, new object[0]) as StiChartElements;
        }
        #endregion
    }
}
