/*
 * Contract for a tree-view control with an indexed list of key meters. The meters are added by
 * data cell or created new, fetched by cell or index, inserted or removed by index, or cleared.
 * Its members match the tree-view box contract, except that it has no FixedHeight.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Report.Dashboard
{
	public interface IStiTreeViewElement :IStiControlElement, IStiItemElement
	{
        #region Methods
        public IStiMeter GetKeyMeter(IStiAppDataCell cell);

        public IStiMeter GetKeyMeterByIndex(int index);

        public void InsertKeyMeter(int index, IStiMeter meter);

        public void RemoveKeyMeter(int index);

        public void RemoveAllKeyMeters();

        public void AddKey(IStiAppDataCell cell);

        public IStiMeter AddNewKeyMeter();
        #endregion

        #region Properties
        public StiItemFilterMode FilterMode { get; set; }
        #endregion
    }
}
