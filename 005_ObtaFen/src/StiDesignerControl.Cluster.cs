using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using ObtaFen.Panels;
using ObtaFen.QuickButtons;
using ObtaFen.Toolbars;
using ObtaFen.Visuals;
using ObtaFen.Wizards;

namespace ObtaFen
{
    /// <summary>
    /// The designer control's members that the page view, its tools, the actions and the panels call:
    /// the redraws after a command, the components marked for repaint, the current style, the auto save,
    /// the status bar and dictionary panel, the highlight popup, the quick buttons and small layout helpers.
    /// </summary>
    public partial class StiDesignerControl : Stimulsoft.Report.Wpf.Designer.IStiWpfDesignerControl
    {
        #region Fields
        private StiHighlightComponentService highlightComponentService;
        private System.Windows.Forms.Timer timerAutoSave;
        #endregion

        #region Properties.Cluster
        /// <summary>True once the control has been unloaded from its window (the designer closed): the ribbon then refreshes nothing.</summary>
        public bool IsDisposed { get; private set; }

        /// <summary>The status bar (component name, report checker, zoom) at the foot of the designer.</summary>
        public StiCloudStatusBarService StatusBarService { get; private set; }

        /// <summary>The dictionary panel (a tab of the panels' tab control).</summary>
        public StiCloudDictionaryPanelService DictionaryPanelService { get; internal set; }

        /// <summary>Whether the designer offers the report tree panel.</summary>
        public bool ShowPanelReportTree { get; set; } = true;

        /// <summary>While true, replacing the report does not ask to save the one shown (a new report from a template of the menu).</summary>
        public bool DontAskSaveReportInDesigner { get; set; }
        #endregion

        #region Methods.Redraw
        /// <summary>Redraws the selected components in place (a change of their look, not of the page's layout).</summary>
        public void RefreshAndSimpleUpdate(bool allowAnimation)
        {
            var selected = this.SelectedComponentsOnPage;
            if (selected == null || selected.Count == 0)
            {
                Refresh(allowAnimation);
                return;
            }

            foreach (StiComponent comp in selected)
            {
                StiVisualUpdater.SimpleUpdate(this, comp);
            }
            InvokeRefreshStatusBar();
        }

        /// <summary>Repaints every component and redraws the page view.</summary>
        public void RefreshAndUpdate(bool allowAnimation)
        {
            MarkAllComponentsAsInvalid();
            Refresh(allowAnimation);
        }

        /// <summary>Rebuilds the page view after the order or the places of the components changed.</summary>
        public void RefreshAndUpdateAllCompsPositions()
        {
            MarkAllComponentsAsInvalid();
            Refresh(false);
        }

        /// <summary>Rebuilds the page view after the selected components were removed from the page.</summary>
        public void SimpleRedrawRemovingItems()
        {
            StiVisualUpdater.ResetComponentsTopMost();
            StiVisualUpdater.Update(this, false);
        }

        /// <summary>Rebuilds the page view for the page just shown (the builder's page tabs).</summary>
        public void RebuildPage()
        {
            MarkAllComponentsAsInvalid();
            StiVisualUpdater.Update(this, false);
        }

        /// <summary>Every component of the page is painted again on the next redraw.</summary>
        public void MarkAllComponentsAsInvalid()
        {
            this.UpdateAllComponents = true;
            this.ComponentsToUpdate?.Clear();
        }

        /// <summary>The selected components (and, with includeChildren, the components inside the selected containers) are painted again on the next redraw.</summary>
        public void MarkSelectedComponentsAsInvalid(bool includeChildren)
        {
            if (this.ComponentsToUpdate == null)
                this.ComponentsToUpdate = new StiComponentsCollection();

            foreach (StiComponent comp in this.SelectedComponentsOnPage)
            {
                if (!this.ComponentsToUpdate.Contains(comp))
                    this.ComponentsToUpdate.Add(comp);

                if (!includeChildren || !(comp is StiContainer container)) continue;
                foreach (StiComponent child in container.GetComponents())
                {
                    if (!this.ComponentsToUpdate.Contains(child))
                        this.ComponentsToUpdate.Add(child);
                }
            }
        }
        #endregion

        #region Methods.Style
        /// <summary>The style of the selected components becomes the current style (none when they differ or have none).</summary>
        public void GetStyleFromComponents()
        {
            var styles = this.SelectedComponentsOnPage.ToList().Select(c => c.ComponentStyle).Distinct().ToList();
            this.CurrentStyle = styles.Count == 1 && !string.IsNullOrEmpty(styles[0]) && this.Report != null ? this.Report.Styles[styles[0]] : null;
            InvokeSelectedStylesChanged();
        }
        #endregion

