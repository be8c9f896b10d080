using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The SL designer's property grid control (also placed in the chart editors' windows): a column of rows for
    /// the selected object; a row that writes a value redraws the designer through the grid. For a SelectedObject
    /// it shows a row for each public bool and int property that can be written.
    /// </summary>
    public class StiPropertyGrid : ContentControl, IStiPropertyGrid
    {
        #region Fields
        internal StiSLDesignerControl designerControl;
        private object selectedObject;
        private readonly StackPanel rows = new StackPanel();
        private static readonly Dictionary<StiPropertyGridImage, ImageSource> images = new Dictionary<StiPropertyGridImage, ImageSource>();
        #endregion

        #region Events
        /// <summary>
        /// Raised when a row wrote a new value into the selected objects.
        /// </summary>
        public event EventHandler ValueChanged;
        #endregion

        #region Properties
        public StiSLDesignerControl DesignerControl
        {
            get { return designerControl; }
            set { designerControl = value; }
        }

        private bool isLocalizePropertyGrid = true;
        public bool IsLocalizePropertyGrid
        {
            get { return isLocalizePropertyGrid; }
            set
            {
                isLocalizePropertyGrid = value;
                StiPropertyGridHelper.IsLocalizePropertyGrid = value;
            }
        }

        public object SelectedObject
        {
            get { return selectedObject; }
            set
            {
                selectedObject = value;
                BuildRows();
            }
        }
        #endregion

        #region Methods
        private void BuildRows()
        {
            rows.Children.Clear();
            if (selectedObject == null) return;

            var objs = new[] { selectedObject };
            foreach (PropertyInfo property in selectedObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0) continue;

                if (property.PropertyType == typeof(bool))
                    rows.Children.Add(new StiBoolProperty(this, objs, property.Name, false, false, false, true));
                else if (property.PropertyType == typeof(int))
                    rows.Children.Add(new StiIntProperty(this, objs, property.Name, false, false, false, true));
            }
        }

        public void OnChangeValue()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public void UpdateReport(bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool updateSelection)
        {
            if (updatePage && designerControl != null)
                designerControl.Refresh();
            if (updatePropertyGrid)
                BuildRows();
        }

        /// <summary>
        /// The grid's image of the id, from the assembly's PropertyGrid/Images folder (one bitmap for each id).
        /// </summary>
        public ImageSource GetImage(StiPropertyGridImage image)
        {
            if (!images.TryGetValue(image, out ImageSource source))
            {
                source = new BitmapImage(new Uri(string.Format("/Stimulsoft.Report.SLDesign;component/PropertyGrid/Images/{0}.png", image), UriKind.RelativeOrAbsolute));
                images[image] = source;
            }
            return source;
        }

        public Image GetImageControl(StiPropertyGridImage image)
        {
            return new Image { Width = 16, Height = 16, Stretch = Stretch.None, Source = GetImage(image) };
        }
        #endregion

        public StiPropertyGrid()
        {
            Content = new ScrollViewer { Content = rows, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }
    }
}
