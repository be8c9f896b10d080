/*
 * Shows a dashboard region map element as a WinForms control. The user can pan by dragging with
 * the left button, zoom with the wheel or with three optional buttons, and hover or click regions.
 * Mouse positions become region keys through a lazily built interaction container. That lookup
 * uses the zoom and move offset held in the element's shared zoom state from
 * StiRegionMapZoomHelper. Hovering updates tooltips, the hyperlink cursor and the atom's
 * MouseOverMapKey highlight, and clicks run the element's configured OnClick action. Selected
 * regions live in the atom's CheckedMapKeys list, which starts from the element's UserFilters and
 * is written back as include rules on the key column whenever it changes.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Painters.Context.Animation;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Dashboard.Viewer.Controls.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Maps;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Elements.RegionMap
{
	/// <summary>
	/// Kept out of the designer toolbox; the control draws through the inherited Atom, which it
	/// reads as a StiRegionMapAtom.
	/// </summary>
	[ToolboxItem(false)]
    public class StiRegionMapElementControl : StiAtomElementControl
	{
        #region Methods.override
        /// <summary>
        /// WinForms raises Click before MouseUp, so OnClick still sees the move count from this
        /// press before it is cleared here; the empty Point marks that no drag is in progress.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.moveCount = 0;
            this.lastUpPoint = new Point();
        }

        /// <summary>
        /// Starts a new press: the cursor in client coordinates becomes the drag anchor, and the
        /// move counter starts again from zero.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.moveCount = 0;
            this.lastUpPoint = PointToClient(Cursor.Position);
        }

        /// <summary>
        /// Handles both panning, while the left button is held, and hover detection for every move
        /// over the control.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (RegionMapAtom == null)
                return;

            // The container is built only once, on first need; the click handlers reuse it.
            InitInteractionContainer();

            var position = PointToClient(Cursor.Position);
            var zoomState = StiRegionMapZoomHelper.Get(RegionMapElement);
            // Hit testing uses the zoom the map was last drawn with plus the current offset, so
            // the key matches what is on screen; it is null when the cursor is over no region.
            var key = interactionContainer?.GetKeyByPosition(position, zoomState.LastDrawingZoom, zoomState.MoveOffset, new RectangleD(0, 0, Width, Height));

            if (e.Button == MouseButtons.Left)
            {
                // OnClick reads this count to tell a drag from a plain click.
                this.moveCount++;
                // A zeroed anchor left by OnMouseUp means no press was recorded, so this move only
                // sets the anchor below.
                if (lastUpPoint.X != 0 && lastUpPoint.Y != 0)
                {
                    int point1;
                    int point2;

                    // The offset is kept in map units, so the mouse delta is divided by the zoom.
                    // Example: zoom 2, offset X 10, mouse 30 px right of the anchor gives 10 + 15
                    // = 25. The int cast truncates, so a 1 px move at zoom 2 adds nothing.
                    if(zoomState.Zoom == 1)
                    {
                        point1 = zoomState.MoveOffset.X + position.X - this.lastUpPoint.X;
                        point2 = zoomState.MoveOffset.Y + position.Y - this.lastUpPoint.Y;
                    }
                    else
                    {
                        point1 = zoomState.MoveOffset.X + (int)((position.X - this.lastUpPoint.X) / zoomState.Zoom);
                        point2 = zoomState.MoveOffset.Y + (int)((position.Y - this.lastUpPoint.Y) / zoomState.Zoom);
                    }

                    zoomState.MoveOffset = new Point(point1, point2);

                    Refresh();
                }
                // The anchor advances on every event, so each delta covers only the latest step of
                // the drag.
                this.lastUpPoint = position;
            }


            // Same region as the previous move, or still none: nothing to update, which also keeps
            // tooltips from being rebuilt on every pixel.
            if (RegionMapAtom.MouseOverMapKey == key)
                return;
            
            // Only the ShowToolTip hover path sets the key again, so under other hover modes no
            // region stays highlighted.
            RegionMapAtom.MouseOverMapKey = null;

            if (key == null)
            {
                Refresh();
                HideToolTips();
            }
            else
            {
                // Several settings may apply together: an OpenHyperlink click only changes the
                // cursor here, and a ShowHyperlink hover shows the link as a tooltip.
                var interaction = RegionMapElement.DashboardInteraction;
                if (interaction.OnHover == StiInteractionOnHover.ShowToolTip)
                    OnMouseMoveOnHover_ShowToolTip(key, interaction);

                if (interaction.OnClick == StiInteractionOnClick.OpenHyperlink)
                    OnMouseMoveOnClick_OpenHyperlink(key);

                if (interaction.OnHover == StiInteractionOnHover.ShowHyperlink)
                    OnMouseMoveOnClick_ShowHyperlink(key);
            }
        }

        /// <summary>
        /// One wheel notch (delta 120) changes the zoom by 0.05, so two notches equal one press of
        /// a zoom button.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ChangeZoom(e.Delta / 120f * 0.05f);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            HideToolTips();
        }

        /// <summary>
        /// A press with more than four move events counts as a drag, and no click action runs; the
        /// counter is reset for the next press.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if(moveCount > 4)
            {
                this.moveCount = 0;
                return;
            }
            
            var interaction = RegionMapElement.DashboardInteraction;

            // OnClick values not listed here are ignored.
            switch (interaction.OnClick)
            {
                case StiInteractionOnClick.ApplyFilter:
                    OnClick_ApplyFilter();
                    break;

                case StiInteractionOnClick.OpenHyperlink:
                    OnClick_OpenHyperlink();
                    break;

                case StiInteractionOnClick.ShowDashboard:
                    OnClick_ShowDashboard();
                    break;

                case StiInteractionOnClick.DrillDown:
                    OnClick_DrillDown();
                    break;
            }
        }

        /// <summary>
        /// Runs only when the zoom panel exists. The three buttons are stacked at scaled X 10 and
        /// centred vertically; the block is three button heights plus 8 scaled px for two 4 px
        /// gaps. Example at scale 1 with 24 px buttons: block 80, control 200 high gives tops 60,
        /// 88 and 116. If the block does not fit, all three buttons are hidden.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (buttonZoomPlus != null)
            {
                int height = buttonZoomPlus.Height * 3 + StiScaleUI.XXI(8);
                int top = (Height - height) / 2;
                if (top < 0)
                {
                    buttonZoomPlus.Visible = false;
                    buttonZoomMinus.Visible = false;
                    buttonZoomReset.Visible = false;
                    return;
                }
                
                buttonZoomPlus.Left = StiScaleUI.XXI(10);
                buttonZoomMinus.Left = StiScaleUI.XXI(10);
                buttonZoomReset.Left = StiScaleUI.XXI(10);

                buttonZoomPlus.Top = top;
                top += buttonZoomPlus.Height + StiScaleUI.XXI(4);

                buttonZoomMinus.Top = top;
                top += buttonZoomPlus.Height + StiScaleUI.XXI(4);

                buttonZoomReset.Top = top;

                buttonZoomPlus.Visible = true;
                buttonZoomMinus.Visible = true;
                buttonZoomReset.Visible = true;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Resumes the animation engine after each paint so animated frames keep coming.
            this.AnimationEngine?.Continue();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Cached "DataSourceName.ColumnName" of the column behind the key meter's expression. It
        /// is null when there is no key meter or the column has no data source. RefreshChild clears
        /// the cache, and OnClick_ApplyFilter needs a non-null value before it filters.
        /// </summary>
        public string ColumnPath
        {
            get
            {
                if (columnPath != null)
                    return columnPath;

                if (this.RegionMapElement.KeyMeter == null)
                    return null;

                var dataColumn = StiDataExpressionHelper.GetDataColumnFromExpression(Element.Page as Stimulsoft.Dashboard.Components.StiDashboard, ((StiMeter)this.RegionMapElement.KeyMeter).Expression) as StiDataColumn;
                if (dataColumn?.DataSource == null)
                    return null;

                columnPath = dataColumn.DataSource.Name + "." + dataColumn.Name;
                return columnPath;
            }
        }

        protected StiRegionMapAtom RegionMapAtom => Atom as StiRegionMapAtom;

        protected StiRegionMapElement RegionMapElement => Element as StiRegionMapElement;

        /// <summary>
        /// Null when the element is not a region map element or its interaction is not a
        /// StiDashboardInteraction.
        /// </summary>
        protected StiDashboardInteraction Interaction =>  RegionMapElement?.DashboardInteraction as StiDashboardInteraction;
        #endregion

        #region Methods
        /// <summary>
        /// The engine reports every animated component; only frames for this control's element
        /// trigger a repaint.
        /// </summary>
        private void AnimationEngine_Animation(StiComponent component)
        {
            if (RegionMapAtom.Element == component)
                this.Invalidate();
        }

        /// <summary>
        /// Adds the step to the shared zoom and clamps the result to the range minZoom (0.2) to 5.
        /// Example: 4.95 + 0.1 becomes 5, and the plus button is disabled. When clamping leaves the
        /// zoom unchanged, nothing is repainted. Panning and hit testing read the stored zoom.
        /// </summary>
        private void ChangeZoom(float value)
        {
            var zoomState = StiRegionMapZoomHelper.Get(this.RegionMapElement);

            var zoom = zoomState.Zoom + value;
            if (zoom > 5)
                zoom = 5;
            if (zoom < minZoom)
                zoom = minZoom;
            
            if (zoomState.Zoom != zoom)
            {
                if (buttonZoomPlus != null)
                {
                    buttonZoomPlus.Enabled = zoom < 5;
                    buttonZoomMinus.Enabled = zoom > minZoom;
                }

                zoomState.Zoom = zoom;
                Refresh();
            }
        }

        /// <summary>
        /// Named values for tooltip, hyperlink and drill-down parameter expressions: "Ident" is the
        /// region's display name, and a null Value becomes an empty string.
        /// </summary>
        private Dictionary<string, object> GetConstants(StiMapData data)
        {
            return new Dictionary<string, object> {
                { "Ident", GetToolTipIdent(data) },
                { "Value", data.Value ?? "" }
            };
        }

        private string GetToolTip(StiMapData data)
        {
            IStiDashboardInteraction interaction = RegionMapElement.DashboardInteraction;
            var constants = GetConstants(data);

            // Evaluates the element's tooltip expression against this element with the region
            // constants.
            return StiReportParser.Parse(interaction.ToolTip, Element, false, constants);
        }

        /// <summary>
        /// Returns null for a blank hyperlink expression, so callers treat a missing link and a
        /// blank result the same way.
        /// </summary>
        private string GetHyperlink(StiMapData data)
        {
            IStiDashboardInteraction interaction = RegionMapElement.DashboardInteraction;
            if (string.IsNullOrWhiteSpace(interaction.Hyperlink))
                return null;

            var constants = GetConstants(data);

            return StiReportParser.Parse(interaction.Hyperlink, Element, false, constants);
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            // The current selection is copied before the base refresh and appended to the atom's
            // list afterwards; a null list is replaced by an empty one first.
            var interactions = GetInteractiveCheckedState();

            base.RefreshChild(dataTable);

            if (RegionMapAtom.CheckedMapKeys == null)
                RegionMapAtom.CheckedMapKeys = new List<string>();
            
            if (interactions != null)
                RegionMapAtom.CheckedMapKeys.AddRange(interactions);

            this.AnimationEngine?.Start();

            // Clearing the cache makes the next ColumnPath read follow a key meter that may have
            // changed.
            columnPath = null;
        }

        /// <summary>
        /// Skips drawing while the progress indicator is active or no atom exists, and a
        /// file-sourced map waits until it is initialized. The atom is stretched over the whole
        /// client area on every paint.
        /// </summary>
        public override void PaintAtom(Graphics g)
        {
            if (IsActiveProgress || Atom == null)
                return;

            if (!IsInitialized && RegionMapElement.DataFrom == StiMapSource.File)
                return;

            Atom.Location = new RectangleD(0, 0, Width, Height);
            Atom.Paint(g);            
        }

        /// <summary>
        /// Uses the region's Name when present, otherwise its Key.
        /// </summary>
        private static string GetToolTipIdent(StiMapData data) => string.IsNullOrEmpty(data.Name) ? data.Key : data.Name;

        /// <summary>
        /// Hides all three tooltips and clears the hover key so the region loses its highlight on
        /// the next paint.
        /// </summary>
        private void HideToolTips()
        {
            toolTipMain?.Hide(this);
            toolTipMain?.Dispose();

            toolTipHtml?.Hide(this);

            toolTipHyperlink?.Hide(this);

            RegionMapAtom.MouseOverMapKey = null;
        }

        /// <summary>
        /// Returns null unless ShowValue is on and the region has a value. Numeric text is
        /// formatted with ValueFormat; other text is shown as is.
        /// </summary>
        private string GetToolTipValueText(StiMapData data)
        {
            if (RegionMapElement.ShowValue && !string.IsNullOrEmpty(data.Value))
            {
                string str = null;
                double result;
                if (double.TryParse(data.Value, out result))
                {
                    // With ShowZeros off, a zero gets no formatting and falls back to the raw text
                    // below.
                    if (result == 0 && !RegionMapElement.ShowZeros)
                        str = null;
                    else
                    {
                        // The report culture is applied to the current thread only for the format
                        // call and restored in finally. A bad culture name or a format error
                        // leaves str null, which falls back to the raw value.
                        if (!string.IsNullOrWhiteSpace(this.RegionMapElement.Report.Culture))
                        {
                            var oldCulture = Thread.CurrentThread.CurrentCulture;
                            try
                            {
                                Thread.CurrentThread.CurrentCulture = new CultureInfo(this.RegionMapElement.Report.Culture);

                                str = RegionMapElement.ValueFormat.Format(result);
                            }
                            catch
                            {
                            }
                            finally
                            {
                                Thread.CurrentThread.CurrentCulture = oldCulture;
                            }
                        }
                        else 
                            str = RegionMapElement.ValueFormat.Format(result);
                    }
                }
                else
                    str = data.Value;

                if (str == null)
                    str = data.Value;

                // The label comes from a localized string with its colons removed, followed by " =
                // " and the value text.
                return Loc.Get("FormFormatEditor", "BooleanValue").Replace(":", string.Empty) + " = " + str;
            }
            return null;
        }

        private string GetToolTipTotalText(StiMapData data)
        {
            // Only total-value map types show a total. It sums every numeric value in the hovered
            // region's Group and skips non-numeric values; for example "10", "abc" and "5.5" give
            // 15.5, formatted in abbreviated form with the report culture.
            if (RegionMapElement.MapType == StiMapType.TotalValue || RegionMapElement.MapType == StiMapType.AreaAndTotalValue)
            {
                var data1 = RegionMapAtom.Context?.MapData.Where(x => x.Group == data.Group && x.Value != null);
                double sum = 0;
                foreach (StiMapData mapData in data1)
                {
                    if (double.TryParse(mapData.Value, out double value))
                    {
                        sum += value;
                    }
                }

                var str = StiAbbreviationNumberFormatHelper.Format(sum, this.RegionMapElement.Report?.Culture);
                return StiLocalization.Get("PropertyMain", "Total") + " = " + str;
            }

            return null;
        }

        public override void RefreshStatus(bool checkProgressStatus)
        {
            base.RefreshStatus(checkProgressStatus);

            // The constructor already started the engine, so the first call only clears the flag;
            // later calls restart a stopped engine and repaint.
            if (this.AnimationEngine != null && !this.AnimationEngine.IsRunning(null) && !firstAnimation)
            {
                this.AnimationEngine.Start();
                this.Invalidate();
            }

            firstAnimation = false;
        }

        /// <summary>
        /// Turns the selection into one Include rule per checked key on ColumnPath, mapping each
        /// map key to its data key. Example: keys A and B give two rules. Nothing happens when the
        /// atom has no data table or the key meter is not among its meters. Viewer data is reloaded
        /// afterwards.
        /// </summary>
        private void RefreshFilter()
        {
            if (RegionMapAtom.DataTable == null)
                return;

            var path = this.ColumnPath;
            var meter = RegionMapAtom.DataTable.Meters.FirstOrDefault(m => m.Key == ((StiMeter)this.RegionMapElement.KeyMeter).Key);
            var index = RegionMapAtom.DataTable.Meters.IndexOf(meter);
            if (index == -1)
                return;

            this.RegionMapElement.UserFilters = RegionMapAtom?.CheckedMapKeys.Select(k => new StiDataFilterRule(path, StiDataFilterCondition.Include, GetKeyFromMapKey(k))).ToList();

            RefreshViewerData();
        }

        public List<string> GetInteractiveCheckedState()
        {
            // Returns a copy, so callers keep a stable list while the selection changes.
            return RegionMapAtom.CheckedMapKeys.ToList();
        }

        /// <summary>
        /// Builds the hit-test container once from the element's map id, language and value
        /// settings, with no graphics and an empty rectangle; Dispose releases it.
        /// </summary>
        private void InitInteractionContainer()
        {
            if (interactionContainer != null)
                return;

            interactionContainer = StiGdiMapContextPainter.RenderInteractionContainer(RegionMapElement.Report, null, RectangleD.Empty, RegionMapElement.MapIdent, RegionMapElement.Language, RegionMapElement.ShowValue, RegionMapElement.ShowZeros, RegionMapElement.ValueFormat);
        }

        /// <summary>
        /// Clears only the atom's selection; UserFilters and the viewer data stay as they are until
        /// the next filter refresh.
        /// </summary>
        public override void RemoveFilter()
        {
            RegionMapAtom.CheckedMapKeys?.Clear();
        }

        /// <summary>
        /// When multi-selection has just been turned off, only the first checked key is kept and
        /// the filter is applied again; zero or one key needs no change.
        /// </summary>
        public override void SwitchFilterMultiOption()
        {
            bool isMulti = StiActionButtonsHelper.GetFilterMultiOption(this.Element);

            if (isMulti)
                return;

            if (RegionMapAtom.CheckedMapKeys != null && RegionMapAtom.CheckedMapKeys.Count > 1)
            {
                RegionMapAtom.CheckedMapKeys = RegionMapAtom.CheckedMapKeys.Take(1).ToList();

                RefreshFilter();
            }
        }

        /// <summary>
        /// Map keys without an entry in the context's dictionary are used unchanged as data keys.
        /// </summary>
        private string GetKeyFromMapKey(string key)
        {
            return RegionMapAtom.Context.MapKeyToKey.ContainsKey(key) ? RegionMapAtom.Context.MapKeyToKey[key] : key;
        }

        /// <summary>
        /// Sets the hover key and repaints so the region is highlighted. If the element defines a
        /// tooltip expression, an HTML tooltip is used, rebuilt only when its text changes.
        /// Otherwise the built-in tooltip shows the region name, value, group total and the
        /// region's fill colour.
        /// </summary>
        private void OnMouseMoveOnHover_ShowToolTip(string key, IStiDashboardInteraction interaction)
        {
            RegionMapAtom.MouseOverMapKey = key;

            Refresh();

            StiMapData data = RegionMapAtom.Context?.MapData?.FirstOrDefault(x => x.Key == key);
            if (data == null)
            {
                HideToolTips();
                return;
            }

            if (!string.IsNullOrWhiteSpace(interaction.ToolTip))
            {
                if (this.toolTipHtml == null)
                    toolTipHtml = new StiInteractiveHtmlToolTip();

                var currentToolTipHtml = this.GetToolTip(data);
                if (this.toolTipHtml.HtmlText != currentToolTipHtml)
                {
                    this.toolTipHtml.Dispose();
                    this.toolTipHtml = new StiInteractiveHtmlToolTip();
                    this.toolTipHtml.SetHtmlToolTip(this, currentToolTipHtml);
                }

                var mapStyle = StiGdiDbsMapContextPainter.GetMapStyle(this.RegionMapElement);
                this.toolTipHtml.Brush = mapStyle.ToolTipBrush;
                this.toolTipHtml.TextBrush = mapStyle.ToolTipTextBrush;
                this.toolTipHtml.CornerRadius = mapStyle.ToolTipCornerRadius;
                this.toolTipHtml.Border = mapStyle.ToolTipBorder;

                return;
            }

            // The built-in tooltip is recreated when it was attached for a different region key.
            if (toolTipMain == null)
            {
                toolTipMain = new StiMapToolTip();
            }
            else if (toolTipMain.GetToolTip(this) != key)
            {
                toolTipMain.Dispose();
                toolTipMain = new StiMapToolTip();
            }

            var mapStyle2 = StiGdiDbsMapContextPainter.GetMapStyle(this.RegionMapElement);

            toolTipMain.Brush = mapStyle2.ToolTipBrush;
            toolTipMain.TextBrush = mapStyle2.ToolTipTextBrush;
            toolTipMain.CornerRadius = mapStyle2.ToolTipCornerRadius;
            toolTipMain.Border = mapStyle2.ToolTipBorder;
            toolTipMain.ColorState = ((StiRegionMapAtom)Atom).Context.GetGeomBrush(data, false);
            toolTipMain.StateName = GetToolTipIdent(data);
            toolTipMain.ValueText = GetToolTipValueText(data);
            toolTipMain.TotalText = GetToolTipTotalText(data);
            // SetToolTip is called only when the key changes, so repeated moves over one region do
            // not reattach the tooltip.
            if (toolTipMain.GetToolTip(this) != key)
            {
                toolTipMain.SetToolTip(this, key);
            }
        }

        /// <summary>
        /// Shows the hand cursor only when the hovered region's resolved hyperlink is not blank.
        /// </summary>
        private void OnMouseMoveOnClick_OpenHyperlink(string key)
        {
            StiMapData data = RegionMapAtom.Context?.MapData?.FirstOrDefault(x => x.Key == key);
            if (data != null)
            {
                var hyperlink = GetHyperlink(data);
                this.Cursor = !string.IsNullOrWhiteSpace(hyperlink) ? Cursors.Hand : Cursors.Default;
            }
            else
                this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Shows the resolved hyperlink as tooltip text. A region without data or without a link
        /// hides all tooltips instead.
        /// </summary>
        private void OnMouseMoveOnClick_ShowHyperlink(string key)
        {
            StiMapData data = RegionMapAtom.Context?.MapData?.FirstOrDefault(x => x.Key == key);
            if (data != null)
            {
                var hyperlink = GetHyperlink(data);
                if (!string.IsNullOrWhiteSpace(hyperlink))
                {
                    if (this.toolTipHyperlink == null)
                        toolTipHyperlink = new StiHyperlinkToolTip();

                    if (toolTipHyperlink.GetToolTip(this) != hyperlink)
                    {
                        toolTipHyperlink.SetToolTip(this, hyperlink);
                    }

                    return;
                }
            }

            HideToolTips();
        }

        /// <summary>
        /// With multi-selection on, a click toggles the region's key. Otherwise clicking the only
        /// selected region clears the selection, and any other click replaces it. Example:
        /// selection [A], click A gives [], click B gives [B]. Drill-down parameters then receive
        /// the region constants, and the filter is applied.
        /// </summary>
        private void OnClick_ApplyFilter()
        {
            if (ColumnPath == null)
                return;

            InitInteractionContainer();

            var position = PointToClient(Cursor.Position);
            var zoomState = StiRegionMapZoomHelper.Get(this.RegionMapElement);
            var key = interactionContainer.GetKeyByPosition(position, zoomState.LastDrawingZoom, zoomState.MoveOffset, new RectangleD(0, 0, Width, Height));

            if (key == null)
                return;

            bool isMulti = StiActionButtonsHelper.GetFilterMultiOption(this.Element);

            if (isMulti)
            {
                if (RegionMapAtom.CheckedMapKeys.Contains(key))
                    RegionMapAtom.CheckedMapKeys.Remove(key);
                else
                    RegionMapAtom.CheckedMapKeys.Add(key);
            }
            else
            {
                if (RegionMapAtom.CheckedMapKeys.Contains(key) && RegionMapAtom.CheckedMapKeys.Count == 1)
                    RegionMapAtom.CheckedMapKeys.Remove(key);
                else
                {
                    RegionMapAtom.CheckedMapKeys.Clear();
                    RegionMapAtom.CheckedMapKeys.Add(key);
                }
            }

            Invalidate();

            var data = RegionMapAtom.Context?.MapData?.FirstOrDefault(x => x.Key == key);

            if (data != null)
                StiApplyFilterParametersHelper.Init(this.Element, this.Interaction.DrillDownParameters, GetConstants(data));

            RefreshFilter();
        }

        /// <summary>
        /// Uses the interaction container created by earlier mouse moves over the control.
        /// </summary>
        private void OnClick_OpenHyperlink()
        {
            var position = PointToClient(Cursor.Position);
            var zoomState = StiRegionMapZoomHelper.Get(this.RegionMapElement);
            var key = interactionContainer.GetKeyByPosition(position, zoomState.LastDrawingZoom, zoomState.MoveOffset, new RectangleD(0, 0, Width, Height));
            if (key == null)
                return;

            StiMapData data = RegionMapAtom.Context?.MapData?.FirstOrDefault(x => x.Key == key);
            if (data == null)
                return;

            try
            {
                string link = GetHyperlink(data);
                if (string.IsNullOrWhiteSpace(link))
                    return;

                // The global hyperlink event gets the first chance; if it does not handle the
                // link, the link is started as a process. Any error is shown in a message box.
                if (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(this.Element, link))
                    StiProcess.Start(link);
            }
            catch (Exception ex)
            {
                StiMessageBox.Show(FindForm(), ex.Message, Loc.Get("FormViewer", "title"));
            }
        }

        /// <summary>
        /// Looks up the report page whose Guid equals DrillDownPageKey and evaluates each
        /// drill-down parameter expression with the region constants. It then opens that page in a
        /// new tab, passing the region key.
        /// </summary>
        private void OnClick_ShowDashboard()
        {
            var position = PointToClient(Cursor.Position);
            var zoomState = StiRegionMapZoomHelper.Get(this.RegionMapElement);
            var key = interactionContainer.GetKeyByPosition(position, zoomState.LastDrawingZoom, zoomState.MoveOffset, new RectangleD(0, 0, Width, Height));
            if (key == null)
                return;

            StiMapData data = RegionMapAtom.Context?.MapData?.FirstOrDefault(x => x.Key == key);
            if (data == null)
                return;

            var page = Element.Report.Pages.ToList().FirstOrDefault(p => p.Guid == Interaction.DrillDownPageKey);
            if (page == null)
                return;

            var constants = GetConstants(data);

            var parameters = Interaction.DrillDownParameters.Select(d => new DictionaryEntry(d.Name, StiReportParser.Parse(d.Expression, Element, false, constants))).ToList();

            this.NewTab(page, data.Key, parameters);
        }

        private void OnClick_DrillDown()
        {
        }
        #endregion

        #region Handler
        private void ButtonZoomPlus_Click(object sender, EventArgs e)
        {
            // One button step is 0.1, twice a wheel notch.
            ChangeZoom(0.1f);
        }

        private void ButtonZoomMinus_Click(object sender, EventArgs e)
        {
            ChangeZoom(-0.1f);
        }

        /// <summary>
        /// Restores zoom 1 and a zero offset and enables both zoom buttons again.
        /// </summary>
        private void ButtonZoomReset_Click(object sender, EventArgs e)
        {
            var zoomState = StiRegionMapZoomHelper.Get(this.RegionMapElement);

            zoomState.Zoom = 1;
            zoomState.MoveOffset = new Point(0, 0);

            if (buttonZoomPlus != null)
            {
                buttonZoomPlus.Enabled = true;
                buttonZoomMinus.Enabled = true;
            }

            Refresh();
        }
        #endregion

        #region IDisposeable
        /// <summary>
        /// Unsubscribes the button and animation handlers and disposes the tooltips, the hit-test
        /// container and the animation engine; the buttons belong to Controls and are disposed by
        /// the base Control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.interactionContainer?.Dispose();

                this.toolTipMain?.Dispose();

                this.toolTipHtml?.Dispose();

                this.toolTipHyperlink?.Dispose();

                if (this.buttonZoomPlus != null)
                {
                    this.buttonZoomPlus.Click -= this.ButtonZoomPlus_Click;
                }

                if (this.buttonZoomMinus != null)
                {
                    this.buttonZoomMinus.Click -= this.ButtonZoomMinus_Click;
                }

                if (this.buttonZoomReset != null)
                {
                    this.buttonZoomReset.Click -= this.ButtonZoomReset_Click;
                }

                if (this.AnimationEngine != null)
                {
                    this.AnimationEngine.Animation -= this.AnimationEngine_Animation;
                    this.AnimationEngine.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Fields
        /// <summary>
        /// True until the first RefreshStatus call, which then skips restarting the engine that the
        /// constructor already started.
        /// </summary>
        private bool firstAnimation = true;
        /// <summary>
        /// Move events seen during the current left-button press.
        /// </summary>
        private int moveCount;
        private const float minZoom = 0.2f;
        private const float maxZoom = 5f;

        private StiMapInteractionContainer interactionContainer;

        private StiMapToolTip toolTipMain;

		private StiHyperlinkToolTip toolTipHyperlink;

		private StiInteractiveHtmlToolTip toolTipHtml;

        private StiZoomPlusActionButton buttonZoomPlus;
        private StiZoomMinusActionButton buttonZoomMinus;
        private StiZoomResetActionButton buttonZoomReset;
        
        /// <summary>
        /// The drag anchor: set on press, moved on every drag event, zeroed on release.
        /// </summary>
        private Point lastUpPoint;

		/// <summary>
		/// Cache for ColumnPath, cleared in RefreshChild.
		/// </summary>
		private string columnPath;
        #endregion

        #region Constructors
        /// <summary>
        /// Zoom buttons exist only when the viewer's ShowZoomPanel option is on; they are created
        /// hidden and OnSizeChanged positions and shows them. The selection is seeded from the
        /// element's saved user filters, and the animation engine is subscribed and started.
        /// </summary>
        public StiRegionMapElementControl(IStiElement element)
            :base(element)
        {
            var props = element as StiRegionMapElement;
            
            if (StiOptions.Viewer.Map.ShowZoomPanel)
            {
                buttonZoomPlus = new StiZoomPlusActionButton(StiControlColorCollection.GetActionColors(element))
                {
                    Visible = false
                };
                buttonZoomPlus.Click += ButtonZoomPlus_Click;

                buttonZoomMinus = new StiZoomMinusActionButton(StiControlColorCollection.GetActionColors(element))
                {
                    Visible = false
                };
                buttonZoomMinus.Click += ButtonZoomMinus_Click;

                buttonZoomReset = new StiZoomResetActionButton(StiControlColorCollection.GetActionColors(element))
                {
                    Visible = false
                };
                buttonZoomReset.Click += ButtonZoomReset_Click;

                this.Controls.Add(buttonZoomPlus);
                this.Controls.Add(buttonZoomMinus);
                this.Controls.Add(buttonZoomReset);
            }

            // A region map element starts with its UserFilters values as checked keys; any other
            // element starts with an empty selection.
            if (props != null)
                RegionMapAtom.CheckedMapKeys = props != null ? props.UserFilters.Select(f => f.Value).ToList() : null;
            else
                RegionMapAtom.CheckedMapKeys = new List<string>();

            this.AnimationEngine.Animation += AnimationEngine_Animation;
            this.AnimationEngine.Start();
        }
        #endregion
    }
}
