/*
 * Shows a fixed "(Styles)" label with a button that opens the style designer; this row never reads
 * or writes the property value itself. When the designer window closes, styles are applied again
 * to the designer's report and the designer refreshes.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiReportStylesProperty : StiProperty
    {
        #region Methods.Private
        private void Initialize()
        {
            var button = new StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "...",
            };
            button.Click += OnBtnClick;

            var textBox = new StiTextBox
            {
                AdditionalData = button,
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                IsReadOnly = true,
                Text = "(" + StiLocalization.Get("PropertyMain", "Styles") + ")"
            };
            textBox.SetValue(Grid.ColumnProperty, 1);

            var panel = CreateGrid(null, 32);
            panel.Children.Add(textBox);
        }

        private void OnBtnClick(object sender, RoutedEventArgs e)
        {
            // The click is marked handled before the designer opens.
            e.Handled = true;

            var designerControl = Shell.designerControl;
            // OnWindowClosed is passed as the callback that runs when the style designer closes.
            StiModalDialogLauncher.RunStyleDesignerWindow(designerControl, null, this.OnWindowClosed);
        }

        /// <summary>
        /// No dialog result is checked here, so styles are applied again and the designer refreshed
        /// after every close, whether or not anything changed.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            var designerControl = Shell.designerControl;
            // Styles are applied again before Refresh, so the redraw reflects any edited styles.
            designerControl.Report.ApplyStyles();
            designerControl.Refresh();
        }
        #endregion

        #region Constructor
        public StiReportStylesProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Styles")
        {
            Initialize();
        }
        #endregion
    }
}