        #region Methods.AutoSave
        /// <summary>Starts or stops the saving of the report at the interval of its designer info.</summary>
        public void SetAutoSaveMode()
        {
            if (this.timerAutoSave != null)
            {
                this.timerAutoSave.Enabled = false;
                this.timerAutoSave.Tick -= TimerAutoSave_Tick;
                this.timerAutoSave.Dispose();
                this.timerAutoSave = null;
            }

            var info = this.Report?.Info;
            if (info == null || !info.EnableAutoSaveMode || info.AutoSaveInterval <= 0) return;

            this.timerAutoSave = new System.Windows.Forms.Timer { Interval = info.AutoSaveInterval * 60000 };
            this.timerAutoSave.Tick += TimerAutoSave_Tick;
            this.timerAutoSave.Enabled = true;
        }

        /// <summary>Saves a modified report that was saved before (a report never saved waits for its file name).</summary>
        private void TimerAutoSave_Tick(object sender, EventArgs e)
        {
            if (this.Report == null || this.ReportNeverSaved || !this.Report.IsModified) return;
            SaveReport();
        }
        #endregion

        #region Methods.Tools
        /// <summary>
        /// Offers the highlight popup for a text dropped on a highlighted text (the popup asks how to join them);
        /// true when the popup opened and the caller leaves the rest to it.
        /// </summary>
        public bool ActivateHighlightComponentService(StiText highlightedComp, StiText draggingComponent, StiComponent labelComponent)
        {
            if (this.highlightComponentService == null)
                this.highlightComponentService = new StiHighlightComponentService(this);

            this.highlightComponentService.Activate(highlightedComp, draggingComponent, labelComponent);
            return this.highlightComponentService.IsOpen;
        }

        /// <summary>
        /// Offers a placement popup for a component put into a band. The V2 designer holds no placement popup
        /// (its first commit has only the popup's dock styles and state event), so nothing is handled here and
        /// the caller refreshes the page as for any other component.
        /// </summary>
        public bool ActivatePlacementComponentService(StiComponent component, StiComponent labelComponent) => false;

        /// <summary>The quick buttons that the page view shows beside the component.</summary>
        public StiCloudQuickButton[] GetCloudQuickButtons(StiComponent component)
        {
            return component == null ? null : StiCloudQuickButtonHelper.GetQuickButtons(this, component.GetType());
        }

        /// <summary>The control's Tag holds the object the page view now acts on (the select tool calls it after a press on the page).</summary>
        public void AssignTagProperty()
        {
            this.Tag = this.SelectedObject;
        }
        #endregion

        #region Methods.Layout
        /// <summary>Writes the text into the block, broken at its first space into two centred lines (the large ribbon and toolbox buttons).</summary>
        internal void TextToTextBlock(TextBlock textBlock, string text)
        {
            if (textBlock == null) return;

            if (text != null && text.Contains(" "))
            {
                textBlock.Text = string.Empty;
                var arr = text.Split(new[] { ' ' }, 2);
                for (var index = 0; index < arr.Length; index++)
                {
                    textBlock.Inlines.Add(new Run(arr[index]));
                    if (index != arr.Length - 1) textBlock.Inlines.Add(new LineBreak());
                }
                textBlock.TextWrapping = TextWrapping.Wrap;
                textBlock.TextAlignment = TextAlignment.Center;
            }
            else
            {
                textBlock.Text = text;
            }
        }

        /// <summary>The 16×16 image of a component type (its toolbox image, or the generic component's).</summary>
        public ImageSource GetImageType(Type type, Type serviceType)
        {
            var img = type == null ? null : StiControlsWpfImages.Toolbox.GetByName(type.Name);
            return (img ?? StiControlsWpfImages.Toolbox.Component()).ToBitmapImage();
        }
        #endregion
    
        #region Methods.Tools
        /// <summary>Makes the select tool the page view's tool again (after a drag from the toolbox or the dictionary).</summary>
        public void ActivateSelectTool() => this.SelectToolService.Activate();
        #endregion

        #region Methods.RecentFiles
        /// <summary>Puts a file (or a cloud item with its key) at the head of the recent files kept in the settings.</summary>
        public void AddRecentFile(string file, object key = null)
        {
            var recentFiles = new ObtaFen.Native.StiRecentFileHelper();
            recentFiles.Read();
            recentFiles.Add(file, key);
        }

        /// <summary>Opens a report file in the designer; true when it was opened.</summary>
        public bool OpenFile(string path) => StiCloudReportOpenDialog.OpenReport(this, path);

        /// <summary>
        /// A report of the cloud cannot be opened: no cloud service is reached here.
        /// </summary>
        public System.Threading.Tasks.Task OpenRecentCloudFile(Stimulsoft.Base.RecentFiles.StiRecentFile recentFile)
        {
            Stimulsoft.Controls.Wpf.StiMessageBox.Show(Window.GetWindow(this), Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "NotLoggedIn"),
                Stimulsoft.Base.Localization.StiLocalization.Get("FormDesigner", "title"), MessageBoxButton.OK, MessageBoxImage.Information);
            return System.Threading.Tasks.Task.FromResult(0);
        }
        #endregion
}
}
