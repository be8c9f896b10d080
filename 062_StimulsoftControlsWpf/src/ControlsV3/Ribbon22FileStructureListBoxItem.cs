/*
 * A sealed list item that carries four dependency properties: an icon, a text, a modification date
 * and an AllowSelected flag. It reports its control ID through GetV3ID, and its constructor passes
 * each new instance to the shared theme loader. Ribbon22FileStructureListBox creates instances of
 * this type as its item containers.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22FileStructureListBoxItem : ListBoxItem, IStiWpfV3Control
    {
        #region Fields
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(Ribbon22FileStructureListBoxItem));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(Ribbon22FileStructureListBoxItem));

        /// <summary>
        /// DateModified is stored as a string, so any date formatting has to happen before the
        /// value is assigned.
        /// </summary>
        public static readonly DependencyProperty DateModifiedProperty = DependencyProperty.Register("DateModified", typeof(string), typeof(Ribbon22FileStructureListBoxItem));

        /// <summary>
        /// With no metadata given, AllowSelected defaults to false. Nothing in this class reads it,
        /// and it does not change the IsSelected behaviour inherited from ListBoxItem.
        /// </summary>
        public static readonly DependencyProperty AllowSelectedProperty = DependencyProperty.Register("AllowSelected", typeof(bool), typeof(Ribbon22FileStructureListBoxItem));
        #endregion

        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22FileStructureListBoxItem;
        }
        #endregion

        #region Properties
        public object Icon
        {
            get { return this.GetValue(IconProperty); }
            set { this.SetValue(IconProperty, value); }
        }

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        public string DateModified
        {
            get { return (string)this.GetValue(DateModifiedProperty); }
            set { this.SetValue(DateModifiedProperty, value); }
        }

        public bool AllowSelected
        {
            get { return (bool)this.GetValue(AllowSelectedProperty); }
            set { this.SetValue(AllowSelectedProperty, value); }
        }
        #endregion

        #region Constructors
        public Ribbon22FileStructureListBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
