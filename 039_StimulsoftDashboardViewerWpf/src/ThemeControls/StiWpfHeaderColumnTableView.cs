/*
 * Header cell of a table column in the WPF dashboard viewer. The constructor takes the label and
 * alignments from the column definitions and creates a resize splitter tied back to this header.
 * The control template, applied later, supplies the sort and filter images. Sort state lives in
 * dependency properties for the template to bind to, and UpdateSortInfo keeps the sort image's
 * rotation in step with them whether it runs before or after OnApplyTemplate.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Meters;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Components;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiWpfHeaderColumnTableView : Control
    {
        #region Properties

        /// <summary>
        /// Resize handle created together with the header; its Tag points back to this header.
        /// </summary>
        public StiWpfSplitterTableView Splitter { get; }

        public StiWpfColumnDrawing Column { get; private set; }

        public IStiMeter Meter { get; private set; }

        public StiColumnDefinitionEx ColumnData { get; set; }

        public StiColumnDefinitionEx ColumnFooterDefinition { get; set; }

        public string HeaderText
        {
            get
            {
                return (string)GetValue(HeaderTextProperty);
            }
            set
            {
                SetValue(HeaderTextProperty, value);
            }
        }

        public HorizontalAlignment HeaderHorizontalAlignment
        {
            get
            {
                return (HorizontalAlignment)GetValue(HeaderHorizontalAlignmentProperty);
            }
            set
            {
                SetValue(HeaderHorizontalAlignmentProperty, value);
            }
        }

        public Visibility ShowArrow
        {
            get
            {
                return (Visibility)GetValue(ShowArrowProperty);
            }
            set
            {
                SetValue(ShowArrowProperty, value);
            }
        }


        public Visibility ShowFilter
        {
            get
            {
                return (Visibility)GetValue(ShowFilterProperty);
            }
            set
            {
                SetValue(ShowFilterProperty, value);
            }
        }

        public Visibility ShowSort
        {
            get
            {
                return (Visibility)GetValue(ShowSortProperty);
            }
            set
            {
                SetValue(ShowSortProperty, value);
            }
        }

        public bool IsAscending
        {
            get
            {
                return (bool)GetValue(IsAscendingProperty);
            }
            set
            {
                SetValue(IsAscendingProperty, value);
            }
        }

        public string SortIndex
        {
            get
            {
                return (string)GetValue(SortIndexProperty);
            }
            set
            {
                SetValue(SortIndexProperty, value);
            }
        }
        #endregion

        #region Dependency Properties
        public static readonly DependencyProperty HeaderTextProperty
            = DependencyProperty.Register("HeaderText", typeof(string), typeof(StiWpfHeaderColumnTableView));
        /// <summary>
        /// Defaults: centered header text, visible arrow, collapsed filter and sort icons,
        /// ascending order and an empty sort index.
        /// </summary>
        public static readonly DependencyProperty HeaderHorizontalAlignmentProperty
            = DependencyProperty.Register("HeaderHorizontalAlignment", typeof(HorizontalAlignment), typeof(StiWpfHeaderColumnTableView), new PropertyMetadata(HorizontalAlignment.Center));
        public static readonly DependencyProperty ShowArrowProperty 
            = DependencyProperty.Register("ShowArrow", typeof(Visibility), typeof(StiWpfHeaderColumnTableView), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty ShowFilterProperty
            = DependencyProperty.Register("ShowFilter", typeof(Visibility), typeof(StiWpfHeaderColumnTableView), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty ShowSortProperty 
            = DependencyProperty.Register("ShowSort", typeof(Visibility), typeof(StiWpfHeaderColumnTableView), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty IsAscendingProperty 
            = DependencyProperty.Register("IsAscending", typeof(bool), typeof(StiWpfHeaderColumnTableView), new PropertyMetadata(true));
        public static readonly DependencyProperty SortIndexProperty
            = DependencyProperty.Register("SortIndex", typeof(string), typeof(StiWpfHeaderColumnTableView), new PropertyMetadata(string.Empty));
        #endregion

        /// <summary>
        /// Sort image from the template; null until OnApplyTemplate runs, or when the template has
        /// no part named imageSort.
        /// </summary>
        Image imageSort;

        public StiWpfHeaderColumnTableView(StiWpfColumnDrawing column, IStiMeter meter, Components.Table.StiTableColumn tableColumn)
        {
            this.Column = column;
            this.Meter = meter;
            this.HeaderText = StiLabelHelper.GetLabel(column.Column);
            // Content alignment comes from the column's own HorAlignment, while the header
            // alignment below comes from tableColumn.HeaderAlignment.
            this.HorizontalContentAlignment = ConvertAlignment(column.Column);

            // Values other than Left, Center and Right leave the Center default in place.
            switch (tableColumn.HeaderAlignment)
            {
                case StiHorAlignment.Left:
                    this.HeaderHorizontalAlignment = HorizontalAlignment.Left;
                    break;
                case StiHorAlignment.Center:
                    this.HeaderHorizontalAlignment = HorizontalAlignment.Center;
                    break;
                case StiHorAlignment.Right:
                    this.HeaderHorizontalAlignment = HorizontalAlignment.Right;
                    break;
            }

            // A 6-unit-wide strip at the right edge gives a grab area on the column border.
            this.Splitter = new StiWpfSplitterTableView()
            {
                Width = 6,
                Tag = this,
                HorizontalAlignment = HorizontalAlignment.Right
            };
        }

        /// <summary>
        /// Maps the component's horizontal alignment to the WPF value; anything other than Left,
        /// Center or Right throws NotSupportedException.
        /// </summary>
        static HorizontalAlignment ConvertAlignment(object component)
        {
            var horAlignment = component as Report.Components.IStiHorAlignment;

            switch (horAlignment.HorAlignment)
            {
                case Base.Drawing.StiHorAlignment.Left:
                    {
                        return HorizontalAlignment.Left;
                    }
                case Base.Drawing.StiHorAlignment.Center:
                    {
                        return HorizontalAlignment.Center;
                    }
                case Base.Drawing.StiHorAlignment.Right:
                    {
                        return HorizontalAlignment.Right;
                    }
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Updates sort visibility, direction and the order badge. Index 0 shows no number, and any
        /// other index is shown as text, e.g. 2 gives "2".
        /// </summary>
        internal void UpdateSortInfo(bool show, bool ascending, int index)
        {
            this.ShowSort = show.ToVisibility();
            this.IsAscending = ascending;
            this.SortIndex = index == 0 ? string.Empty : index.ToString();

            // Before the template is applied there is no image to rotate; OnApplyTemplate later
            // sets the rotation from IsAscending, so the state still matches.
            if (this.imageSort != null)
            {
                // Ascending keeps the image upright, and descending turns it 180 degrees.
                var angle = ascending ? 0 : 180;
                ((RotateTransform)imageSort.RenderTransform).Angle = angle;
            }
        }

        /// <summary>
        /// Rendered width, so it is 0 until layout has run.
        /// </summary>
        public double GetColumnActualWidth()
        {
            return ActualWidth;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.imageSort = GetTemplateChild("imageSort") as Image;

            var filterImage = GetTemplateChild("imageFilter") as Image;

            // At 100% UI scale the normal images are used at natural size. At any other scale the
            // _x2 images are loaded and stretched uniformly into the same 7×16 and 8×8 boxes.
            var imageExt = StiScaleUI.Id == Base.SystemScaleID.x1 ? ".png" : "_x2.png";

            if (StiScaleUI.Id == Base.SystemScaleID.x1)
                this.imageSort.Stretch = Stretch.None;
            else
                this.imageSort.Stretch = Stretch.Uniform;

            if (this.imageSort != null)
            {
                this.imageSort.RenderTransform = new RotateTransform(this.IsAscending ? 0 : 180);
                this.imageSort.Width = 7;
                this.imageSort.Height = 16;
                // Relative pack URI into the Images/Editors resources of the viewer assembly.
                this.imageSort.Source = new BitmapImage(new Uri($"/Stimulsoft.Dashboard.Viewer.Wpf;component/Images/Editors/Sort{imageExt}", UriKind.Relative));
            }

            if (filterImage != null)
            {
                filterImage.Width = 8;
                filterImage.Height = 8;
                filterImage.Source = new BitmapImage(new Uri($"/Stimulsoft.Dashboard.Viewer.Wpf;component/Images/Editors/Filter{imageExt}", UriKind.Relative));
            }
        }
    }
}
