/*
 * Defines the drawable pieces of a Sankey chart: nodes are filled rectangles, and links are bands
 * joining a vertical span at a source x to a span at a target x. Each class keeps its drawing
 * inputs as read-only properties set once in its constructor. Each answers hit tests through
 * Contains, which returns false while Invisible. Each draws through StiContext inside a matching
 * push and pop of anti-aliased smoothing.
 */
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    #region class StiSankeyNodeGeom
    public class StiSankeyNodeGeom : StiSeriesElementGeom
    {
        #region Properties
        public StiBrush NodeBrush { get; }
        public Color BorderColor { get; }
        public RectangleF NodeRect { get; }
        #endregion

        #region Methods.Hit
        public override bool Contains(float x, float y)
        {
            return Invisible ? false : NodeRect.Contains(x, y);
        }
        #endregion

        #region Methods.Draw
        public override void Draw(StiContext context)
        {
            // With no brush the node draws nothing at all, and its border is skipped too.
            if (NodeBrush == null) return;

            context.PushSmoothingModeToAntiAlias();
            context.FillRectangle(NodeBrush, NodeRect.X, NodeRect.Y, NodeRect.Width, NodeRect.Height, GetInteractionData(), Index);
            // The border is drawn only when its color is not Transparent.
            if (!Color.Transparent.Equals(BorderColor))
                context.DrawRectangle(new StiPenGeom(BorderColor), NodeRect.X, NodeRect.Y, NodeRect.Width, NodeRect.Height);
            context.PopSmoothingMode();
        }
        #endregion

        /// <summary>
        /// The rectangle and brush also go to the base element, so it shares the node's bounds.
        /// </summary>
        public StiSankeyNodeGeom(StiAreaGeom areaGeom, IStiSeries series, double value, int index, 
            StiBrush nodeBrush, Color borderColor, 
            RectangleF nodeRect)
            : base(areaGeom, value, index, series, nodeRect, nodeBrush)
        {
            this.NodeBrush = nodeBrush;
            this.BorderColor = borderColor;
            this.NodeRect = nodeRect;
        }
    }
    #endregion

    #region class StiSankeyLinkGeom
    public class StiSankeyLinkGeom : StiSeriesElementGeom
    {
        #region Properties
        public StiBrush LinkBrush { get; }
        public float SourceX { get; }
        public float SourceTop { get; }
        public float SourceBottom { get; }
        public float TargetX { get; }
        public float TargetTop { get; }
        public float TargetBottom { get; }
        #endregion

        #region Methods.Hit
        /// <summary>
        /// The band edges are interpolated linearly. For example, with SourceX 0, TargetX 100,
        /// SourceTop 10 and TargetTop 50, x = 25 gives t = 0.25 and top = 10 + 40 * 0.25 = 20.
        /// </summary>
        public override bool Contains(float x, float y)
        {
            if (Invisible) return false;
            var left = SourceX < TargetX ? SourceX : TargetX;
            var right = SourceX < TargetX ? TargetX : SourceX;
            if (x < left || x > right) return false;
            var w = right - left;
            // A zero-width link takes t = 0 instead of dividing by zero.
            var t = w == 0f ? 0f : (x - left) / w;
            // When the source lies right of the target, t is flipped so that t = 0 still means the
            // source end.
            if (SourceX > TargetX) t = 1f - t;
            var top = SourceTop + (TargetTop - SourceTop) * t;
            var bottom = SourceBottom + (TargetBottom - SourceBottom) * t;
            return y >= top && y <= bottom;
        }
        #endregion

        #region Methods.Draw
        /// <summary>
        /// Each Bezier has both control points at the horizontal midpoint, at the end heights, so
        /// the band leaves and meets both ends horizontally. The four segments run along the top to
        /// the target, down, back along the bottom and up, which closes the outline.
        /// </summary>
        private List<StiSegmentGeom> BuildPath()
        {
            var midX = (SourceX + TargetX) / 2f;
            return new List<StiSegmentGeom>
            {
                new StiBezierSegmentGeom(
                    new PointF(SourceX, SourceTop), new PointF(midX, SourceTop),
                    new PointF(midX, TargetTop), new PointF(TargetX, TargetTop)),
                new StiLineSegmentGeom(new PointF(TargetX, TargetTop), new PointF(TargetX, TargetBottom)),
                new StiBezierSegmentGeom(
                    new PointF(TargetX, TargetBottom), new PointF(midX, TargetBottom),
                    new PointF(midX, SourceBottom), new PointF(SourceX, SourceBottom)),
                new StiLineSegmentGeom(new PointF(SourceX, SourceBottom), new PointF(SourceX, SourceTop))
            };
        }

        public override void Draw(StiContext context)
        {
            if (LinkBrush == null) return;

            var segs = BuildPath();
            context.PushSmoothingModeToAntiAlias();
            // The path is built once and reused, so the hover overlay covers exactly the same
            // shape.
            context.FillPath(LinkBrush, segs, StiPathGeom.GetBoundsState, this, GetInteractionData(), Index, GetToolTip());

            if (this.IsMouseOver)
                context.FillPath(StiMouseOverHelper.GetMouseOverBrush(), segs, StiPathGeom.GetBoundsState, null, null, -1, null);

            context.PopSmoothingMode();
        }
        #endregion

        /// <summary>
        /// The bounds given to the base span the smaller to the larger x, from the smaller top down
        /// to the larger bottom.
        /// </summary>
        public StiSankeyLinkGeom(StiAreaGeom areaGeom, IStiSeries series, double value, int index, 
            StiBrush linkBrush,
            float sourceX, float sourceTop, float sourceBottom,
            float targetX, float targetTop, float targetBottom)
            : base(areaGeom, value, index, series, 
                  RectangleF.FromLTRB(sourceX < targetX ? sourceX : targetX, sourceTop < targetTop ? sourceTop : targetTop, sourceX < targetX ? targetX : sourceX, sourceBottom > targetBottom ? sourceBottom : targetBottom), 
                  linkBrush)
        {
            this.LinkBrush = linkBrush;
            this.SourceX = sourceX;
            this.SourceTop = sourceTop;
            this.SourceBottom = sourceBottom;
            this.TargetX = targetX;
            this.TargetTop = targetTop;
            this.TargetBottom = targetBottom;
        }
    }
    #endregion
}
