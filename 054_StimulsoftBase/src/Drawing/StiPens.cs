using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The pens of the controls, made from StiColors.
    /// </summary>
    public static class StiPens
    {
        #region Properties
        public static Pen SelectedText { get; private set; }
        #endregion

        #region Methods
        internal static void InitPens()
        {
            SelectedText?.Dispose();

            SelectedText = new Pen(StiColors.SelectedText);
        }
        #endregion

        static StiPens()
        {
            if (SelectedText == null)
                InitPens();
        }
    }
}
