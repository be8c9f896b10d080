namespace Stimulsoft.Report.Components
{
    public interface IStiSelect
    {
        #region Properties
        int SelectionTick { get; }
		bool IsSelected { get; }
        #endregion

        #region Methods
        void Select();
        void Invert();
        void Reset();
        #endregion
    }
}
