/*
 * Stores a chart element's interactive configuration in its named user view states and restores it
 * from them. That configuration covers user filters and sorts, the meter lists, the series,
 * sort-by and indicator meters, the icon, the column shape and rounding. SaveToJsonObject writes a
 * JObject keyed by property names, and LoadFromJsonObject reads the same names back, so the two
 * methods must list the same names. SaveVisualState turns that object into JSON text and UTF-8
 * bytes, passes them through CydeRoer.PackToString, and stores the result in the State of the
 * matching view state. LoadVisualState first resets the chart with ClearVisualState and then
 * reverses those steps. SwitchSelectedViewState saves into the current key, loads the new key and
 * then records the new key as selected, in that order.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json.Linq;
using Stimulsoft.Dashboard.Components.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;
using System.Linq;
using System.Text;

namespace Stimulsoft.Dashboard.Components.Chart
{
    public static class StiChartUserViewStatesHelper
    {
        #region Methods

        /// <summary>
        /// Builds the snapshot that SaveVisualState stores. Every collection is handed to
        /// AddPropertyJObject, while Series, SortBy, IndicatorValue and Icon are added only when
        /// non-null. A missing key on load leaves the chart's current value untouched, which is why
        /// LoadVisualState clears the chart before it calls LoadFromJsonObject.
        /// </summary>
        public static JObject SaveToJsonObject(StiChartElement chart)
        {
            var jObject = new JObject();

            #region Save

            // The same mode value is passed unchanged to every nested serializer call below.
            StiJsonSaveMode mode = 0;

            jObject.AddPropertyJObject(nameof(chart.UserFilters), StiJsonReportObjectHelper.Serialize.JObjectCollection(chart.UserFilters, mode, false), false);
            jObject.AddPropertyJObject(nameof(chart.UserSorts), StiJsonReportObjectHelper.Serialize.JObjectCollection(chart.UserSorts, mode, false), false);

            jObject.AddPropertyJObject(nameof(chart.Values), StiJsonReportObjectHelper.Serialize.JObjectCollection(chart.Values, mode, false), false);
            jObject.AddPropertyJObject(nameof(chart.EndValues), StiJsonReportObjectHelper.Serialize.JObjectCollection(chart.EndValues, mode, false), false);
            jObject.AddPropertyJObject(nameof(chart.CloseValues), StiJsonReportObjectHelper.Serialize.JObjectCollection(chart.CloseValues, mode, false), false);
            jObject.AddPropertyJObject(nameof(chart.LowValues), StiJsonReportObjectHelper.Serialize.JObjectCollection(chart.LowValues, mode, false), false);
            jObject.AddPropertyJObject(nameof(chart.HighValues), StiJsonReportObjectHelper.Serialize.JObjectCollection(chart.HighValues, mode, false), false);

            jObject.AddPropertyJObject(nameof(chart.Arguments), StiJsonReportObjectHelper.Serialize.JObjectCollection(chart.Arguments, mode, false), false);
            jObject.AddPropertyJObject(nameof(chart.Weights), StiJsonReportObjectHelper.Serialize.JObjectCollection(chart.Weights, mode, false), false);
            jObject.AddPropertyJObject(nameof(chart.XValues), StiJsonReportObjectHelper.Serialize.JObjectCollection(chart.XValues, mode, false), false);
            jObject.AddPropertyJObject(nameof(chart.YValues), StiJsonReportObjectHelper.Serialize.JObjectCollection(chart.YValues, mode, false), false);

            jObject.AddPropertyEnum(nameof(chart.ColumnShape), chart.ColumnShape);

            if (chart.Series != null)
                jObject.AddPropertyJObject(nameof(chart.Series), chart.Series.SaveToJsonObject(mode), false);

            if (chart.SortBy != null)
                jObject.AddPropertyJObject(nameof(chart.SortBy), chart.SortBy.SaveToJsonObject(mode), false);

            if (chart.IndicatorValue != null)
                jObject.AddPropertyJObject(nameof(chart.IndicatorValue), chart.IndicatorValue.SaveToJsonObject(mode), false);

            if (chart.Icon != null)
                jObject.AddPropertyEnum(nameof(chart.Icon), chart.Icon);

            // ClearVisualState resets RoundValues to true before any load, so a stored state
            // without this key ends up with RoundValues true.
            jObject.AddPropertyBool(nameof(chart.RoundValues), chart.RoundValues, true, false);

            #endregion Save

            return jObject;
        }

        /// <summary>
        /// Applies every property of jObject whose name matches a case and ignores names it does
        /// not know. Each collection case clears the list before adding, so the stored list
        /// replaces the chart's list rather than appending to it. Items are taken from the values
        /// of the nested object's properties in their stored order, and the nested property names
        /// are discarded. A value that is not a JObject makes the cast throw InvalidCastException.
        /// </summary>
        public static void LoadFromJsonObject(StiChartElement chart, JObject jObject)
        {
            foreach (var jProperty in jObject.Properties())
            {
                switch (jProperty.Name)
                {
                    #region Load

                    case nameof(chart.UserSorts):
                        {
                            chart.UserSorts.Clear();
                            chart.UserSorts.AddRange(((JObject)jProperty.Value).Properties().Select(p => StiDataSortRule.LoadFromJson((JObject)p.Value)));
                            break;
                        }
                    case nameof(chart.UserFilters):
                        {
                            chart.UserFilters.Clear();
                            chart.UserFilters.AddRange(((JObject)jProperty.Value).Properties().Select(p => StiDataFilterRule.LoadFromJson((JObject)p.Value)));
                            break;
                        }

                    case nameof(chart.Values):
                        {
                            chart.Values.Clear();
                            // The loaded meter is cast directly, so an entry of any other meter
                            // type under this key throws InvalidCastException and stops the load
                            // partway through.
                            chart.Values.AddRange(((JObject)jProperty.Value).Properties().Select(p => (StiValueChartMeter)StiMeterLoader.LoadFromJson((JObject)p.Value)));
                            break;
                        }
                    case nameof(chart.EndValues):
                        {
                            chart.EndValues.Clear();
                            chart.EndValues.AddRange(((JObject)jProperty.Value).Properties().Select(p => (StiEndValueChartMeter)StiMeterLoader.LoadFromJson((JObject)p.Value)));
                            break;
                        }
                    case nameof(chart.CloseValues):
                        {
                            chart.CloseValues.Clear();
                            chart.CloseValues.AddRange(((JObject)jProperty.Value).Properties().Select(p => (StiCloseValueChartMeter)StiMeterLoader.LoadFromJson((JObject)p.Value)));
                            break;
                        }
                    case nameof(chart.LowValues):
                        {
                            chart.LowValues.Clear();
                            chart.LowValues.AddRange(((JObject)jProperty.Value).Properties().Select(p => (StiLowValueChartMeter)StiMeterLoader.LoadFromJson((JObject)p.Value)));
                            break;
                        }
                    case nameof(chart.HighValues):
                        {
                            chart.HighValues.Clear();
                            chart.HighValues.AddRange(((JObject)jProperty.Value).Properties().Select(p => (StiHighValueChartMeter)StiMeterLoader.LoadFromJson((JObject)p.Value)));
                            break;
                        }

                    case nameof(chart.Arguments):
                        {
                            chart.Arguments.Clear();
                            chart.Arguments.AddRange(((JObject)jProperty.Value).Properties().Select(p => (StiArgumentChartMeter)StiMeterLoader.LoadFromJson((JObject)p.Value)));
                            break;
                        }
                    case nameof(chart.Weights):
                        {
                            chart.Weights.Clear();
                            chart.Weights.AddRange(((JObject)jProperty.Value).Properties().Select(p => (StiWeightChartMeter)StiMeterLoader.LoadFromJson((JObject)p.Value)));
                            break;
                        }
                    case nameof(chart.XValues):
                        {
                            chart.XValues.Clear();
                            chart.XValues.AddRange(((JObject)jProperty.Value).Properties().Select(p => (StiXChartMeter)StiMeterLoader.LoadFromJson((JObject)p.Value)));
                            break;
                        }
                    case nameof(chart.YValues):
                        {
                            chart.YValues.Clear();
                            chart.YValues.AddRange(((JObject)jProperty.Value).Properties().Select(p => (StiYChartMeter)StiMeterLoader.LoadFromJson((JObject)p.Value)));
                            break;
                        }

                    case nameof(chart.Series):
                        {
                            // The single meters use 'as' rather than a direct cast, so a stored
                            // meter of another type sets the property to null instead of throwing.
                            chart.Series = StiMeterLoader.LoadFromJson((JObject)jProperty.Value) as StiSeriesChartMeter;
                            break;
                        }

                    case nameof(chart.SortBy):
                        {
                            chart.SortBy = StiMeterLoader.LoadFromJson((JObject)jProperty.Value) as StiSortByChartMeter;
                            break;
                        }

                    case nameof(chart.IndicatorValue):
                        {
                            chart.IndicatorValue = StiMeterLoader.LoadFromJson((JObject)jProperty.Value) as StiIndicatorValueChartMeter;
                            break;
                        }

                    case nameof(chart.Icon):
                        {
                            chart.Icon = jProperty.DeserializeEnum<StiFontIcons>();
                            break;
                        }

                    case nameof(chart.ColumnShape):
                        {
                            chart.ColumnShape = jProperty.DeserializeEnum<Report.Chart.StiColumnShape3D>();
                            break;
                        }
                    case nameof(chart.RoundValues):
                        {
                            chart.RoundValues = jProperty.DeserializeBool();
                            break;
                        }
                        #endregion Load
                }
            }
        }

        /// <summary>
        /// Resets the members that a view state carries back to empty or default. UserFilters,
        /// UserSorts and ColumnShape are left untouched.
        /// </summary>
        public static void ClearVisualState(StiChartElement chart)
        {
            chart.Values.Clear();
            chart.EndValues.Clear();
            chart.CloseValues.Clear();
            chart.LowValues.Clear();
            chart.HighValues.Clear();
            chart.Arguments.Clear();
            chart.Weights.Clear();
            chart.XValues.Clear();
            chart.YValues.Clear();

            chart.Series = null;
            chart.SortBy = null;
            chart.IndicatorValue = null;
            chart.Icon = default;
            chart.RoundValues = true;
        }

        /// <summary>
        /// Example: with an empty SelectedViewStateKey and states "A" and "B", switching to "B"
        /// saves the chart into "A", loads "B" and then selects "B". With no states at all, current
        /// stays null and nothing is saved. The new key is recorded even when no state matches it,
        /// and in that case the chart is left cleared.
        /// </summary>
        public static void SwitchSelectedViewState(StiChartElement chart, string newKey)
        {
            // 1. Если ключ пустой - используем первый доступный
            var current = chart.SelectedViewStateKey;
            // Whitespace-only keys count as unselected, in the same way as null or empty keys.
            if (string.IsNullOrWhiteSpace(current))
            {
                current = chart.UserViewStates.FirstOrDefault()?.Key;
            }

            // 2. Сохраняем текущее состояние
            SaveVisualState(chart, current);

            // 3. Загружаем новое состояние
            LoadVisualState(chart, newKey);

            // 4. Фиксируем выбор
            chart.SelectedViewStateKey = newKey;
        }

        /// <summary>
        /// Сохраняет состояние объекта в указанный ключ.
        /// </summary>
        public static void SaveVisualState(StiChartElement chart, string key)
        {
            // An empty key or a key with no match writes nothing and leaves the chart unchanged.
            // If keys are duplicated, only the first matching state is written.
            if (string.IsNullOrWhiteSpace(key))
                return;

            // Ищем ключ
            var viewState = chart.UserViewStates.FirstOrDefault(v => v.Key == key);

            if (viewState == null)
                return;

            // Сериализуем объект в строку
            string json = SaveToJsonObject(chart).ToString();
            // LoadVisualState has to undo these steps in reverse order: UnpackFromString, then
            // UTF-8 decoding, then JObject.Parse.
            viewState.State = CydeRoer.PackToString(Encoding.UTF8.GetBytes(json));
        }

        /// <summary>
        /// Загрузка состояния объекта из указанного ключа.
        /// </summary>
        public static void LoadVisualState(StiChartElement chart, string key)
        {
            // The clear runs before the key checks, so an empty key, an unknown key or an empty
            // State all leave the chart reset rather than holding the previous state's values.
            ClearVisualState(chart);

            if (string.IsNullOrWhiteSpace(key))
                return;

            var viewState = chart.UserViewStates.FirstOrDefault(v => v.Key == key);
            if (string.IsNullOrWhiteSpace(viewState?.State))
                return;

            // Распаковываем и загружаем состояние
            string unpacked = Encoding.UTF8.GetString(CydeRoer.UnpackFromString(viewState.State));
            // JObject.Parse throws on malformed text or on a root that is not an object. The chart
            // then stays in the cleared state, because ClearVisualState has already run.
            var jObject = JObject.Parse(unpacked);
            LoadFromJsonObject(chart, jObject);
        }

        #endregion Methods
    }
}
