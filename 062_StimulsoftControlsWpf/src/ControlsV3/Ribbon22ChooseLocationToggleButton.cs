/*
 * A sealed toggle button that carries four extra dependency properties: drop-down content, an
 * icon, a name and a path. It reports its control ID through GetV3ID, and its constructor passes
 * each new instance to the shared theme loader. The class only stores these values and has no
 * logic of its own around checking or unchecking.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22ChooseLocationToggleButton : ToggleButton, IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// DropDownContent and Icon are typed as object, so they accept any value, such as a UI
        /// element, an image source or plain data.
        /// </summary>
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register("DropDownContent", typeof(object), typeof(Ribbon22ChooseLocationToggleButton));

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(Ribbon22ChooseLocationToggleButton));

        /// <summary>
        /// No metadata is given, so TextName and TextPath default to null, and the string casts in
        /// their getters pass null through without error.
        /// </summary>
        public static readonly DependencyProperty TextNameProperty = DependencyProperty.Register("TextName", typeof(string), typeof(Ribbon22ChooseLocationToggleButton));

        public static readonly DependencyProperty TextPathProperty = DependencyProperty.Register("TextPath", typeof(string), typeof(Ribbon22ChooseLocationToggleButton));
        #endregion

        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22ChooseLocationToggleButton;
        }
        #endregion

        #region Properties
        public object DropDownContent
        {
            get { return this.GetValue(DropDownContentProperty); }
            set { this.SetValue(DropDownContentProperty, value); }
        }

        public object Icon
        {
            get { return this.GetValue(IconProperty); }
            set { this.SetValue(IconProperty, value); }
        }

        public string TextName
        {
            get { return (string)this.GetValue(TextNameProperty); }
            set { this.SetValue(TextNameProperty, value); }
        }

        public string TextPath
        {
            get { return (string)this.GetValue(TextPathProperty); }
            set { this.SetValue(TextPathProperty, value); }
        }
        #endregion

        #region Constructor
        public Ribbon22ChooseLocationToggleButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
