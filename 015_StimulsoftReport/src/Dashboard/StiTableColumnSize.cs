using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Size settings of a table column: a fixed width and its bounds (zero means not set) and word wrap.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StiTableColumnSize : ICloneable
    {
        #region Properties
        [DefaultValue(0)]
        public int Width { get; set; }

        [DefaultValue(0)]
        public int MinWidth { get; set; }

        [DefaultValue(0)]
        public int MaxWidth { get; set; }

        [DefaultValue(false)]
        public bool WordWrap { get; set; }

        [Browsable(false)]
        public bool IsDefault => Width == 0 && MinWidth == 0 && MaxWidth == 0 && !WordWrap;
        #endregion

        #region Methods
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Keeps the sizes in order: none below 0, and the width between the minimum and the maximum
        /// where they are set.
        /// </summary>
        public void CheckRules()
        {
            if (MinWidth < 0) MinWidth = 0;
            if (MaxWidth < 0) MaxWidth = 0;
            if (Width < 0) Width = 0;

            if (MaxWidth > 0 && MinWidth > MaxWidth) MinWidth = MaxWidth;
            if (Width > 0 && MinWidth > 0 && Width < MinWidth) Width = MinWidth;
            if (Width > 0 && MaxWidth > 0 && Width > MaxWidth) Width = MaxWidth;
        }

        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyInt(nameof(Width), Width);
            jObject.AddPropertyInt(nameof(MinWidth), MinWidth);
            jObject.AddPropertyInt(nameof(MaxWidth), MaxWidth);
            jObject.AddPropertyBool(nameof(WordWrap), WordWrap);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            if (jObject == null) return;

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Width):
                        Width = property.DeserializeInt();
                        break;

                    case nameof(MinWidth):
                        MinWidth = property.DeserializeInt();
                        break;

                    case nameof(MaxWidth):
                        MaxWidth = property.DeserializeInt();
                        break;

                    case nameof(WordWrap):
                        WordWrap = property.DeserializeBool();
                        break;
                }
            }
        }
        #endregion
    }
}
