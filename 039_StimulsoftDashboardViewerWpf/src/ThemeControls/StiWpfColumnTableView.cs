/*
 * Builds the WPF header for one table column. It takes its label and horizontal alignment from the
 * column's underlying component, and owns a 6-pixel splitter placed on its right edge. Sort state
 * comes in through UpdateSortInfo, which sets bindable properties for the template. Once the
 * template has been applied, UpdateSortInfo also rotates the sort image. OnApplyTemplate finds the
 * sort and filter images by name, loads bitmaps that match the current display scale, and gives
 * the sort image its starting rotation from IsAscending.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [DesignTimeVisible(false)]
    public class StiWpfColumnTableView : Control
    {
        #region DependencyProperty

        /// <summary>
        /// Registered as dependency properties so the control template can bind to them. The
        /// defaults are: arrow visible, filter and sort collapsed, ascending true, and an empty
        /// sort index.
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty =
			DependencyProperty.Register(nameof(HeaderText), typeof(string), typeof(StiWpfColumnTableView));

        public static readonly DependencyProperty ShowArrowProperty =
            DependencyProperty.Register(nameof(ShowArrow), typeof(Visibility), typeof(StiWpfColumnTableView), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ShowFilterProperty =
            DependencyProperty.Register(nameof(ShowFilter), typeof(Visibility), typeof(StiWpfColumnTableView), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty ShowSortProperty =
            DependencyProperty.Register(nameof(ShowSort), typeof(Visibility), typeof(StiWpfColumnTableView), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty IsAscendingProperty =
            DependencyProperty.Register(nameof(IsAscending), typeof(bool), typeof(StiWpfColumnTableView), new PropertyMetadata(true));

        /// <summary>
        /// Held as a string so that an index of zero can appear as no text at all.
        /// </summary>
        public static readonly DependencyProperty SortIndexProperty =
            DependencyProperty.Register(nameof(SortIndex), typeof(string), typeof(StiWpfColumnTableView), new PropertyMetadata(string.Empty));

        #endregion 

        #region Members

        public StiWpfSplitterTableView Splitter { get; }

        public StiWpfColumnDrawing Column { get; private set; }

        public IStiMeter Meter { get; private set; }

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

        #region Methods

        /// <summary>
        /// A zero index clears the label, so index 2 shows "2" and index 0 shows nothing. If the
        /// template has not been applied yet, only the properties change, and OnApplyTemplate later
        /// reads IsAscending to set the rotation.
        /// </summary>
        internal void UpdateSortInfo(bool show, bool ascending, int index)
        {
            ShowSort = show.ToVisibility();
            IsAscending = ascending;
            SortIndex = index == 0 ? string.Empty : index.ToString();

            if (imageSort != null)
            {
                // One arrow bitmap serves both directions: 0 degrees for ascending, 180 for
                // descending. The cast relies on OnApplyTemplate having installed a
                // RotateTransform.
                var angle = ascending ? 0 : 180;
                ((RotateTransform)imageSort.RenderTransform).Angle = angle;
            }

        }

        /// <summary>
        /// Stays null until OnApplyTemplate finds a template part named "imageSort", and stays null
        /// if the template has no such part.
        /// </summary>
        private Image imageSort = null;

        public StiWpfColumnTableView(StiWpfColumnDrawing column, IStiMeter meter)
        {
            Column = column;
            Meter = meter;
            HeaderText = StiLabelHelper.GetLabel(column.Column);
            // ConvertAlignment throws NotSupportedException for any alignment other than Left,
            // Center or Right.
            HorizontalContentAlignment = ConvertAlignment(column.Column);
            // Tag points back to this header, so code that holds only the splitter can reach its
            // column.
            Splitter = new StiWpfSplitterTableView()
            {
				Width = 6,
				Tag = this,
				HorizontalAlignment = HorizontalAlignment.Right
            };
        }

        static HorizontalAlignment ConvertAlignment(object component)
        {
            switch ((component as IStiHorAlignment).HorAlignment)
            {
                case StiHorAlignment.Left:
                    return HorizontalAlignment.Left; 

                case StiHorAlignment.Center:
                    return HorizontalAlignment.Center;

                case StiHorAlignment.Right:
                    return HorizontalAlignment.Right;

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Returns the rendered width, which is zero until layout has run.
        /// </summary>
        public double GetColumnActualWidth()
        {
            return this.ActualWidth;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            imageSort = GetTemplateChild("imageSort") as Image;
            var imageFilter = GetTemplateChild("imageFilter") as Image;

            string suffix = null;
            // At scale x1 the plain bitmap is drawn at its native size. At other scales the
            // double-resolution bitmap is stretched uniformly into the same fixed box.
            if (StiScale.Id == SystemScaleID.x1)
            {
                suffix = ".png";
                if (imageSort != null)
                    imageSort.Stretch = Stretch.None;
            }
            else
            {
                suffix = "_x2.png";
                if (imageSort != null)
                    imageSort.Stretch = Stretch.Uniform;
            }

            if (imageSort != null)
            {
				// Reapplies IsAscending here because UpdateSortInfo may have run before the image
				// existed.
				double angle = IsAscending ? 0 : 180;
				imageSort.RenderTransform = new RotateTransform(angle);
				// Fixed size in device-independent units, so both bitmap variants occupy the same
				// 7 by 16 box.
				imageSort.Width = 7;
				imageSort.Height = 16;
				// A relative component URI that loads the bitmap from the viewer assembly's
				// resources. The suffix selects the scale variant.
				imageSort.Source = new BitmapImage(new Uri($@"/Stimulsoft.Dashboard.Viewer.Wpf;component/Images/Editors/Sort{suffix}", UriKind.Relative));
			}

			if (imageFilter != null)
			{
				// The filter icon gets a fixed 8 by 8 box and follows the same scale-suffix rule.
				// Unlike the sort image, its Stretch is left unchanged.
				imageFilter.Width = 8;
				imageFilter.Height = 8;
				imageFilter.Source = new BitmapImage(new Uri($@"/Stimulsoft.Dashboard.Viewer.Wpf;component/Images/Editors/Filter{suffix}", UriKind.Relative));
			}
        }

        #endregion 

    }
}
