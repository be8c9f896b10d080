/*
 * A ListBoxItem describing a recent document through dependency properties: an icon, name text,
 * path, modified date, two pin images and pin visibility. It also exposes a PinChanged event. When
 * the template is applied, the item looks for a button named PART_ButtonPin and subscribes to its
 * Click. A click there marks the routed event handled and raises PinChanged with the item as
 * sender. The item keeps no pinned state of its own, so subscribers must track and update it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Документ для Open-Save-recent.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22RecentDocumentListBoxItem : ListBoxItem, IStiWpfV2Control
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
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(Ribbon22RecentDocumentListBoxItem));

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
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(Ribbon22RecentDocumentListBoxItem));

        public string Path
        {
            get
            {
                return (string)GetValue(PathProperty);
            }
            set
            {
                SetValue(PathProperty, value);
            }
        }
        /// <summary>
        /// Path, Text and DateModified are independent strings that default to null; the class
        /// neither derives the name from the path nor formats the date.
        /// </summary>
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof(string), typeof(Ribbon22RecentDocumentListBoxItem));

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
        public static readonly DependencyProperty DateModifiedProperty = DependencyProperty.Register("DateModified", typeof(string), typeof(Ribbon22RecentDocumentListBoxItem));

        public object PinImageNormal
        {
            get
            {
                return (object)GetValue(PinImageNormalProperty);
            }
            set
            {
                SetValue(PinImageNormalProperty, value);
            }
        }
        /// <summary>
        /// PinImageNormal and PinImageSelected are typed object and default to null. The class
        /// never chooses between them; that choice is left to the template.
        /// </summary>
        public static readonly DependencyProperty PinImageNormalProperty = DependencyProperty.Register("PinImageNormal", typeof(object), typeof(Ribbon22RecentDocumentListBoxItem));

        public object PinImageSelected
        {
            get
            {
                return (object)GetValue(PinImageSelectedProperty);
            }
            set
            {
                SetValue(PinImageSelectedProperty, value);
            }
        }
        public static readonly DependencyProperty PinImageSelectedProperty = DependencyProperty.Register("PinImageSelected", typeof(object), typeof(Ribbon22RecentDocumentListBoxItem));

        public Visibility ShowPin
        {
            get
            {
                return (Visibility)GetValue(ShowPinProperty);
            }
            set
            {
                SetValue(ShowPinProperty, value);
            }
        }
        /// <summary>
        /// The default is Collapsed rather than Visible. PART_ButtonPin is still hooked up in
        /// OnApplyTemplate whatever this value is.
        /// </summary>
        public static readonly DependencyProperty ShowPinProperty = DependencyProperty.Register("ShowPin", typeof(Visibility), typeof(Ribbon22RecentDocumentListBoxItem), new PropertyMetadata(Visibility.Collapsed));
        #endregion

        #region Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var pinButton = GetTemplateChild("PART_ButtonPin") as Button;
            // If the template has no PART_ButtonPin, or that part is not a Button, no handler is
            // attached and PinChanged is never raised.
            if (pinButton != null)
            {
                pinButton.Click += ButtonPin_Click;
            }
        }
        #endregion

        #region Constructors

        public Ribbon22RecentDocumentListBoxItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this))// hangs VS2012 if code excecutes
            {
                return;
            }

            // Design-time instances load no theme.
            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region IStiWpfV2Control

        /// <inheritdoc/>
        public new StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22RecentDocumentListBoxItem;
        }
        #endregion

        #region Events

        public event EventHandler PinChanged;
        private void ButtonPin_Click(object sender, RoutedEventArgs e)
        {
            // Marking Click handled stops it from bubbling past this item, so ordinary Click
            // handlers on ancestors do not also react to a pin click.
            e.Handled = true;
            var handler = PinChanged;
            // PinChanged carries EventArgs.Empty, so subscribers learn only which item was
            // clicked, through the sender, and must read or toggle the pin state themselves.
            handler?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
