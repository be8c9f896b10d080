using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22SaveAsListBoxItem : ListBoxItem, IStiWpfV2Control
    {
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22SaveAsListBoxItem;
        }


        public Ribbon22SaveAsListBoxItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }


        public object Icon
        {
            get
            {
                return GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(Ribbon22SaveAsListBoxItem));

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
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(Ribbon22SaveAsListBoxItem));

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
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register(nameof(Path), typeof(string), typeof(Ribbon22SaveAsListBoxItem));

        public object PinImageNormal
        {
            get
            {
                return GetValue(PinImageNormalProperty);
            }
            set
            {
                SetValue(PinImageNormalProperty, value);
            }
        }
        public static readonly DependencyProperty PinImageNormalProperty = DependencyProperty.Register(nameof(PinImageNormal), typeof(object), typeof(Ribbon22SaveAsListBoxItem));

        public object PinImageSelected
        {
            get
            {
                return GetValue(PinImageSelectedProperty);
            }
            set
            {
                SetValue(PinImageSelectedProperty, value);
            }
        }
        public static readonly DependencyProperty PinImageSelectedProperty = DependencyProperty.Register(nameof(PinImageSelected), typeof(object), typeof(Ribbon22SaveAsListBoxItem));

        public ToolTip PinToolTip
        {
            get
            {
                return (ToolTip)GetValue(PinToolTipProperty);
            }
            set
            {
                SetValue(PinToolTipProperty, value);
            }
        }
        public static readonly DependencyProperty PinToolTipProperty = DependencyProperty.Register(nameof(PinToolTip), typeof(object), typeof(Ribbon22SaveAsListBoxItem));

        public string TextDefault
        {
            get
            {
                return (string)GetValue(TextDefaultProperty);
            }
            set
            {
                SetValue(TextDefaultProperty, value);
            }
        }
        public static readonly DependencyProperty TextDefaultProperty = DependencyProperty.Register(nameof(TextDefault), typeof(string), typeof(Ribbon22SaveAsListBoxItem));

        public Visibility ShowDefault
        {
            get
            {
                return (Visibility)GetValue(ShowDefaultProperty);
            }
            set
            {
                SetValue(ShowDefaultProperty, value);
            }
        }
        public static readonly DependencyProperty ShowDefaultProperty = DependencyProperty.Register(nameof(ShowDefault), typeof(Visibility), typeof(Ribbon22SaveAsListBoxItem), new PropertyMetadata(Visibility.Collapsed));

        public bool IsPinned
        {
            get
            {
                return (bool)GetValue(IsPinnedProperty);
            }
            set
            {
                SetValue(IsPinnedProperty, value);
            }
        }
        public static readonly DependencyProperty IsPinnedProperty = DependencyProperty.Register(nameof(IsPinned), typeof(bool), typeof(Ribbon22SaveAsListBoxItem));

        public bool AllowPin
        {
            get
            {
                return (bool)GetValue(AllowPinProperty);
            }
            set
            {
                SetValue(AllowPinProperty, value);
            }
        }
        public static readonly DependencyProperty AllowPinProperty = DependencyProperty.Register(nameof(AllowPin), typeof(bool), typeof(Ribbon22SaveAsListBoxItem));

        public bool AllowDefault
        {
            get
            {
                return (bool)GetValue(AllowDefaultProperty);
            }
            set
            {
                SetValue(AllowDefaultProperty, value);
            }
        }
        public static readonly DependencyProperty AllowDefaultProperty = DependencyProperty.Register(nameof(AllowDefault), typeof(bool), typeof(Ribbon22SaveAsListBoxItem));


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (this.GetTemplateChild("PART_ButtonPin") is Button buttonPin)
                buttonPin.Click += this.ButtonPin_Click;

            if (this.GetTemplateChild("PART_ButtonDefault") is Button buttonDefault)
            {
                buttonDefault.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "SetAsDefaultLocation"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
                buttonDefault.Click += this.ButtonDefault_Click;
            }
        }

        public event EventHandler PinChanged;
        public event EventHandler DefaultChanged;

        private void ButtonPin_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            PinChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ButtonDefault_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            DefaultChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
