using System;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Turns the values of the filter enums into the names the filter editors show in their lists and back: a name is
    /// the localized "PropertyEnum" entry of the enum's name and the value ("StiFilterConditionEqualTo"). A name that
    /// stands for no value gives the first one of the list the editors fill (EqualTo, String, Argument, Rectangle).
    /// </summary>
    public static class StiFilterHelper
    {
        #region Methods
        private static string ToName<T>(T value) where T : struct
        {
            return StiLocalization.Get("PropertyEnum", typeof(T).Name + value);
        }

        private static T FromName<T>(string name, T defaultValue) where T : struct
        {
            foreach (T value in Enum.GetValues(typeof(T)).Cast<T>())
            {
                if (ToName(value) == name)
                    return value;
            }
            return defaultValue;
        }

        public static string ConvertConditionToString(StiFilterCondition condition)
        {
            return ToName(condition);
        }

        public static StiFilterCondition ConvertStringToCondition(string condition)
        {
            return FromName(condition, StiFilterCondition.EqualTo);
        }

        public static string ConvertDataTypeToString(StiFilterDataType dataType)
        {
            return ToName(dataType);
        }

        public static StiFilterDataType ConvertStringToDataType(string dataType)
        {
            return FromName(dataType, StiFilterDataType.String);
        }

        public static string ConvertItemToString(StiFilterItem item)
        {
            return ToName(item);
        }

        public static StiFilterItem ConvertStringToItem(string item)
        {
            return FromName(item, StiFilterItem.Argument);
        }

        public static StiMarkerType ConvertStringToMarkerType(string markerType)
        {
            return FromName(markerType, default(StiMarkerType));
        }
        #endregion
    }
}
