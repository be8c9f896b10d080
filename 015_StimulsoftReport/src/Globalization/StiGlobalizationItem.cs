using System;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report
{
    /// <summary>
    /// One localized string of a report: the property it belongs to (the component's name and the
    /// property's name, as "Text1.Text") and its text in the culture of its container.
    /// </summary>
    public class StiGlobalizationItem : IComparable
    {
        #region IComparable
        public int CompareTo(object obj)
        {
            return string.Compare(PropertyName, (obj as StiGlobalizationItem)?.PropertyName, StringComparison.Ordinal);
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue("")]
        public string PropertyName { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = string.Empty;
        #endregion

        #region Methods
        public override string ToString()
        {
            return PropertyName;
        }
        #endregion

        public StiGlobalizationItem()
        {
        }

        public StiGlobalizationItem(string propertyName, string text)
        {
            this.PropertyName = propertyName;
            this.Text = text;
        }
    }
}
