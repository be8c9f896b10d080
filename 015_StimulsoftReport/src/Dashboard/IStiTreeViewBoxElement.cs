/*
 * Contract for a tree-view box control with an indexed list of key meters. The meters are added by
 * cell or created new, fetched by cell or index, inserted or removed by index, or cleared. It also
 * holds a fixed-height flag and a filter mode.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Report.Dashboard
{
    public interface IStiTreeViewBoxElement : IStiControlElement, IStiItemElement
    {
        public IStiMeter GetKeyMeter(IStiAppDataCell cell);

        public IStiMeter GetKeyMeterByIndex(int index);

        public void InsertKeyMeter(int index, IStiMeter meter);

        public void RemoveKeyMeter(int index);

        public void RemoveAllKeyMeters();

        public void AddKey(IStiAppDataCell cell);

        public IStiMeter AddNewKeyMeter();

        public bool FixedHeight { get; set; }

        public StiItemFilterMode FilterMode { get; set; }
    }
}
