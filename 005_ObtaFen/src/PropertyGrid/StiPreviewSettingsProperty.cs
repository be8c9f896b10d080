/*
 * Shows the report's preview settings as a property-grid row: a read-only text box with a
 * localized caption, plus a "..." button that opens a modal editor for the designer's current
 * report.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.PropertyGrid;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
	#region StiPreviewSettingsProperty
	[System.ComponentModel.DesignTimeVisible(false)]
	public sealed class StiPreviewSettingsProperty : StiProperty
	{
        #region Methods
		private void Initialize()
		{
			var grid = CreateGrid(null, 32);

			var button = new StiButton3 { Width = 20, Height = 20, Content = "..." };
            button.Click += OnEditorClick;
			
			// The text cannot be typed into, so edits go through the button passed in
			// AdditionalData.
			var textBox = new StiTextBox
			{
				AdditionalData = button,
				VerticalAlignment = VerticalAlignment.Center,
				IsReadOnly = true,
				Text = "(" + StiLocalization.Get("PropertyMain", "PreviewSettings") + ")"
			};
			textBox.SetValue(Grid.ColumnProperty, 1);

            grid.Children.Add(textBox);
		}

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            var window = new Viewer.StiPreviewSettingsEditorWindow(Shell.DesignerControl.Report);
            // Owner is set before ShowDialog so the modal editor stays tied to the designer
            // window.
            window.Owner = Shell.designerControl.Parameters.GetRootWindow();
            window.ShowDialog();
        }
        #endregion

        public StiPreviewSettingsProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "PreviewSettings")
		{
			// Initialize runs after the base constructor.
			this.Initialize();
		}
	}
	#endregion
}
