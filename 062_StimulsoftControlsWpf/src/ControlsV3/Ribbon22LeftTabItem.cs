/*
 * A tab item for a ribbon's left tab strip that loads its theme when constructed and reports a
 * fixed control ID. Once its template is applied, it watches the pointer entering and leaving the
 * template's PART_bd border. It mirrors that into IsGridMouseOver, so template triggers or
 * bindings can react to hover over that border.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22LeftTabItem : TabItem, IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// ShowGroup starts as Collapsed. Group and IsGridMouseOver register no metadata, so they
        /// start as null and false.
        /// </summary>
        public static readonly DependencyProperty ShowGroupProperty = DependencyProperty.Register(nameof(ShowGroup),         typeof(Visibility),     typeof(Ribbon22LeftTabItem),    new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty GroupProperty = DependencyProperty.Register(nameof(Group),                           typeof(object),         typeof(Ribbon22LeftTabItem));
        public static readonly DependencyProperty IsGridMouseOverProperty = DependencyProperty.Register(nameof(IsGridMouseOver),       typeof(bool),           typeof(Ribbon22LeftTabItem));
        #endregion

        #region Constructors
        public Ribbon22LeftTabItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region Methods.IStiWpfV3Control
        /// <summary>
        /// The value is fixed per class, so code holding only an IStiWpfV3Control can tell which
        /// kind of control it has.
        /// </summary>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22LeftTabItem;
        }
        #endregion

        #region Properties
        public Visibility ShowGroup
        {
            get => (Visibility)GetValue(ShowGroupProperty);
            set => SetValue(ShowGroupProperty, value);
        }
        public object Group
        {
            get => GetValue(GroupProperty);
            set => SetValue(GroupProperty, value);
        }
        public bool IsGridMouseOver
        {
            get => (bool)GetValue(IsGridMouseOverProperty);
            set => SetValue(IsGridMouseOverProperty, value);
        }
        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Hover tracking depends on the template having a Border named PART_bd. If that part
            // is absent or of another type, nothing is attached and IsGridMouseOver keeps whatever
            // was last assigned. Each template application attaches to the border it has just
            // created.
            if (GetTemplateChild("PART_bd") is Border border)
            {
                border.MouseEnter += Grid_MouseEnter;
                border.MouseLeave += Grid_MouseLeave;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// These two handlers are the only writers of the flag inside this class, though the public
        /// setter also lets outside code change it.
        /// </summary>
        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            IsGridMouseOver = false;
        }

        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
            IsGridMouseOver = true;
        }
        #endregion
    }
}
