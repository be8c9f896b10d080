/*
 * A ToggleButton that carries four display values as dependency properties: an icon, dropdown
 * content, a name text and a path text, all available to styles, templates and bindings. The class
 * reads none of them and adds no click or check logic, so checked state and toggling come from
 * ToggleButton. Outside a designer it loads its theme in Default mode, and GetV2ID reports
 * Ribbon22ChooseLocationToggleButton.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Кнопка выбора локации.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22ChooseLocationToggleButton : ToggleButton, IStiWpfV2Control
    {
        #region Constructors

        public Ribbon22ChooseLocationToggleButton()
        {
            // At design time the theme is not loaded.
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
            return StiWpfV2ControlID.Ribbon22ChooseLocationToggleButton;
        }
        #endregion

        #region Properties

        public object DropDownContent
        {
            get
            {
                return (object)GetValue(DropDownContentProperty);
            }
            set
            {
                SetValue(DropDownContentProperty, value);
            }
        }
        /// <summary>
        /// Unlike PropertyGridV2DropDownButton.DropDownContent, this registration has no change
        /// callback, so assigning an IDropDownPopup here does not link it back to the button.
        /// </summary>
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register("DropDownContent", typeof(object), typeof(Ribbon22ChooseLocationToggleButton));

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
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(Ribbon22ChooseLocationToggleButton));

        public string TextName
        {
            get
            {
                return (string)GetValue(TextNameProperty);
            }
            set
            {
                SetValue(TextNameProperty, value);
            }
        }
        /// <summary>
        /// TextName and TextPath are independent strings that both default to null; nothing here
        /// derives one from the other.
        /// </summary>
        public static readonly DependencyProperty TextNameProperty = DependencyProperty.Register("TextName", typeof(string), typeof(Ribbon22ChooseLocationToggleButton));

        public string TextPath
        {
            get
            {
                return (string)GetValue(TextPathProperty);
            }
            set
            {
                SetValue(TextPathProperty, value);
            }
        }
        public static readonly DependencyProperty TextPathProperty = DependencyProperty.Register("TextPath", typeof(string), typeof(Ribbon22ChooseLocationToggleButton));
        #endregion
    }
}
