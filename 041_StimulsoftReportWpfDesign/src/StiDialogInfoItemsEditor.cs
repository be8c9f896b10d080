using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The list of values of a request-from-user variable: one row an item (checked, key, label); OK writes the rows
    /// back into the variable window's list as items of the variable's value type (a key kept as typed, read by the
    /// item's type when used).
    /// </summary>
    public class StiDialogInfoItemsEditor : StiWindow
    {
        #region class Row
        public class Row
        {
            public bool Checked { get; set; } = true;

            public string Key { get; set; }

            public string Label { get; set; }
        }
        #endregion

        #region Fields
        private readonly List<StiDialogInfoItem> items;
        private readonly Type variableType;
        private readonly ObservableCollection<Row> rows;
        #endregion

        #region Methods
        private static bool Is(Type type, params Type[] types) => types.Contains(type) || types.Contains(Nullable.GetUnderlyingType(type));

        private StiDialogInfoItem NewItem()
        {
            if (Is(variableType, typeof(sbyte), typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong),
                typeof(ByteList), typeof(ShortList), typeof(IntList), typeof(LongList)))
                return new StiLongDialogInfoItem();
            if (Is(variableType, typeof(float), typeof(double), typeof(FloatList), typeof(DoubleList))) return new StiDoubleDialogInfoItem();
            if (Is(variableType, typeof(decimal), typeof(DecimalList))) return new StiDecimalDialogInfoItem();
            if (Is(variableType, typeof(DateTime), typeof(DateTimeList))) return new StiDateTimeDialogInfoItem();
            if (Is(variableType, typeof(TimeSpan), typeof(TimeSpanList))) return new StiTimeSpanDialogInfoItem();
            if (Is(variableType, typeof(bool), typeof(BoolList))) return new StiBoolDialogInfoItem();
            if (Is(variableType, typeof(char), typeof(CharList))) return new StiCharDialogInfoItem();
            if (Is(variableType, typeof(Guid), typeof(GuidList))) return new StiGuidDialogInfoItem();
            return new StiStringDialogInfoItem();
        }

        private void Save()
        {
            items.Clear();
            foreach (var row in rows.Where(r => !string.IsNullOrEmpty(r.Key)))
            {
                var item = NewItem();
                item.KeyObject = row.Key;
                item.Label = row.Label;
                item.Checked = row.Checked;
                items.Add(item);
            }
        }
        #endregion

        public StiDialogInfoItemsEditor(StiWpfDesignerControl designer, List<StiDialogInfoItem> items, Type variableType, StiVariableEditWindow editForm)
        {
            this.items = items;
            this.variableType = variableType;
            this.rows = new ObservableCollection<Row>(items.Select(i => new Row { Checked = i.Checked, Key = i.KeyObject?.ToString(), Label = i.Label }));

            this.Title = StiLocalization.Get("FormDictionaryDesigner", "Items");
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(450, 400), true);

            var grid = new DataGrid { ItemsSource = rows, AutoGenerateColumns = false, CanUserAddRows = true, CanUserDeleteRows = true };
            grid.Columns.Add(new DataGridCheckBoxColumn { Binding = new System.Windows.Data.Binding(nameof(Row.Checked)) });
            grid.Columns.Add(new DataGridTextColumn { Header = StiLocalization.Get("PropertyMain", "Key"), Binding = new System.Windows.Data.Binding(nameof(Row.Key)), Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
            grid.Columns.Add(new DataGridTextColumn { Header = StiLocalization.Get("PropertyMain", "Label"), Binding = new System.Windows.Data.Binding(nameof(Row.Label)), Width = new DataGridLength(1, DataGridLengthUnitType.Star) });

            StiCodeWindowHelper.SetContent(this, grid, () =>
            {
                    grid.CommitEdit(DataGridEditingUnit.Row, true);
                    Save();
            }, new System.Drawing.Size(450, 400));
        }
    }
}
