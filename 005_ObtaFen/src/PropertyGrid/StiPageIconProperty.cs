/*
 * Shows a page's icon as a read-only text box with an editor button; the text reads as not
 * assigned when the icon is null and as an image otherwise. Initialize runs straight from the
 * constructor and treats the first selected object as a StiPage. Clicking the button opens the
 * icon editor as a modal dialog. On OK the icon is assigned directly to that page, the report is
 * marked modified, the text is refreshed and the designer redraws the page. SetNewValue is a
 * separate path that writes a value by reflection to every selected object.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiPageIconProperty : StiProperty
    {
        #region Fields
        private StiPage page;

        private StiTextBox textBox;
        #endregion
        #region Methods
        protected override void SetNewValue(object value)
        {
            object oldValue = null;

            foreach (var obj in Objs)
            {
                var prop = obj.GetType().GetProperty(PropertyName);
                if (prop != null)
                {
                    // Overwritten for each object, so the old value passed on is the last
                    // object's.
                    oldValue = prop.GetValue(obj);

                    prop.SetValue(obj, value, null);
                }
            }
            UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid, false);

            InvokeValueChanged(oldValue, value);
        }

        private void Initialize()
        {
            // Only the first selected object is used, so the icon button edits this one page.
            this.page = Objs[0] as StiPage;

            var btn = new StiButton3();
            btn.Click += new RoutedEventHandler(OnEditorClick);

            this.textBox = new StiTextBox
            {
                AdditionalData = btn,
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = true,
                Text = page.Icon == null ? ("[" + StiLocalization.Get("Report", "NotAssigned") + "]") : ("(" + StiLocalization.Get("Components", "StiImage") + ")"),
            };
            this.textBox.SetValue(Grid.ColumnProperty, 1);

            var grid = CreateGrid(null, 32);
            grid.Children.Add(this.textBox);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            var window = new StiIconEditorWindow(Shell.designerControl, this.page.Icon);
            window.Owner = Shell.designerControl.Parameters.GetRootWindow();
            if (window.ShowDialog() == true)
            {
                // Assigned directly to the page, so SetNewValue and its InvokeValueChanged call
                // are not used on this path.
                this.page.Icon = window.Image;

                // A page not attached to a report has no report to mark as modified.
                if (this.page.Report != null)
                    this.page.Report.IsModified = true;

                // The same text rule as in Initialize, applied to the new icon, which may be null.
                this.textBox.Text = page.Icon == null ? ("[" + StiLocalization.Get("Report", "NotAssigned") + "]") : ("(" + StiLocalization.Get("Components", "StiImage") + ")");

                Shell.designerControl.Builder.UpdatePage(this.page);
            }
        }
        #endregion

        public StiPageIconProperty(IStiPropertyGrid propertyGrid, object[] objs, StiPropertyNameViewMode nameMode = StiPropertyNameViewMode.Name)
            : base(propertyGrid, objs, "Icon")
        {
            this.NameMode = nameMode;
            // Built at construction rather than on Loaded, so Objs must already hold the page.
            Initialize();
        }
    }
}
