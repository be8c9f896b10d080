/*
 * Draws a Sankey diagram from the first series, treating each data point as a link from its
 * argument node to its target node, weighted by its value. RenderSeries first collects nodes and
 * links, then gives each node a column by longest path, sizes it by its larger flow, and picks one
 * vertical scale that fits every column. It then lays out node rectangles and adds link geoms,
 * node geoms and optional label geoms to the area geom's children. The two private brush helpers
 * color nodes by node index through the chart style, and links take their color from their source
 * node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Chart
{
    public class StiSankeySeriesCoreXF : StiSeriesCoreXF
    {
        #region IStiBaseCoreXF
        public override string LocalizedName => StiLocalization.Get("Chart", "Sankey");
        #endregion

        public override void RenderSeries(StiContext context, RectangleF rect, StiAreaGeom geom, IStiSeries[] seriesArray)
        {
            // Only the first series in the array is rendered; any others are ignored.
            var series = seriesArray != null && seriesArray.Length > 0 ? seriesArray[0] as IStiSankeySeries : null;
            if (series is null || geom is null) return;

            var arguments = ((IStiSeries)series).Arguments;
            var targets = series.Targets;
            var values = ((IStiSeries)series).Values;
            if (arguments is null || targets is null || values is null) return;

            // Arrays of different lengths are cut to the shortest one, so any extra arguments,
            // targets or values are ignored.
            int pointCount = Math.Min(arguments.Length, Math.Min(targets.Length, values.Length));
            if (pointCount == 0) return;

            var nodeNames = new List<string>();
            var nodeIndex = new Dictionary<string, int>();

            var linkSources = new List<int>();
            var linkTargets = new List<int>();
            var linkValues = new List<double>();
            var linkPointIndexes = new List<int>();

            for (int index = 0; index < pointCount; index++)
            {
                string from = arguments[index] != null ? arguments[index].ToString() : null;
                string to = targets[index] != null ? targets[index].ToString() : null;
                double value = values[index] ?? 0;
                // Skipped points still keep their original index through linkPointIndexes, so
                // brushes and interaction refer to the data point and not to the link's position.
                if (string.IsNullOrEmpty(from) || string.IsNullOrEmpty(to) || value <= 0) continue;

                // Nodes are numbered in order of first appearance, so points A→B and B→C give A=0,
                // B=1 and C=2.
                linkSources.Add(GetNodeIndex(nodeNames, nodeIndex, from));
                linkTargets.Add(GetNodeIndex(nodeNames, nodeIndex, to));
                linkValues.Add(value);
                linkPointIndexes.Add(index);
            }

            int linkCount = linkValues.Count;
            if (linkCount == 0) return;

            int nodeCount = nodeNames.Count;

            var nodePointIndexes = new int[nodeCount];
            for (int index = 0; index < nodeCount; index++)
            {
                nodePointIndexes[index] = -1;
            }

            // The loop runs in reverse so the earliest link wins. The source pass runs second, so
            // a node's first outgoing link overrides its incoming one: with A→B (point 0) and B→C
            // (point 1), B gets point 1.
            for (int index = linkCount - 1; index >= 0; index--)
            {
                nodePointIndexes[linkTargets[index]] = linkPointIndexes[index];
            }

            for (int index = linkCount - 1; index >= 0; index--)
            {
                nodePointIndexes[linkSources[index]] = linkPointIndexes[index];
            }

            var nodeLevel = new int[nodeCount];
            // Each pass pushes a target to one past its source, which converges to the longest
            // path from a node with no incoming link. For A→B, B→C and A→C, C ends at level 2. The
            // outer loop is capped at nodeCount passes, so it stops even if the links form a
            // cycle.
            for (int iter = 0; iter < nodeCount; iter++)
            {
                bool changed = false;
                for (int link = 0; link < linkCount; link++)
                {
                    if (nodeLevel[linkTargets[link]] < nodeLevel[linkSources[link]] + 1)
                    {
                        nodeLevel[linkTargets[link]] = nodeLevel[linkSources[link]] + 1;
                        changed = true;
                    }
                }

                if (!changed) break;
            }

            int maxLevel = 0;
            for (int index = 0; index < nodeCount; index++)
            {
                if (nodeLevel[index] > maxLevel) maxLevel = nodeLevel[index];
            }

            var nodeInFlow = new double[nodeCount];
            var nodeOutFlow = new double[nodeCount];
            for (int link = 0; link < linkCount; link++)
            {
                nodeOutFlow[linkSources[link]] += linkValues[link];
                nodeInFlow[linkTargets[link]] += linkValues[link];
            }

            var nodeSize = new double[nodeCount];
            for (int index = 0; index < nodeCount; index++)
            {
                // A node is as tall as its larger flow, for example 10 when it has inflow 10 and
                // outflow 6, so every link stacked on either side fits inside it.
                nodeSize[index] = Math.Max(nodeInFlow[index], nodeOutFlow[index]);
            }

            var columns = new List<List<int>>();
            for (int index = 0; index <= maxLevel; index++)
            {
                columns.Add(new List<int>());
            }

            for (int index = 0; index < nodeCount; index++)
            {
                columns[nodeLevel[index]].Add(index);
            }

            // This value is used below as the vertical gap between nodes in a column.
            float nodeThickness = 8 * context.Options.Zoom;
            float nodeWidth = 14 * context.Options.Zoom;
            float margin = rect.Width * 0.04f;
            // The last column's right edge lands at rect.Width minus margin. With width 500 and
            // zoom 1, margin is 20, the span is 446, and with maxLevel 2 the step is 223.
            float columnSpan = rect.Width - 2 * margin - nodeWidth;
            float columnStep = maxLevel > 0 ? columnSpan / maxLevel : 0;

            // The smallest fit ratio over all columns wins, so the fullest column fills the height
            // exactly. With height 300, three nodes totalling 100 and an 8-unit gap, available is
            // 284 and the scale is 2.84.
            double scale = double.MaxValue;
            foreach (var column in columns)
            {
                if (column.Count == 0) continue;
                double totalSize = 0;
                foreach (int node in column) totalSize += nodeSize[node];
                float available = rect.Height - (column.Count - 1) * nodeThickness;
                if (totalSize > 0 && available > 0)
                {
                    scale = Math.Min(scale, available / totalSize);
                }
            }

            // This returns when no column had positive room or a positive total, which leaves the
            // scale unset.
            if (scale == double.MaxValue || scale <= 0) return;

            var nodeRects = new RectangleF[nodeCount];
            foreach (var column in columns)
            {
                if (column.Count == 0) continue;
                double totalSize = 0;
                foreach (int node in column) totalSize += nodeSize[node];
                float contentHeight = (float)(totalSize * scale) + (column.Count - 1) * nodeThickness;
                // Each column is centred vertically. Coordinates are relative to rect, as is the
                // margin used for x.
                float y = (rect.Height - contentHeight) / 2;
                // Every node in a column shares one level, so the first node's level gives the x
                // of the whole column.
                float x = margin + nodeLevel[column[0]] * columnStep;
                foreach (int node in column)
                {
                    float height = (float)(nodeSize[node] * scale);
                    nodeRects[node] = new RectangleF(x, y, nodeWidth, height);
                    y += height + nodeThickness;
                }
            }

            geom.CreateChildGeoms();

            // The running offsets stack links down a node's right edge as source and down its left
            // edge as target, in link order. Each link is value*scale thick, so the stack never
            // exceeds the node height.
            var sourceOffset = new float[nodeCount];
            var targetOffset = new float[nodeCount];
            var opacity = series.LinkOpacity;
            // Opacity is clamped to 0–100 and then mapped to an alpha of 0–255, so 50 gives 127.
            if (opacity < 0) opacity = 0;
            if (opacity > 100) opacity = 100;

            for (int link = 0; link < linkCount; link++)
            {
                int sourceNode = linkSources[link];
                int targetNode = linkTargets[link];
                float thickness = (float)(linkValues[link] * scale);

                var sourceRect = nodeRects[sourceNode];
                var targetRect = nodeRects[targetNode];
                float y1 = sourceRect.Y + sourceOffset[sourceNode];
                sourceOffset[sourceNode] += thickness;
                float y2 = targetRect.Y + targetOffset[targetNode];
                targetOffset[targetNode] += thickness;

                // The link starts from its source node's style brush, which ProcessSeriesBrushes
                // may override per data point.
                var linkBrush = ((IStiSeries)series).ProcessSeriesBrushes(linkPointIndexes[link], GetNodeBrush(series, sourceNode, nodeCount));
                var linkColor = StiBrush.ToColor(linkBrush);
                var brush = new StiSolidBrush(Color.FromArgb((int)(255 * opacity / 100f), linkColor));

                var linkGeom = new StiSankeyLinkGeom(geom, series, linkValues[link], linkPointIndexes[link], brush,
                    sourceRect.Right, y1, y1 + thickness, targetRect.Left, y2, y2 + thickness)
                {
                    Interaction = new StiSeriesInteractionData(geom.Area, (IStiSeries)series, linkPointIndexes[link])
                };
                geom.ChildGeoms.Add(linkGeom);
            }

            for (int index = 0; index < nodeCount; index++)
            {
                var nodeBrush = GetNodeBrush(series, index, nodeCount);
                var borderColor = GetNodeBorderColor(series, index, nodeCount);

                // Node interaction uses the representative point chosen above, which can be -1 for
                // a node that no link set.
                var nodeGeom = new StiSankeyNodeGeom(geom, series, nodeSize[index], index, nodeBrush, borderColor, nodeRects[index])
                {
                    Interaction = new StiSeriesInteractionData(geom.Area, (IStiSeries)series, nodePointIndexes[index])
                };
                geom.ChildGeoms.Add(nodeGeom);
            }

            // Each label receives the node size as its value and the node name as its argument
            // text.
            if (((IStiSeries)series).Chart.SeriesLabels is StiSeriesLabels labels && labels.Visible && labels is not StiNoneLabels)
            {
                for (int index = 0; index < nodeCount; index++)
                {
                    var labelText = labels.Core.GetLabelText((IStiSeries)series, nodeSize[index], nodeNames[index], null, ((IStiSeries)series).CoreTitle, false);
                    if (string.IsNullOrEmpty(labelText)) continue;

                    // This is false when there is only one column (maxLevel 0).
                    bool isLastColumn = nodeLevel[index] == maxLevel && maxLevel > 0;
                    geom.ChildGeoms.Add(new StiSankeyLabelGeom(series, nodeRects[index], labelText, isLastColumn));
                }
            }
        }

        /// <summary>
        /// Returns the existing index for a known name, or appends the name and returns the new
        /// index; nodeNames and nodeIndex stay in step.
        /// </summary>
        private int GetNodeIndex(List<string> nodeNames, Dictionary<string, int> nodeIndex, string name)
        {
            if (!nodeIndex.TryGetValue(name, out int index))
            {
                index = nodeNames.Count;
                nodeNames.Add(name);
                nodeIndex[name] = index;
            }
            return index;
        }

        /// <summary>
        /// When the series allows style brushes, the node index picks a color from the chart style,
        /// or from a default style core when the chart or its style is missing. It returns
        /// series.Brush if the style yields no brush.
        /// </summary>
        private StiBrush GetNodeBrush(IStiSankeySeries series, int nodeIndex, int nodeCount)
        {
            if (!series.AllowApplyBrush) return series.Brush;

            var chart = ((IStiSeries)series).Chart as StiChart;
            StiStyleCoreXF styleCore = chart != null && chart.Style != null ? chart.Style.Core : new StiStyleCoreXF29();
            var color = styleCore.GetColorByIndex(nodeIndex, nodeCount, SeriesColors);
            var styleBrush = styleCore.GetColumnBrush(color);

            return styleBrush ?? series.Brush;
        }

        /// <summary>
        /// This mirrors GetNodeBrush for border color, but it has no fallback when the style
        /// returns a color.
        /// </summary>
        private Color GetNodeBorderColor(IStiSankeySeries series, int nodeIndex, int nodeCount)
        {
            if (!series.AllowApplyBorderColor) return series.BorderColor;

            var chart = ((IStiSeries)series).Chart as StiChart;
            StiStyleCoreXF styleCore = chart != null && chart.Style != null ? chart.Style.Core : new StiStyleCoreXF29();
            var color = styleCore.GetColorByIndex(nodeIndex, nodeCount, SeriesColors);

            return styleCore.GetColumnBorder(color);
        }

        public StiSankeySeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
