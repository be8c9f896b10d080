/*
 * Edits an image-valued property through a read-only text box and a "..." button that opens the
 * image editor. At construction, CheckValue copies the current image from a single selected object
 * into defaultValue, and the text box shows either a "not assigned" label or an "image" label.
 * Clicking the button wraps defaultValue in a temporary StiImage and launches the editor. When the
 * editor closes, EditorWindow_Closed is called. If the edit was accepted, it takes the edited
 * image back into defaultValue and calls SetNewValue, which writes defaultValue to every selected
 * object.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiDialogInfoImageProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Shows only a bracketed label, never the image itself; its text is refreshed after an
        /// accepted edit.
        /// </summary>
        private StiTextBox textBox = null;
        /// <summary>
        /// Holds the image being edited; it is filled from the selected object, replaced by an
        /// accepted edit, and is the value SetNewValue writes.
        /// </summary>
        private System.Drawing.Image defaultValue = null;
        /// <summary>
        /// The temporary image component passed to the image editor.
        /// </summary>
        private StiImage editorImage = null;
        #endregion

        #region Methods
        /// <summary>
        /// The value argument is ignored: every selected object receives defaultValue, so callers
        /// must update defaultValue first. oldValue ends as the value read from the last object
        /// that has the property.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;

            foreach (object obj in Objs)
            {
                PropertyInfo pinfo = obj.GetType().GetProperty(PropertyName);
                if (pinfo != null)
                {
                    oldValue = pinfo.GetValue(obj);
                    pinfo.SetValue(obj, defaultValue, null);
                }
            }

            InvokeValueChanged(oldValue, defaultValue);
        }

        private void CheckValue()
        {
            // With zero or several selected objects, defaultValue stays null and the text box
            // shows the not-assigned label.
            if (Objs.Length != 1) return;

            PropertyInfo pinfo = Objs[0].GetType().GetProperty(PropertyName);
            defaultValue = pinfo.GetValue(Objs[0], null) as System.Drawing.Image;
        }

        private void Initialize()
        {
            CheckValue();

            //Create editor button 
            var buttonSet = new StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "..."
            };
            buttonSet.Click += OnEditorClick;

            //Create textbox 
            textBox = new StiTextBox
            {
                AdditionalData = buttonSet,
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = true,
                Text = defaultValue == null ? "[" + StiLocalization.Get("Report", "NotAssigned") + "]"
                    : "[" + StiLocalization.Get("PropertyMain", "Image") + "]"
            };
            // Column 1 of the grid made by CreateGrid; the button reaches the layout through
            // AdditionalData.
            textBox.SetValue(Grid.ColumnProperty, 1);

            //Create internal grid
            var grid = CreateGrid();

            //Add textbox to grid
            grid.Children.Add(this.textBox);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // This component exists only to carry the image into and out of the editor, attached
            // to the report's first page.
            var image = new StiImage { Page = Shell.DesignerControl.Report.Pages[0] };
            image.PutImage(defaultValue);
            editorImage = image;

            StiModalDialogLauncher.RunImageEditorWindow(Shell.designerControl,
                image, null, EditorWindow_Closed, StiCloudImageEditorWindow.StartTab.None);
        }

        private void EditorWindow_Closed(object sender, EventArgs e)
        {
            var window = (StiCloudImageEditorWindow)sender;

            // A cancelled editor leaves defaultValue and the objects unchanged, but focus is still
            // reset.
            if (window.ResDialogResult)
            {
                defaultValue = editorImage.TakeImage();
                textBox.Text = defaultValue == null ? "[" + StiLocalization.Get("Report", "NotAssigned") + "]" :
                    "[" + StiLocalization.Get("PropertyMain", "Image") + "]";
                // null is enough here because SetNewValue writes defaultValue regardless of its
                // argument.
                SetNewValue(null);
            }

            Shell.DesignerResetFocus();
        }
        #endregion

        public StiDialogInfoImageProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Key")
        {
            Initialize();
        }
    }
}
