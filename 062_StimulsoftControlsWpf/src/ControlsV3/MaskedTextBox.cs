using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Text box whose text follows a mask (the characters of System.ComponentModel.MaskedTextProvider):
    /// typed characters go into the mask's free places and the text keeps the mask's length.
    /// </summary>
    [DesignTimeVisible(false)]
    public class MaskedTextBox : TextBox, IStiWpfV3Control
    {
        #region Fields
        private MaskedTextProvider provider;
        #endregion

        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.MaskedTextBox;
        }
        #endregion

        #region Properties
        private string mask;
        public string Mask
        {
            get { return mask; }
            set
            {
                mask = value;
                provider = string.IsNullOrEmpty(value) ? null : CreateProvider(value);

                if (provider != null)
                {
                    provider.Set(this.Text ?? string.Empty);
                    this.Text = provider.ToDisplayString();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the box holds no value (its subclasses then draw no icon).
        /// </summary>
        public bool IsNullState { get; set; }
        #endregion

        #region Methods
        protected virtual MaskedTextProvider CreateProvider(string mask)
        {
            return new MaskedTextProvider(mask);
        }

        /// <summary>
        /// A typed character replaces the one at the caret (the next free place of the mask); the
        /// caret then moves past it.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (provider == null)
            {
                base.OnPreviewTextInput(e);
                return;
            }

            e.Handled = true;

            provider.Set(this.Text);
            var position = provider.FindEditPositionFrom(this.CaretIndex, true);
            if (position < 0 || string.IsNullOrEmpty(e.Text))
                return;

            if (provider.Replace(e.Text[0], position))
            {
                this.Text = provider.ToDisplayString();
                this.CaretIndex = position + 1;
            }
        }
        #endregion

        public MaskedTextBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
