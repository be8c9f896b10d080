/*
 * Shows one date entry of a list parameter as a date picker with a remove button. The constructor
 * seeds the picker from a date-time dialog item. Value and ToString read the selection back as a
 * DateTime. The remove button hands this row to the list control held in the button info for
 * removal.
 */
using Avalonia;
using Avalonia.Layout;
using System;
using Avalonia.Controls;
using Avalonia.Platform;
using Avalonia.Interactivity;
using Avalonia.Data;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using System.Collections.Generic;
using Avalonia.Input;
using Avalonia.Threading;
using Stimulsoft.Base.Drawing;
using Avalonia.Media.Imaging;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.List
{
    public class StiListDateTimeItemControl : UserControl, IStiListItemControl
    {
        ButtonListInfo buttonInfo;
        internal StiDatePicker dateTimePicker;
        internal Button buttonRemove;

        public object Value
        {
            get
            {
                // With no date selected, the default offset's DateTime is DateTime.MinValue, so an
                // empty picker still yields a value and never null; the offset part is dropped.
                return dateTimePicker.SelectedDate.GetValueOrDefault().DateTime;
            }
        }

        public void SetFocus()
        {
            dateTimePicker.Focus();
        }

        public override string ToString()
        {
            // Formats with the current culture, and shows DateTime.MinValue when nothing is
            // selected.
            return dateTimePicker.SelectedDate.GetValueOrDefault().DateTime.ToString();
        }

        void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            this.buttonInfo.Control.RemoveItem(this);
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.dateTimePicker = nameScope.Find<StiDatePicker>("dateTimePicker");
                this.buttonRemove = nameScope.Find<Button>("buttonRemove");
            }
        }
        
        public StiListDateTimeItemControl()
            : this(new ButtonListInfo(), new StiDateTimeDialogInfoItem(), true)
        {
        }

        public StiListDateTimeItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            this.buttonInfo = btInfo;
            this.InitializeComponent();

            buttonRemove.Content = StiReportViewerImages.Actions.Remove().ToImage();
            
            // Unlike the text rows, editing is turned off by disabling the whole picker.
            this.dateTimePicker.IsEnabled = isEnabled;

            // Any other item leaves the picker with no selection, so Value gives
            // DateTime.MinValue.
            if (infoItem is StiDateTimeDialogInfoItem)
                this.dateTimePicker.SelectedDate = ((StiDateTimeDialogInfoItem)infoItem).Key;
        }

        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);

            this.dateTimePicker = this.FindNameScope()?.Find<StiDatePicker>("dateTimePicker");
            this.buttonRemove = this.FindNameScope()?.Find<Button>("buttonRemove");
        }
    }
}
