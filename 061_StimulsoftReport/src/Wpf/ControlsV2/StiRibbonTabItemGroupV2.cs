/*
 * Groups several ribbon tab items under one header. OnApplyTemplate puts the items into the
 * template: a single item goes into headerContentPresenter, and zero or several items are stacked
 * in headerPanel. SetParent and SetParentTabControl pass the owning tab control down to every
 * item. SetParent also gives the items one radio GroupName, so checking one item unchecks the
 * others. After the template is applied, ItemsCollectionChanged copies adds and removes into
 * headerPanel and reports them to the parent tab control. SelectGroup makes sure one item is
 * checked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Hidden from design-time toolboxes. The template must supply the headerPanel and
    /// headerContentPresenter parts that OnApplyTemplate looks up.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiRibbonTabItemGroupV2 : Control, IStiWpfV2Control
    {
        #region Properties

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header",
            typeof(string),
            typeof(StiRibbonTabItemGroupV2),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// True when any item's IsChecked is exactly true. IsChecked is a nullable bool, so an item
        /// in the null (indeterminate) state does not count. An empty group is never selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                foreach (var item in this.items)
                {
                    if (item.IsChecked == true) 
                        return true;
                }
                return false;
            }
        }

        public string Header
        {
            get
            {
                return (string)this.GetValue(HeaderProperty);
            }
            set
            {
                this.SetValue(HeaderProperty, value);
            }
        }

        public ObservableCollection<StiRibbonTabItemV2> Items
        {
            get
            {
                return this.items;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Radio-group name passed in by SetParent and copied to each item's GroupName. It stays
        /// null until SetParent runs.
        /// </summary>
        private string guid;
        private StiRibbonTabControlV2 parentTabControl;
        private StackPanel headerPanel;
        private ContentPresenter headerContentPresenter;
        /// <summary>
        /// Set only after OnApplyTemplate found headerPanel. SetParent writes GroupName to the
        /// existing items only once this is true.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// Created only outside design mode, so in the designer Items stays null.
        /// </summary>
        private ObservableCollection<StiRibbonTabItemV2> items;

        #endregion

        #region Constructor

        public StiRibbonTabItemGroupV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            this.items = new ObservableCollection<StiRibbonTabItemV2>();
        }

        #endregion

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRibbonTabItemGroupV2;
        }

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Detach the items from the previous template's panel and presenter first. A WPF
            // element can have only one visual parent, so adding them to the new template's parts
            // would otherwise fail.
            if (this.headerPanel != null)
                this.headerPanel.Children.Clear();

            if (this.headerContentPresenter != null)
                this.headerContentPresenter.Content = null;

            this.headerPanel = this.GetTemplateChild("headerPanel") as StackPanel;
            this.headerContentPresenter = this.GetTemplateChild("headerContentPresenter") as ContentPresenter;

            // Without the headerPanel part the group stays uninitialized and no items are placed.
            if (this.headerPanel == null) return;

            this.headerPanel.Children.Clear();

            int count = this.Items.Count;
            // With exactly one item, that item's header is shown alone in the presenter. With zero
            // or several items, they are stacked in headerPanel in order; for example, 3 items are
            // added at positions 0, 1 and 2.
            if (count == 1)
            {
                this.headerPanel.Visibility = Visibility.Hidden;
                this.headerContentPresenter.Visibility = Visibility.Visible;

                var tempItem = this.Items[0];
                // Each item's selected foreground follows the group's BorderBrush.
                tempItem.SelectedForeground = this.BorderBrush;
                this.headerContentPresenter.Content = tempItem;
            }
            else
            {
                this.headerContentPresenter.Visibility = Visibility.Hidden;
                this.headerPanel.Visibility = Visibility.Visible;

                for (int index = 0; index < count; index++)
                {
                    var tempItem = this.Items[index];

                    tempItem.SelectedForeground = this.BorderBrush;

                    this.headerPanel.Children.Add(tempItem);
                }

                // Removing the handler before adding it keeps one subscription when the template
                // is applied again. Only this multi-item branch subscribes.
                this.Items.CollectionChanged -= ItemsCollectionChanged;
                this.Items.CollectionChanged += ItemsCollectionChanged;
            }

            this.isInit = true;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Attaches the group to its tab control and names its radio group. Existing items get the
        /// GroupName only after the template is applied; items added later get it in
        /// ItemsCollectionChanged. Every item receives the tab control either way.
        /// </summary>
        internal void SetParent(StiRibbonTabControlV2 tabControl, string guid)
        {
            this.parentTabControl = tabControl;
            this.guid = guid;

            if (this.isInit)
            {
                for (int index = 0, count = this.Items.Count; index < count; index++)
                {
                    this.Items[index].GroupName = this.guid;
                }
            }

            foreach (var item in this.items)
            {
                item.SetParentTabControl(this.parentTabControl);
            }
        }

        /// <summary>
        /// Like SetParent, but keeps the current group name.
        /// </summary>
        internal void SetParentTabControl(StiRibbonTabControlV2 tabControl)
        {
            this.parentTabControl = tabControl;

            foreach (var item in this.items)
            {
                item.SetParentTabControl(this.parentTabControl);
            }
        }

        /// <summary>
        /// Returns at the first item that is already checked; if no item is checked, checks item 0.
        /// An empty group is left unchanged.
        /// </summary>
        internal void SelectGroup()
        {
            int index = 0, count = this.items.Count;

            if (count == 0) return;

            while (index < count)
            {
                var item = this.items[index];
                if (item.IsChecked == true) 
                    return;
                index++;
            }

            this.items[0].IsChecked = true;
        }
        #endregion

        /// <summary>
        /// Copies Items changes into headerPanel and into the parent tab control. Only Add and
        /// Remove are handled; other actions such as Replace, Move or Reset fall through with no
        /// effect.
        /// </summary>
        private void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                {
                    // The index passed to the parent starts at NewStartingIndex and moves up by
                    // one per added item, but only while a parent is set. For example, two items
                    // inserted at 3 are reported at 3 and 4.
                    int startIndex = e.NewStartingIndex;
                    foreach (StiRibbonTabItemV2 newItem in e.NewItems)
                    {
                        newItem.SetParentTabControl(this.parentTabControl);
                        newItem.SelectedForeground = this.BorderBrush;
                        if (this.guid != null)
                            newItem.GroupName = this.guid;
                        // New items always arrive unchecked, whatever state they had before being
                        // added.
                        newItem.IsChecked = false;
                        this.headerPanel.Children.Add(newItem);

                        if (this.parentTabControl != null)
                        {
                            this.parentTabControl.AddTabItemToGroup(this, newItem, startIndex);
                            startIndex++;
                        }
                    }
                }
                    break;

                case NotifyCollectionChangedAction.Remove:
                {
                    // OldItems is first copied into a typed list, so the loop below works on a
                    // snapshot.
                    var oldItems = new List<StiRibbonTabItemV2>(e.OldItems.Count);
                    foreach (StiRibbonTabItemV2 oldItem in e.OldItems)
                    {
                        oldItems.Add(oldItem);
                    }

                    foreach (var oldItem in oldItems)
                    {
                        this.headerPanel.Children.Remove(oldItem);
                        if (this.parentTabControl != null)
                        {
                            // Every removed item is reported with the same OldStartingIndex.
                            this.parentTabControl.RemoveTabItemFromGroup(this, oldItem, e.OldStartingIndex);
                        }
                    }
                    }
                    break;
            }
        }

        #region Private classes

        /// <summary>
        /// Presenter that waits for a tab item's BodyChanged event, then shows the new Body and
        /// unsubscribes. Before that event it shows nothing.
        /// </summary>
        private sealed class EmptyItem : ContentPresenter
        {
            #region Constructor

            public EmptyItem(StiRibbonTabItemV2 tabItem)
            {
                this.tabItem = tabItem;
                this.tabItem.BodyChanged += this.tabItemBodyChanged;
            }

            #endregion

            #region Methods
            /// <summary>
            /// Unsubscribes from the tab item and releases both the shown content and the tab item
            /// reference.
            /// </summary>
            public void Dispose()
            {
                this.tabItem.BodyChanged -= this.tabItemBodyChanged;
                this.Content = null;
                this.tabItem = null;
            }

            /// <summary>
            /// Reacts only to the first Body change, because the handler removes itself.
            /// </summary>
            private void tabItemBodyChanged(object sender, EventArgs e)
            {
                this.Content = this.tabItem.Body;
                this.tabItem.BodyChanged -= this.tabItemBodyChanged;
            }
            #endregion

            #region Fields
            private StiRibbonTabItemV2 tabItem;

            #endregion
        }

        #endregion
    }
}
