using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign.Editors.Interaction
{
    /// <summary>
    /// The interaction editor of a component: one tab a page of the interaction (drill-down, its parameters, bookmark,
    /// hyperlink, tag, tooltip; collapsing and selection of a band; collapsing of a cross-tab header), each page made
    /// the first time its tab opens. OK saves the pages made into the interaction.
    /// </summary>
    public class StiCloudInteractionEditorWindow : StiWindow
    {
        #region enum StartTab
        public enum StartTab
        {
            Drilldown,
            DrilldownParameters,
            Bookmark,
            Hyperlink,
            Tag,
            ToolTip,
            Collapsing,
            Selection,
            CrossCollapsing
        }
        #endregion

        #region Fields
        private readonly StiWpfDesignerControl designerControl;
        private readonly StiInteraction interaction;
        private readonly TabControl tabControl = new TabControl();
        private StiInteractionDrilldownControl drilldownControl;
        private StiInteractionDrilldownParametersControl drilldownParametersControl;
        private StiInteractionBookmarkControl bookmarkControl;
        private StiInteractionHyperlinkControl hyperlinkControl;
        private StiInteractionTagControl tagControl;
        private StiInteractionToolTipControl toolTipControl;
        private StiInteractionCollapsingControl collapsingControl;
        private StiInteractionSelectionControl selectionControl;
        private StiInteractionCrossCollapsingControl crossCollapsingControl;
        #endregion

        #region Methods
        private void AddPage(StartTab tab, string key)
        {
            tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("PropertyMain", key), Tag = tab });
        }

        private void MakePage(TabItem item)
        {
            if (item == null || item.Content != null) return;

            var bandInteraction = interaction as StiBandInteraction;
            switch ((StartTab)item.Tag)
            {
                case StartTab.Drilldown: item.Content = drilldownControl = new StiInteractionDrilldownControl(designerControl, interaction); break;
                case StartTab.DrilldownParameters: item.Content = drilldownParametersControl = new StiInteractionDrilldownParametersControl(designerControl, interaction); break;
                case StartTab.Bookmark: item.Content = bookmarkControl = new StiInteractionBookmarkControl(designerControl, interaction); break;
                case StartTab.Hyperlink: item.Content = hyperlinkControl = new StiInteractionHyperlinkControl(designerControl, interaction); break;
                case StartTab.Tag: item.Content = tagControl = new StiInteractionTagControl(designerControl, interaction); break;
                case StartTab.ToolTip: item.Content = toolTipControl = new StiInteractionToolTipControl(designerControl, interaction); break;
                case StartTab.Collapsing: item.Content = collapsingControl = new StiInteractionCollapsingControl(designerControl, bandInteraction); break;
                case StartTab.Selection: item.Content = selectionControl = new StiInteractionSelectionControl(designerControl, bandInteraction); break;
                case StartTab.CrossCollapsing: item.Content = crossCollapsingControl = new StiInteractionCrossCollapsingControl(designerControl, (StiCrossHeaderInteraction)interaction); break;
            }
        }

        private void Save()
        {
            if (designerControl.Report != null)
                designerControl.Report.IsModified = true;

            drilldownControl?.Save();
            drilldownParametersControl?.Save();
            bookmarkControl?.Save();
            hyperlinkControl?.Save();
            tagControl?.Save();
            toolTipControl?.Save();
            collapsingControl?.Save();
            selectionControl?.Save();
            crossCollapsingControl?.Save();
        }
        #endregion

        public StiCloudInteractionEditorWindow(StiWpfDesignerControl designerControl, StiInteraction interaction)
            : this(designerControl, interaction, StartTab.Drilldown)
        {
        }

        public StiCloudInteractionEditorWindow(StiWpfDesignerControl designerControl, StiInteraction interaction, StartTab startTab)
        {
            this.designerControl = designerControl;
            this.interaction = interaction;

            this.Title = StiLocalization.Get("PropertyMain", "Interaction");
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(640, 500), true);

            if (interaction is StiCrossHeaderInteraction)
                AddPage(StartTab.CrossCollapsing, "Collapsing");
            if (interaction is StiBandInteraction)
                AddPage(StartTab.Collapsing, "Collapsing");
            AddPage(StartTab.Drilldown, "Drilldown");
            AddPage(StartTab.DrilldownParameters, "DrilldownParameters");
            if (interaction is StiBandInteraction)
                AddPage(StartTab.Selection, "Selection");
            AddPage(StartTab.Bookmark, "Bookmark");
            AddPage(StartTab.Hyperlink, "Hyperlink");
            AddPage(StartTab.Tag, "Tag");
            AddPage(StartTab.ToolTip, "ToolTip");

            tabControl.SelectionChanged += (s, e) =>
            {
                if (e.OriginalSource == tabControl)
                    MakePage(tabControl.SelectedItem as TabItem);
            };
            foreach (TabItem item in tabControl.Items)
            {
                if ((StartTab)item.Tag == startTab) item.IsSelected = true;
            }
            if (tabControl.SelectedIndex < 0) tabControl.SelectedIndex = 0;
            MakePage(tabControl.SelectedItem as TabItem);

            StiCodeWindowHelper.SetContent(this, tabControl, () => Save(), new System.Drawing.Size(640, 500));
        }
    }
}
