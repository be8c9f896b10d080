/*
 * Edits a NameValueCollection of headers as key/value rows in a grid. Build turns the collection
 * into a row list with three blank rows appended, and binds it as the grid's DataContext. After
 * the dialog returns true, GetHeaders reads that same list back into a new collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.Dictionary
{
    public partial class StiHeadersEditWindow : StiWindow
    {
        public StiHeadersEditWindow(NameValueCollection headers)
        {
            InitializeComponent();
            Localize();
            Build(headers);
        }

        private void Localize()
        {
            Title = Loc.Get("FormViewer", "Editor");
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            labelHeaders.Text = Loc.Get("PropertyMain", "Headers");
            columnKey.Header = Loc.GetMain("Key");
            columnValue.Header = Loc.GetMain("Value");
        }

        private void Build(NameValueCollection headers)
        {
            var rows = new List<RowItem>();
            for (int i = 0; i < headers.Count; i++)
            {
                string key = headers.GetKey(i);
                string[] values = headers.GetValues(i);
                // A key with several values shows only its first one, so GetHeaders returns a
                // single value for that key.
                string value = values == null ? "" : values.FirstOrDefault();

                rows.Add(new RowItem{ Key = key ?? "", Value = value ?? "" });
            }
            // Three empty rows let the user add new headers; left blank, they are dropped by
            // GetHeaders.
            rows.Add(new RowItem());
            rows.Add(new RowItem());
            rows.Add(new RowItem());

            this.gridData.DataContext = rows;
        }

        public NameValueCollection GetHeaders()
        {
            // Relies on Build having set the DataContext to a List<RowItem>.
            var rows = (List<RowItem>)this.gridData.DataContext;

            var headers = new NameValueCollection();
            foreach (var row in rows)
            {
                string key = row.Key;
                string value = row.Value;

                // A row is kept if either side is non-blank, for example an empty key with value
                // "x". Repeated keys are merged by Add into one key with several values.
                if (!string.IsNullOrWhiteSpace(key) || !string.IsNullOrWhiteSpace(value))
                {
                    headers.Add(key, value);
                }
            }

            return headers;
        }

        /// <summary>
        /// Mutable row object bound to the grid's key and value columns.
        /// </summary>
        private class RowItem
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false.
            Close();
        }
    }
}
