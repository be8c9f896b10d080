using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Dictionary;

#if WPF || AVALONIA

#region StiColumnsResults

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiColumnsResults.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiColumnsResults : UserControl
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
            this.buttonAddResult.Content = StiLocalization.Get("FormBand", "AddResult").Replace("&", "");
            this.labelEmptyData.Text = StiLocalization.Get("PropertyMain", "NoElements");
        }

        private void DoScaling()
        {
            this.imageEmptyData.Source = StiGrayScaleImageHelper.Convert(StiDesignerWpfImages.Tasks.DataSummary());
        }

        private void SetDateSource()
        {
            foreach (StiListBoxItemWithDelete item in this.panelResults.listBoxControls.Items)
            {
                var control = (StiResultsZoneControl)item.Tag;
                control.BuildTreeView(this.dataSource);
            }
        }

        public string[] GetResults(Hashtable names)
        {
            var list = new List<string>();

            for (int index = 0; index < this.panelResults.listBoxControls.Items.Count; index++)
            {
                var item = this.panelResults.listBoxControls.Items[index] as StiListBoxItemWithDelete;

                var control = (StiResultsZoneControl)item.Tag;

                string total = control.comboBoxColumn.Header.ToString();
                string function = control.comboBoxFunction.Text;
                string name = control.textBoxName.Text;

                int i = 2;
                if (name == "Count") name += "1";

                while (names[name] != null)
                {
                    name = control.textBoxName.Text + i++;
                }

                names[name] = name;
                list.Add(total == StiCloudDataBuilderEx.NoColumn ? string.Empty : total);
                list.Add(function == StiCloudDataBuilderEx.NoColumn ? string.Empty : function);
                list.Add(name);
            }
            return list.ToArray();
        }

        public void SetResults(string[] totals)
        {
            for (int index = 0; index < totals.Length;)
            {
                this.AddLevel(totals[index++], totals[index++], totals[index++]);
            }
        }

        private void AddLevel()
        {
            this.AddLevel(StiCloudDataBuilderEx.NoColumn, StiCloudDataBuilderEx.NoColumn, string.Empty);
        }

        private void AddLevel(string column, string function, string name)
        {
            if (string.IsNullOrEmpty(function))
            {
                function = StiCloudDataBuilderEx.NoColumn;
            }
            if (string.IsNullOrEmpty(column))
            {
                column = StiCloudDataBuilderEx.NoColumn;
            }

            var control = new StiResultsZoneControl(this);

            control.comboBoxColumn.Header = column;

            control.comboBoxFunction.Items.Add(StiCloudDataBuilderEx.NoColumn);
            control.comboBoxFunction.Items.Add("Sum");
            control.comboBoxFunction.Items.Add("SumDistinct");
            control.comboBoxFunction.Items.Add("Count");
            control.comboBoxFunction.Items.Add("CountDistinct");
            control.comboBoxFunction.Items.Add("Min");
            control.comboBoxFunction.Items.Add("Max");
            control.comboBoxFunction.Items.Add("MinDate");
            control.comboBoxFunction.Items.Add("MaxDate");
            control.comboBoxFunction.Items.Add("MinTime");
            control.comboBoxFunction.Items.Add("MaxTime");
            control.comboBoxFunction.Items.Add("MinStr");
            control.comboBoxFunction.Items.Add("MaxStr");
            control.comboBoxFunction.Items.Add("Median");
            control.comboBoxFunction.Items.Add("Mode");
            control.comboBoxFunction.Items.Add("Avg");
            control.comboBoxFunction.Items.Add("First");
            control.comboBoxFunction.Items.Add("Last");
            control.comboBoxFunction.Text = function;

            control.textBoxName.Text = name;
            control.BuildTreeView(this.dataSource);

            this.panelResults.listBoxControls.InitDragDrop(control.listBoxItem);
            this.panelResults.listBoxControls.Items.Add(control.listBoxItem);

            this.panelEmptyData.Visibility = Visibility.Collapsed;
            this.panelResults.Visibility = Visibility.Visible;
        }

        internal void RemoveItem(StiListBoxItemWithDelete item)
        {
            this.panelResults.RemoveByIndex(this.panelResults.listBoxControls.Items.IndexOf(item));

            this.panelEmptyData.Visibility = (this.panelResults.listBoxControls.Items.Count == 0).ToVisibility();
            this.panelResults.Visibility = (this.panelResults.listBoxControls.Items.Count > 0).ToVisibility();
        }

        #endregion

        #region Handlers

        private void ButtonAddResult_Click(object sender, RoutedEventArgs e)
        {
            this.AddLevel();
        }

        #endregion

        #region StiColumnsResults.ctor
        public StiColumnsResults()
        {
            this.InitializeComponent();
            this.Localize();
            this.DoScaling();
        }
        #endregion
    }
}
#endregion
#endif
