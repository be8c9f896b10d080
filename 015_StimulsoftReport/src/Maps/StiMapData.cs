using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// The data of one region of a map: its key (the key of its shape, "CA"), the name shown, its value, its group
    /// and its own color.
    /// </summary>
    public class StiMapData : INotifyPropertyChanged
    {
        #region Properties
        public string Key { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Group { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Color { get; set; }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the values of the region are changed where it is edited (a map painter then draws the map again).
        /// </summary>
        public event EventHandler ValuesChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tells the views bound to the region that its property of the name changed.
        /// </summary>
        public void InvokePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        public StiMapData()
        {
        }

        public StiMapData(string key)
        {
            this.Key = key;
        }
    }
}
