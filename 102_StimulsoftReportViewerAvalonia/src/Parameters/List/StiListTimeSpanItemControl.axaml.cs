/*
 * Edits one time value as a row of a list parameter. The constructor loads the XAML, binds the
 * picker and remove button by name, then seeds the picker from a time-span dialog item's Key.
 * Value reads the picker's selected time. The remove button passes this row to buttonInfo.Control
 * for removal.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using System.Collections.Generic;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.List
{
    public class StiListTimeSpanItemControl : UserControl, IStiListItemControl
    {
        #region Fields
        private ButtonListInfo buttonInfo;
        internal StiTimePicker dateTimePicker;
        internal Button buttonRemove;
        #endregion

        #region Properties
        public object Value
        {
            get
            {
                return this.dateTimePicker.SelectedTime;
            }
        }
        #endregion

        #region Methods
        public void SetFocus()
        {
            this.dateTimePicker.Focus();
        }

        public override string ToString()
        {
            // An empty selection gives an empty string rather than null.
            return this.Value?.ToString() ?? string.Empty;
        }
        #endregion

        #region Events
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            this.buttonInfo.Control.RemoveItem(this);
        }
        #endregion

        #region Constructors
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            // Initialize controls after AvaloniaXamlLoader.Load.
            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.dateTimePicker = nameScope.Find<StiTimePicker>("dateTimePicker");
                this.buttonRemove = nameScope.Find<Button>("buttonRemove");
            }
        }


        public StiListTimeSpanItemControl() : this(new ButtonListInfo(), new StiTimeSpanDialogInfoItem(), true)
        {
        }

        public StiListTimeSpanItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            // Must run first, because the lines below use dateTimePicker and buttonRemove, which
            // stay null until the name-scope lookup fills them.
            InitializeComponent();
            
            this.buttonInfo = btInfo;
            this.buttonRemove.Content = StiReportViewerImages.Actions.Remove().ToImage();
            this.dateTimePicker.IsEnabled = isEnabled;

            // Any other item type leaves the picker at its default time.
            var tsInfoItem = infoItem as StiTimeSpanDialogInfoItem;
            if (tsInfoItem != null)
            {
                this.dateTimePicker.SelectedTime = tsInfoItem.Key;
            }
        }

        /// <summary>
        /// A call with no arguments resolves to the private overload above; with loadXaml false,
        /// this one only looks up the two controls again in the existing name scope.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }

            // Initialize controls after AvaloniaXamlLoader.Load.
            this.dateTimePicker = this.FindNameScope()?.Find<StiTimePicker>("dateTimePicker");
            this.buttonRemove = this.FindNameScope()?.Find<Button>("buttonRemove");
        }
        #endregion
    }
}
