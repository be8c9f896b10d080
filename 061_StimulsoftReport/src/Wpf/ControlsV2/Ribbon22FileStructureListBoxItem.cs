/*
 * The container the file-structure list box generates for its items. It is a ListBoxItem with
 * Icon, Text and DateModified dependency properties for its template to display, themed in Default
 * mode outside a designer and identified as Ribbon22FileStructureListBoxItem.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Итем в списке файлов и указателей.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22FileStructureListBoxItem : ListBoxItem, IStiWpfV2Control
    {
        #region Properties

        public object Icon
        {
            get
            {
                return (object)GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(Ribbon22FileStructureListBoxItem));

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }
        /// <summary>
        /// All three properties are registered without metadata, so each defaults to null and has
        /// no change callback; Text is typed string and Icon is typed object.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(Ribbon22FileStructureListBoxItem));

        public string DateModified
        {
            get
            {
                return (string)GetValue(DateModifiedProperty);
            }
            set
            {
                SetValue(DateModifiedProperty, value);
            }
        }
        /// <summary>
        /// DateModified is a string, not a DateTime, so the value is shown as given; any date
        /// formatting has to happen before it is assigned.
        /// </summary>
        public static readonly DependencyProperty DateModifiedProperty = DependencyProperty.Register("DateModified", typeof(string), typeof(Ribbon22FileStructureListBoxItem));
        #endregion

        #region Constructors

        public Ribbon22FileStructureListBoxItem()
        {
            // Theme loading is skipped in the designer.
            if (DesignerProperties.GetIsInDesignMode(this))// hangs VS2012 if code excecutes
            {
                return;
            }

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region IStiWpfV2Control

        /// <inheritdoc/>
        public new StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22FileStructureListBoxItem;
        }
        #endregion
    }
}
