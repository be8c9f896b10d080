using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

#if !AVALONIA
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Drawing.Wpf.Controls;
using Stimulsoft.Controls.Wpf;
#else
using Avalonia.Input;
using Avalonia;
using Stimulsoft.Controls.Avalonia.ControlsV3;
using Stimulsoft.Dashboard.Viewer.Avalonia.Controls;
using Stimulsoft.Dashboard.Drawing.Avalonia.Controls;
using Stimulsoft.Controls.Avalonia;
#endif
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Report;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements
{
#if !AVALONIA
    [ToolboxItem(false)]
#endif
    public class StiWpfSimpleAtomElementControl : StiWpfAtomElementControl
    {
        #region Fields
        private StiToolTip toolTipHyperlink;

        private StiToolTip toolTipHtml;

        private string htmlTooltipText;

        private string hyperlinkTooltipText;
        #endregion

        #region Properties
        protected StiDashboardInteraction Interaction => (Element as Report.Dashboard.IStiElementInteraction)?.DashboardInteraction as StiDashboardInteraction;

        private string ToolTipString { get; set; }

        private string HyperlinkString { get; set; }

        protected bool IsInteractionSpecified =>
            (Interaction.OnClick == Report.Dashboard.StiInteractionOnClick.OpenHyperlink && !string.IsNullOrWhiteSpace(HyperlinkString)) ||
            (Interaction.OnClick == Report.Dashboard.StiInteractionOnClick.DrillDown);
        #endregion

        #region Methods
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            if (toolTipHtml is not null && toolTipHtml.IsOpen)
            {
                this.htmlTooltipText = null;
                toolTipHtml.IsOpen = false;
            }

            if (this.toolTipHyperlink is not null)
            {
                this.hyperlinkTooltipText = null;
                this.toolTipHyperlink.IsOpen = false;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (Interaction == null || (Interaction.OnClick == Report.Dashboard.StiInteractionOnClick.None && Interaction.OnHover == Report.Dashboard.StiInteractionOnHover.None))
                return;

            if (Interaction.OnHover == Report.Dashboard.StiInteractionOnHover.ShowToolTip)
            {
                var tooltipInVar = !string.IsNullOrEmpty(ToolTipString) ? ToolTipString : "";

                if (!string.IsNullOrEmpty(tooltipInVar))
                {
                    if (!string.IsNullOrWhiteSpace(Interaction.ToolTip))
                    {
                        if (toolTipHtml == null)
                        {
                            var colors = StiControlColorCollection.GetActionColors(this.Element);
                            toolTipHtml = new StiToolTip()
                            {
                                Background = colors.IsDarkMode ? StiColor.Get("2b2b2b").ToWpfBrush() : StiColor.Get("ffffff").ToWpfBrush(),
                                BorderBrush = colors.IsDarkMode ? StiColor.Get("a0a0a0").ToWpfBrush() : StiColor.Get("aaaaaa").ToWpfBrush(),
                                Foreground = colors.IsDarkMode ? StiColor.Get("f8f8f8").ToWpfBrush() : StiColor.Get("333333").ToWpfBrush(),
                            };
                        }

                        if (htmlTooltipText != tooltipInVar)
                        {
                            htmlTooltipText = tooltipInVar;

                            toolTipHtml.Foreground = System.Windows.Media.Brushes.Black;
                            toolTipHtml.Content = new StiHtmlToolTipControl(tooltipInVar);
                            toolTipHtml.Placement = System.Windows.Controls.Primitives.PlacementMode.Mouse;
                            toolTipHtml.IsOpen = true;
                        }
                    }
                }
                else
                {
                    if (toolTipHtml != null)
                    {
                        this.htmlTooltipText = null;
                        this.toolTipHtml.IsOpen = false;
                    }
                }
            }

            var isDefaultCursor = true;

            var hyperlinkString = !string.IsNullOrEmpty(HyperlinkString) ? HyperlinkString : "";

            if (Interaction.OnClick == Report.Dashboard.StiInteractionOnClick.OpenHyperlink)
            {
                Cursor = !string.IsNullOrWhiteSpace(hyperlinkString) ? Cursors.Hand : Cursors.Arrow;
                isDefaultCursor = false;
            }

            if (Interaction.OnClick == Report.Dashboard.StiInteractionOnClick.DrillDown)
            {
                Cursor = Cursors.Hand;
                isDefaultCursor = false;
            }

            if (Interaction.OnHover == Report.Dashboard.StiInteractionOnHover.ShowHyperlink)
            {
                if (!string.IsNullOrWhiteSpace(hyperlinkString))
                {
                    if (toolTipHyperlink == null)
                    {
                        var colors = StiControlColorCollection.GetActionColors(Element);
                        toolTipHyperlink = new StiToolTip()
                        {
                            Background = colors.IsDarkMode ? StiColor.Get("2b2b2b").ToWpfBrush() : StiColor.Get("ffffff").ToWpfBrush(),
                            BorderBrush = colors.IsDarkMode ? StiColor.Get("a0a0a0").ToWpfBrush() : StiColor.Get("aaaaaa").ToWpfBrush(),
                            Foreground = colors.IsDarkMode ? StiColor.Get("f8f8f8").ToWpfBrush() : StiColor.Get("333333").ToWpfBrush(),
                        };
                    }

                    if (hyperlinkTooltipText != hyperlinkString)
                    {
                        hyperlinkTooltipText = hyperlinkString;

                        toolTipHyperlink.Content = new System.Windows.Controls.TextBlock() { Text = hyperlinkString, Margin = new System.Windows.Thickness(10) };
                        toolTipHyperlink.Placement = System.Windows.Controls.Primitives.PlacementMode.Mouse;
                        toolTipHyperlink.IsOpen = true;
                    }
                }
                else
                {
                    if (toolTipHtml != null)
                    {
                        this.hyperlinkTooltipText = null;
                        this.toolTipHyperlink.IsOpen = false;
                    }
                }
            }

            if (isDefaultCursor)
            {
                Cursor = Cursors.Arrow;
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            if (Interaction == null)
                return;

            switch (Interaction.OnClick)
            {
                case Report.Dashboard.StiInteractionOnClick.DrillDown:
                    OnClick_ShowDashboard();
                    break;

                case Report.Dashboard.StiInteractionOnClick.OpenHyperlink:
                    OnClick_OpenHyperlink();
                    break;
            }
        }

        private void OnClick_ShowDashboard()
        {
            if (string.IsNullOrWhiteSpace(Interaction.DrillDownPageKey))
                return;

            var drilldownedPage = Element.Report.Pages.ToList().FirstOrDefault(p => p.Guid == Interaction.DrillDownPageKey);
            if (drilldownedPage == null)
                return;

            var constants = GetConstants();

            var drilldownParameters = Interaction.DrillDownParameters.Select(d =>
                new DictionaryEntry(d.Name, Report.Dashboard.StiReportParser.Parse(d.Expression, Element, false, constants, true))).ToList();

            var originalComponent = Element as Report.Components.StiComponent;
            string dashboardName = string.IsNullOrWhiteSpace(originalComponent.Alias) ? originalComponent.Name : originalComponent.Alias;

            this.NewTab(drilldownedPage, dashboardName, drilldownParameters);
        }

        private void OnClick_OpenHyperlink()
        {
            try
            {
                var hyperlink = Report.Dashboard.StiReportParser.Parse(Interaction?.Hyperlink, Element, true);
                if (string.IsNullOrWhiteSpace(hyperlink))
                    return;

                if (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(Element, hyperlink))
                {
                    if (!IsWebLink(hyperlink))
                        return;

                    StiProcess.Start(hyperlink);
                }
            }
            catch (Exception exception)
            {
#if !AVALONIA
                StiMessageBox.Show(Window.GetWindow(this), exception.Message, Loc.Get("FormViewer", "title"));
#else
                StiMessageBox.Show(exception.Message, Loc.Get("FormViewer", "title"));
#endif
            }
        }

        private static bool IsWebLink(string hyperlink)
        {
            return Uri.TryCreate(hyperlink.Trim(), UriKind.Absolute, out var uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto);
        }

        protected virtual Dictionary<string, object> GetConstants()
        {
            return new Dictionary<string, object>();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion

        #region Constructors
        public StiWpfSimpleAtomElementControl(StiWpfDashboardViewerControl viewer, Report.Dashboard.IStiElement element)
            : base(viewer, element)
        {
            ToolTipString = Report.Dashboard.StiReportParser.Parse(Interaction?.ToolTip, element, true);
            HyperlinkString = Report.Dashboard.StiReportParser.Parse(Interaction?.Hyperlink, element, true);
#if !AVALONIA
            Background = System.Windows.Media.Brushes.Transparent;
#else
            Background = Avalonia.Media.Brushes.Transparent;
#endif            

#if AVALONIA
            StiAvaloniaPlatformSettings.ApplyPlatformSettingsToControl(this);
#endif
        }
        #endregion
    }
}
