/*
 * Hosts the designer's property grid control and rebuilds its rows when the selection, search
 * text, search mode or localization setting changes. Those setters store the value and then call
 * Build, which clears the grid content and lets PropertyGridV2Helper.BuildPropertyGrid fill it
 * again from this shell's state. There is one exception: on the main grid, a selection change made
 * while the designer's properties panel is inactive is not built at once and only raises
 * UpdatePanel. UpdateReport and the change notifiers mark the report modified. For the main grid,
 * UpdateReport then redraws the designer, rebuilds the grid or refreshes the selection, as its
 * flags ask.
 */
using System;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class PropertyGridV2Shell : IStiPropertyGrid, IPropertyGridV2Shell
    {
        #region IPropertyGridV2Shell

        public void SetContent(object content)
        {
            propertyGrid.Content = content;
        }

        #endregion

        #region IStiPropertyGrid

        public IStiDesignerBase DesignerControl => this.designerControl;

        public StiReport Report => this.designerControl.Report;

        // This grid builds its rows from the objects' attributes (PropertyGridV2Helper), not from property objects.
        IStiPropertiesHelper IStiPropertyGrid.PropertiesHelper => null;

        public bool IsMainPropertyGrid { get; set; } = true;

        /// <summary>
        /// Empty text is turned into null, so a cleared box and no search compare equal. The grid
        /// is rebuilt only when the text really changes: setting "Font" twice builds once.
        /// SearchTextLower is cached here so each row match does not lowercase the text again.
        /// </summary>
        internal string SearchText
        {
            get => this.searchText;
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = null;

                if (this.searchText != value)
                {
                    this.searchText = value;
                    this.SearchTextLower = value == null
                        ? null
                        : value.ToLowerInvariant();

                    this.Build();
                }
            }
        }

        internal string SearchTextLower { get; private set; }

        internal bool IsBuildProperties = true;

        public object[] SelectedObjects
        {
            get => this.selectedObjects;
            set
            {
                this.selectedObjects = value;
                // On the main grid, a selection made while the properties panel is hidden only
                // sets UpdatePanel and defers the rebuild. A secondary grid, or one whose panel is
                // active, builds at once.
                if (IsMainPropertyGrid && !this.designerControl.PropertiesPanelService.IsActive)
                {
                    this.UpdatePanel = true;
                }
                else
                {
                    this.Build();
                }
            }
        }

        internal bool IsBuildExpressions;

        internal bool UpdatePanel;

        public object SelectedObject
        {
            get => this.selectedObject;
            set
            {
                this.selectedObject = value;
                // Going through SelectedObjects gives a single selection the same deferral rule. A
                // null value becomes a one-element array holding null, not an empty array.
                this.SelectedObjects = [this.selectedObject];
            }
        }

        private bool isLocalizePropertyGrid = true;

        public bool IsLocalizePropertyGrid
        {
            get => this.isLocalizePropertyGrid;
            set
            {
                this.isLocalizePropertyGrid = value;
                // The helper's flag is set through its type, so the setting reaches every grid the
                // helper builds, not only this one. The grid is rebuilt even if the value did not
                // change.
                PropertyGridV2Helper.IsLocalizePropertyGrid = value;
                this.Build();
            }
        }

        internal StiPropertyGridSearchMode SearchMode
        {
            get => this.searchMode;
            set
            {
                this.searchMode = value;
                // Unlike SearchText, there is no equality check, so assigning the same mode still
                // rebuilds the grid.
                this.Build();
            }
        }

        public bool AutoFillProperties { get; }

        public void DesignerResetFocus()
        {
            // The type test also skips the call when no designer is set.
            if (this.DesignerControl is StiDesignerControl designerControl)
            {
                designerControl.ResetFocus();
            }
        }
        
        #endregion

        internal StiDesignerControl designerControl;

        private PropertyGridV2 propertyGrid;

        private string searchText;

        private object[] selectedObjects;

        private object selectedObject;

        private StiPropertyGridSearchMode searchMode;

        public PropertyGridV2Shell(StiDesignerControl designerControl)
        {
            this.designerControl = designerControl;

            this.propertyGrid = new PropertyGridV2
            {
                Margin = new Thickness(0, 1, 0, 0)
            };

            // Places the grid in row 2 of whatever Grid hosts it. The control is not added to a
            // parent here; it is handed out through GetPropertyGrid.
            this.propertyGrid.SetValue(System.Windows.Controls.Grid.RowProperty, 2);
        }

        internal void CollapseAll()
        {
            // Only StackPanel content holds category expanders; any other content, or none, leaves
            // nothing to collapse. Only direct children change, so nested expanders keep their
            // state.
            if (this.propertyGrid.Content is not System.Windows.Controls.StackPanel sp)
                return;

            foreach (var c in sp.Children)
            {
                if (c is PropertyGridV2Expander expander)
                    expander.IsExpanded = false;
            }
        }

        internal void ExpandAll()
        {
            // Same rules as CollapseAll: only direct expander children of a StackPanel content are
            // opened.
            if (this.propertyGrid.Content is not System.Windows.Controls.StackPanel sp)
                return;

            foreach (var c in sp.Children)
            {
                if (c is PropertyGridV2Expander expander)
                    expander.IsExpanded = true;
            }
        }

        internal void SetIsEnabled(bool state)
        {
            this.propertyGrid.IsEnabled = state;
        }

        private void Build()
        {
            // Old rows are dropped before the helper reads this shell's selection, search text and
            // mode to build new ones.
            this.propertyGrid.Content = null;
            PropertyGridV2Helper.BuildPropertyGrid(this);
        }

        public void RefreshPropertyGrid()
        {
            var objs = this.SelectedObjects;
            // Re-assigning the same array reruns the setter, so a refresh obeys the same deferral
            // rule as a new selection.
            this.SelectedObjects = objs;
        }

        public void UpdateReport(StiPropertyState details, bool allowAnimation = false)
        {
            this.UpdateReport(details.UpdatePage, details.UpdateOnlyComponents, details.UpdatePropertyGrid, details.UpdateSelection, allowAnimation);
        }

        public void UpdateReport(bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool updateSelection, bool allowAnimation = false)
        {
            // The report is marked modified before the main-grid check, so a secondary grid
            // records the change too.
            if (this.designerControl?.Report != null)
                this.designerControl.Report.IsModified = true;

            if (this.designerControl == null || !this.IsMainPropertyGrid) 
                return;

            // updateOnlyComponents wins over updatePage. With both true, only the light redraw
            // runs and the page is not refreshed with animation.
            if (updateOnlyComponents)
            {
                designerControl.SimpleRedraw();
            }
            else if (updatePage)
            {
                designerControl.Refresh(allowAnimation);
            }

            // The grid rebuild and the selection update do not depend on the redraw choice and may
            // both run.
            if (updatePropertyGrid)
            {
                Build();
            }

            if (updateSelection)
            {
                StiVisualUpdater.SimpleUpdateOnlySelection(this.designerControl);
            }
        }

        #region Event handlings

        public event PropertyGridValueChanged ValueChanged;

        public void OnGlobalChangeValue(string propertyName, object oldValue, object newValue, object[] objs = null)
        {
            if (this.designerControl?.Report != null)
                this.designerControl.Report.IsModified = true;

            ValueChanged?.Invoke(this, new PropertyGridValueArgs(propertyName, oldValue, newValue, objs));
        }

        public void OnChangeValue(string propertyName, object oldValue, object newValue, object[] objs)
        {
            // Unlike OnGlobalChangeValue, this does not mark the report modified; it only raises
            // ValueChanged.
            ValueChanged?.Invoke(this, new PropertyGridValueArgs(propertyName, oldValue, newValue, objs));
        }

        #endregion

        internal PropertyGridV2 GetPropertyGrid()
        {
            return this.propertyGrid;
        }
    }
}
