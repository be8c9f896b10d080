/*
 * Edits the image stored in the "Key" property of the selected objects as a BitmapImage. The
 * read-only box shows only "[Image]" or "[NotAssigned]", never details. The button wraps the
 * current image in a temporary StiImage on the first page of the designer's report and opens the
 * image editor on it. When the editor closes with a positive result, its image is converted back
 * to a BitmapImage. That image is then stored in defaultValue, shown in the box and written to
 * every selected object.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Ink;
	using System.Windows.Input;
	using System.Windows.Media.Animation;
	using Stimulsoft.Controls.SL;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Report.Components;
	using System.Reflection;
	using System.Windows.Media.Imaging;
	using Stimulsoft.Report.SL.PropertyGrid;

	public class StiDialogInfoImageProperty : StiProperty
	{
		#region class Fields
		PropertyGridTextBox textBox;
		/// <summary>
		/// Current image as shown and as written; it stays null when several objects are selected,
		/// so the editor then opens empty.
		/// </summary>
		BitmapImage defaultValue;
		#endregion

		#region EventHandlers
		/// <summary>
		/// Requires a designer control whose report has at least one page; the temporary component
		/// exists only to carry the image into the editor.
		/// </summary>
		private void rbOpenEditor_Click(object sender, RoutedEventArgs e)
		{
			StiImage image = new StiImage();
			image.Page = this.propertyGrid.DesignerControl.Report.Pages[0];
			// The bitmap is converted at its own pixel size; a null image is passed on as null.
			image.Image = this.defaultValue == null ? null : Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetImage(this.defaultValue, this.defaultValue.PixelWidth, this.defaultValue.PixelHeight);
			StiSLImageEditorWindow windowImageEditor = new StiSLImageEditorWindow(image, StiSLImageEditorWindow.StartTab.Image);
			windowImageEditor.Closed += new EventHandler(imageEditorWindow_Closed);
			windowImageEditor.Show();
		}

		private void imageEditorWindow_Closed(object sender, EventArgs e)
		{
			StiSLImageEditorWindow imageWindow = (StiSLImageEditorWindow)sender;
			if (imageWindow.DialogResult)
			{
				// A null result from the conversion is stored as null and shown as NotAssigned.
				this.defaultValue = Stimulsoft.Controls.Wpf.Extensions.ToBitmapImage(imageWindow.image.Image);
				this.textBox.Text = this.defaultValue == null ? "[" + StiLocalization.Get("Report", "NotAssigned") + "]" : "[" + StiLocalization.Get("PropertyMain", "Image") + "]";
                this.SetNewValue(null);
			}
			this.DesignerResetFocus();
		}
		#endregion

		/// <summary>
		/// The argument is unused: defaultValue, set by the editor's close handler, is what gets
		/// written.
		/// </summary>
		protected override void SetNewValue(object value)
		{
			for (int index = 0; index < this.objs.Length; index++)
			{
				Type t = this.objs[index].GetType();
				PropertyInfo pi = t.GetProperty(this.propertyName);
				pi.SetValue(this.objs[index], this.defaultValue, null);
			}
			this.InvokeChangeValue();
		}

		private void CheckValue()
		{
			// With several objects selected the image is not read, leaving defaultValue null.
			if (this.objs.Length != 1) return;

			Type t = this.objs[0].GetType();
			PropertyInfo pi = t.GetProperty(this.propertyName);
			// A value that is not a BitmapImage is treated as no image.
			this.defaultValue = pi.GetValue(this.objs[0], null) as BitmapImage;
		}

		private void Initialize()
		{
			Grid rootGrid = this.CreateGrid(22);

			this.CheckValue();

			this.textBox = new PropertyGridTextBox();
			this.textBox.SetValue(Grid.ColumnProperty, 1);
			this.textBox.Margin = new Thickness(3, 0, 2, 0);
			this.textBox.SetValue(Grid.ColumnProperty, 1);
			this.textBox.IsReadOnly = true;
			this.textBox.Text = this.defaultValue == null ? "[" + StiLocalization.Get("Report", "NotAssigned") + "]" : "[" + StiLocalization.Get("PropertyMain", "Image") + "]";

			PropertyGridButton btn = new PropertyGridButton();
			btn.SetValue(Grid.ColumnProperty, 1);
			btn.Click += new RoutedEventHandler(rbOpenEditor_Click);

			rootGrid.Children.Add(this.textBox);
			rootGrid.Children.Add(btn);
		}

		public StiDialogInfoImageProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "Key")
		{
			this.startEvent = true;
			this.Initialize();
		}
	}
}
