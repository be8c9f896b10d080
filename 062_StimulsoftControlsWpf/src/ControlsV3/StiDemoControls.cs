/*
 * Themed controls for a demo screen: buttons, a toggle, a list box with its item containers, and a
 * drop-down button. Each class reports a distinct StiWpfV3ControlID through GetV3ID. Classes that
 * implement IStiWpfV3Control directly load their theme in the constructor, while
 * DemoDropDownButton and DemoToggleButton only override GetV3ID of their base classes. Extra
 * visual settings such as CornerRadius and Text are dependency properties, so templates and
 * bindings can use them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This adds nothing but its own control ID to the base drop-down button.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DemoDropDownButton : DropDownButtonBase
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DemoDropDownButton;
        }
    }

    /// <summary>
    /// A ToggleButton with a bindable CornerRadius for its template.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DemoHamburgerToggleButton : System.Windows.Controls.Primitives.ToggleButton, IStiWpfV3Control
    {
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public DemoHamburgerToggleButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DemoHamburgerToggleButton;
        }

        #endregion IStiWpfV3Control

        #region DependencyProperty

        /// <summary>
        /// This is registered without metadata, so it defaults to default(CornerRadius), which has
        /// all corners at zero.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(DemoHamburgerToggleButton));

        #endregion DependencyProperty
    }

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DemoHeaderButton : Button, IStiWpfV3Control
    {
        public DemoHeaderButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DemoHeaderButton;
        }

        #endregion IStiWpfV3Control
    }

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DemoOpenWhiteButton : Button, IStiWpfV3Control
    {
        public DemoOpenWhiteButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DemoOpenWhiteButton;
        }

        #endregion IStiWpfV3Control
    }

    /// <summary>
    /// The container override below means items added to this list are wrapped in
    /// DemoReportsListBoxItemCustom rather than the plain ListBoxItem.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DemoReportsListBox : ListBox, IStiWpfV3Control
    {
        public DemoReportsListBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        /// <summary>
        /// WPF calls this for each data item that is not already a container. Items that are
        /// already ListBoxItem instances, such as DemoReportsListBoxItem1 or
        /// DemoReportsListBoxItem2, are used as they are.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DemoReportsListBoxItemCustom();
        }

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DemoReportsListBox;
        }

        #endregion
    }

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DemoReportsListBoxItem1 : ListBoxItem, IStiWpfV3Control
    {
        public DemoReportsListBoxItem1()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DemoReportsListBoxItem1;
        }

        #endregion
    }

    /// <summary>
    /// A list item with a bindable Text in addition to its content.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DemoReportsListBoxItem2 : ListBoxItem, IStiWpfV3Control
    {
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public DemoReportsListBoxItem2()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DemoReportsListBoxItem2;
        }

        #endregion IStiWpfV3Control

        #region DependencyProperty

        /// <summary>
        /// The default is an empty string, so the getter returns "" rather than null until Text is
        /// set.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(DemoReportsListBoxItem2), new PropertyMetadata(""));

        #endregion DependencyProperty
    }

    /// <summary>
    /// This class is not sealed, unlike its neighbors, so it can be subclassed.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class DemoReportsListBoxItemCustom : ListBoxItem, IStiWpfV3Control
    {
        public DemoReportsListBoxItemCustom()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DemoReportsListBoxItemCustom;
        }

        #endregion
    }

    /// <summary>
    /// This derives from Button and has no checked state of its own. CornerRadius is exposed for
    /// its template.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DemoShowMoreToggleButton : Button, IStiWpfV3Control
    {
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public DemoShowMoreToggleButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DemoShowMoreToggleButton;
        }

        #endregion IStiWpfV3Control

        #region DependencyProperty

        /// <summary>
        /// Like the hamburger button, this defaults to zero radius on every corner.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(DemoShowMoreToggleButton));

        #endregion DependencyProperty
    }

    /// <summary>
    /// This reuses StiToggleButton unchanged apart from reporting its own control ID.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class DemoToggleButton : StiToggleButton
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DemoToggleButton;
        }
    }

}
