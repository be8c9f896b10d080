#if WPF
#region Using

using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;
using System.Windows;
#endregion

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.ListBox
{
    #region StiWpfListBoxElementControl
    public abstract class StiWpfListBoxElementControl : StiWpfFilterElementControl
    {
        #region Properties
        protected StiListBoxElement ListBoxElement => Element as StiListBoxElement;

        protected bool ShowAllValue => ListBoxElement.ShowAllValue;

        protected StiItemSelectionMode SelectionMode => ListBoxElement.SelectionMode;
        #endregion

        #region Methods
        protected abstract void RefreshChildControl(StiListBoxItem[] items);

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);
            
            IsShowNoResult = dataTable == null;
            IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            if (IsShowNoResult || IsShowEmptyData) return;

            var items = StiListBoxHelper.FetchItems(ListBoxElement, dataTable, ListBoxElement.ShowBlanks);

            RefreshChildControl(items);
        }

        protected override Dictionary<string, object> GetConstants()
        {
            return new Dictionary<string, object>
            {
                { "SelectedKey", string.IsNullOrEmpty(ListBoxElement.SelectedKey) ? "" : ListBoxElement.SelectedKey },
                { "SelectedLabel", string.IsNullOrEmpty(ListBoxElement.SelectedLabel) ? "" : ListBoxElement.SelectedLabel },
                { "SelectedIndex", ListBoxElement.SelectedIndex },

                { "TrackingKey", string.IsNullOrEmpty(ListBoxElement.TrackingKey) ? "" : ListBoxElement.TrackingKey },
                { "TrackingLabel", string.IsNullOrEmpty(ListBoxElement.TrackingLabel) ? "" : ListBoxElement.TrackingLabel },
                { "TrackingIndex", ListBoxElement.TrackingIndex }
            };
        }

        protected Thickness GetMargin()
        {
            var top = System.Math.Max(ListBoxElement.CornerRadius.BottomLeft, ListBoxElement.CornerRadius.TopLeft);
            if (top >= 0)
                top -= 5;

            var left = System.Math.Max(ListBoxElement.CornerRadius.TopLeft, ListBoxElement.CornerRadius.TopRight);
            if (left >= 0)
                left -= 5;

            var right = System.Math.Max(ListBoxElement.CornerRadius.BottomRight, ListBoxElement.CornerRadius.TopRight);
            if (right >= 0)
                right -= 5;

            var bottom = System.Math.Max(ListBoxElement.CornerRadius.BottomLeft, ListBoxElement.CornerRadius.BottomRight);
            if (bottom >= 0)
                bottom -= 5;

            return new Thickness(top, left, right, bottom);
        }
        #endregion

        #region Constructors
        public StiWpfListBoxElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {
        }
        #endregion
    }
    #endregion
}
#endif
