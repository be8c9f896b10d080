using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Dictionary;
using ObtaFen.Images;

#if WPF || AVALONIA

#region StiColumnsGroup

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiColumnsGroup.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiColumnsGroup : UserControl
    {
        #region Properties
        private StiDataSource dataSource;
        public StiDataSource DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                if (this.dataSource == value)
                    return;

                this.dataSource = value;
                this.SetDateSource();
            }
        }
        #endregion

        #region Methods

        private void Localize()
        {
            this.labelEmptyData.Text = StiLocalization.Get("PropertyMain", "NoElements");
            this.buttonAddGroup.Content = StiLocalization.Get("FormBand", "AddGroup").Replace("&", string.Empty);
        }

        private void DoScaling()
        {
            this.imageEmptyData.Source = StiGrayScaleImageHelper.Convert(StiDesignerWpfImages.Tasks.DataGroups());
        }

        private void SetDateSource()
        {
            foreach (StiListBoxItemWithDelete item in this.panelGroups.listBoxControls.Items)
            {
                var control = (StiGroupZoneControl)item.Tag;
                control.BuildTreeView(this.dataSource);
            }
        }

        public string[] GetResults()
        {
            var list = new List<string>();

            foreach (StiListBoxItemWithDelete item in this.panelGroups.listBoxControls.Items)
            {
                var control = (StiGroupZoneControl)item.Tag;

                string groups = control.comboBoxColumn.Header.ToString();
                if (groups == StiCloudDataBuilderEx.NoColumn)
                {
                    list.Add(string.Empty);
                }
                else
                {
                    if (control.comboBoxOrder.Text == StiLocalization.Get("PropertyEnum", "StiSortDirectionDesc"))
                    {
                        groups = "DESC" + groups;
                    }
                    else if (control.comboBoxOrder.Text == StiLocalization.Get("PropertyEnum", "StiSortDirectionNone"))
                    {
                        groups = "NONE" + groups;
                    }

                    list.Add(groups);
                }
            }
            return list.ToArray();
        }

        public void SetResults(string[] groups)
        {
            for (int index = 0; index < groups.Length; index++)
            {
                this.AddLevel(groups[index]);
            }
        }

        private void AddLevel()
        {
            this.AddLevel(StiCloudDataBuilderEx.NoColumn);
        }

        private void AddLevel(string column)
        {
            if (string.IsNullOrEmpty(column))
            {
                column = StiCloudDataBuilderEx.NoColumn;
            }

            var control = new StiGroupZoneControl(this);

            control.comboBoxOrder.Items.Add(StiLocalization.Get("PropertyEnum", "StiSortDirectionAsc"));
            control.comboBoxOrder.Items.Add(StiLocalization.Get("PropertyEnum", "StiSortDirectionDesc"));
            control.comboBoxOrder.Items.Add(StiLocalization.Get("PropertyEnum", "StiSortDirectionNone"));
            control.comboBoxOrder.SelectedIndex = 0;

            if (column.StartsWith("DESC", StringComparison.InvariantCulture))
            {
                control.comboBoxOrder.SelectedIndex = 1;
                column = column.Substring(4);
            }
            else if (column.StartsWith("NONE", StringComparison.InvariantCulture))
            {
                control.comboBoxOrder.SelectedIndex = 2;
                column = column.Substring(4);
            }

            control.comboBoxColumn.Header = column;
            control.BuildTreeView(this.dataSource);

            this.panelGroups.listBoxControls.InitDragDrop(control.listBoxItem);
            this.panelGroups.listBoxControls.Items.Add(control.listBoxItem);

            this.panelEmptyData.Visibility = Visibility.Collapsed;
            this.panelGroups.Visibility = Visibility.Visible;
        }

        internal void RemoveItem(StiListBoxItemWithDelete item)
        {
            this.panelGroups.RemoveByIndex(this.panelGroups.listBoxControls.Items.IndexOf(item));

            this.panelEmptyData.Visibility = (this.panelGroups.listBoxControls.Items.Count == 0).ToVisibility();
            this.panelGroups.Visibility = (this.panelGroups.listBoxControls.Items.Count > 0).ToVisibility();
        }

        #endregion

        #region Handlers

        private void ButtonAddGroup_Click(object sender, RoutedEventArgs e)
        {
            this.AddLevel();
        }

        #endregion

        #region StiColumnsGroup.ctor
        public StiColumnsGroup()
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Localize();
            this.DoScaling();
        }
        #endregion
    }
}
#endregion
#endif
