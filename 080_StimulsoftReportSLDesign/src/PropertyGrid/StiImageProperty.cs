/*
 * Shows an image-related property of a single selected component as a read-only text summary, with
 * a button that opens the image editor window. startTab chooses which editor tab opens and also
 * how CheckValue reads the property: as any object, as a column-name string, as an StiExpression
 * or as an StiImageURLExpression. Initialize builds the box and the button and calls CheckValue
 * once. The window's Closed handler calls CheckValue again so the summary follows edits made in
 * the window, then returns focus to the designer.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.Components;
using System.Reflection;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiImageProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Kept as a field because CheckValue rewrites its text after the editor window closes.
        /// </summary>
        PropertyGridTextBox textBox;
        StiSLImageEditorWindow.StartTab startTab;
        #endregion

        #region Methods
        private void rbOpenEditor_Click(object sender, RoutedEventArgs e)
        {
            // The editor works on the first selected object only. Because of the as conversion, an
            // object that is not an StiImage reaches the window as null.
            var window = new StiSLImageEditorWindow(objs[0] as StiImage, startTab);
            window.Closed += new System.EventHandler(imageEditorWindow_Closed);
            window.Show();
        }

        private void imageEditorWindow_Closed(object sender, System.EventArgs e)
        {
            CheckValue();

            DesignerResetFocus();
        }

        private void CheckValue()
        {
            if (objs.Length == 1)
            {
                Type type = objs[0].GetType();
                PropertyInfo property = type.GetProperty(propertyName);
                object obj = property.GetValue(objs[0], null);

                // Each tab tests the property in its own form. A match sets the text and returns;
                // anything else falls through to the not-assigned label. For example, the ImageURL
                // tab with an expression whose Value is empty shows that label.
                switch (startTab)
                {
                    case StiSLImageEditorWindow.StartTab.Image:
                        if (obj != null)
                        {
                            // The image data itself is not shown, only the localized component
                            // name in parentheses.
                            textBox.Text = "(" + StiLocalization.Get("Components", "StiImage") + ")";
                            return;
                        }
                        break;

                    case StiSLImageEditorWindow.StartTab.DataColumn:
                        if (!string.IsNullOrEmpty(obj as string))
                        {
                            textBox.Text = obj as string;
                            return;
                        }
                        break;

                    case StiSLImageEditorWindow.StartTab.ImageData:
                        if ((obj as StiExpression) != null && !string.IsNullOrEmpty(((StiExpression)obj).Value))
                        {
                            textBox.Text = ((StiExpression)obj).Value;
                            return;
                        }
                        break;

                    case StiSLImageEditorWindow.StartTab.ImageURL:
                        if ((obj as StiImageURLExpression) != null && !string.IsNullOrEmpty(((StiImageURLExpression)obj).Value))
                        {
                            textBox.Text = ((StiImageURLExpression)obj).Value;
                            return;
                        }
                        break;
                }

                // Reached when the value is empty, when it has an unexpected type, or when the tab
                // has no case above.
                textBox.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
            }
            else
            {
                // With several objects selected, nothing is summarized.
                textBox.Text = string.Empty;
            }
        }

        private void Initialize()
       {
            Grid grid = CreateGrid(22);

            #region textBox 
            this.textBox = new PropertyGridTextBox();
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            this.textBox.Margin = new Thickness(3, 0, 2, 0);
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            // The box only displays the value; all edits go through the editor window.
            this.textBox.IsReadOnly = true;
            #endregion

            #region Check value
            CheckValue();
            #endregion

            #region Button editor
            PropertyGridButton button = new PropertyGridButton();
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += new RoutedEventHandler(rbOpenEditor_Click);
            #endregion           

            #region LayoutRoot children add
            grid.Children.Add(this.textBox);
            grid.Children.Add(button);
            #endregion
        }
        #endregion

        #region StiImageProperty
        public StiImageProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, StiSLImageEditorWindow.StartTab startTab)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.startTab = startTab;

            Initialize();
        }
        #endregion
    }
}
