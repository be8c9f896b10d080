/*
 * Contract for a selection visual that can be shown, hidden and moved by its left and top
 * position.
 */
namespace Stimulsoft.Report.SLDesign
{
    public interface IStiSLSelectionVisual
    {
        #region Methods
        void Hide();
        void Show();
        #endregion

        #region Properties
        double Left { get; set; }
        double Top { get; set; }
        #endregion
    }
}
