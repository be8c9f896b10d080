using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Toolbox
{
    /// <summary>
    /// The setup of the designer's toolbox, one part a mode (reports, dashboards, dialogs, screens): which
    /// components the toolbox hides and which of its categories are collapsed. It is kept in the settings.
    /// </summary>
    public static class StiToolboxSetup
    {
        #region class StiBaseInfo
        /// <summary>
        /// The components of one mode of the toolbox that the user hid.
        /// </summary>
        public class StiBaseInfo
        {
            internal HashSet<string> HiddenComponents { get; } = new HashSet<string>();

            /// <summary>
            /// Returns whether the toolbox shows the component.
            /// </summary>
            public bool IsComponentVisible(StiComponent component)
            {
                return !HiddenComponents.Contains(component.GetType().FullName);
            }

            /// <summary>
            /// Keeps whether the toolbox shows the component.
            /// </summary>
            public void WriteStateComponent(StiComponent component, bool visible)
            {
                WriteStateComponent(component.GetType().FullName, visible);
            }

            /// <summary>
            /// Keeps whether the toolbox shows the components of the type (its full name), as the toolbox setup
            /// forms of the designers give it.
            /// </summary>
            public void WriteStateComponent(string componentType, bool visible)
            {
                if (visible)
                    HiddenComponents.Remove(componentType);
                else
                    HiddenComponents.Add(componentType);
            }

            /// <summary>
            /// Shows all components again.
            /// </summary>
            public void ClearStateComponents()
            {
                HiddenComponents.Clear();
            }

            internal virtual JObject SaveToJson()
            {
                return new JObject { ["Hidden"] = new JArray(HiddenComponents.OrderBy(n => n)) };
            }

            internal virtual void LoadFromJson(JObject json)
            {
                HiddenComponents.Clear();
                foreach (var name in (json?["Hidden"] as JArray ?? new JArray()).Values<string>())
                    HiddenComponents.Add(name);
            }
        }
        #endregion

        #region class StiReportsInfo
        /// <summary>
        /// The components and the categories of the toolbox of reports that the user hid.
        /// </summary>
        public class StiReportsInfo : StiBaseInfo
        {
            public bool ShowBandsCategory { get; set; } = true;

            public bool ShowCrossBandsCategory { get; set; } = true;

            public bool ShowComponentsCategory { get; set; } = true;

            public bool ShowBarCodesCategory { get; set; } = true;

            public bool ShowShapesCategory { get; set; } = true;

            public bool ShowChartCategory { get; set; } = true;

            public bool ShowGaugeCategory { get; set; } = true;

            public bool ShowMapCategory { get; set; } = true;

            public bool ShowSignaturesCategory { get; set; } = true;

            internal override JObject SaveToJson()
            {
                var json = base.SaveToJson();
                json["Categories"] = new JObject
                {
                    [nameof(ShowBandsCategory)] = ShowBandsCategory,
                    [nameof(ShowCrossBandsCategory)] = ShowCrossBandsCategory,
                    [nameof(ShowComponentsCategory)] = ShowComponentsCategory,
                    [nameof(ShowBarCodesCategory)] = ShowBarCodesCategory,
                    [nameof(ShowShapesCategory)] = ShowShapesCategory,
                    [nameof(ShowChartCategory)] = ShowChartCategory,
                    [nameof(ShowGaugeCategory)] = ShowGaugeCategory,
                    [nameof(ShowMapCategory)] = ShowMapCategory,
                    [nameof(ShowSignaturesCategory)] = ShowSignaturesCategory
                };
                return json;
            }

            internal override void LoadFromJson(JObject json)
            {
                base.LoadFromJson(json);
                var categories = json?["Categories"] as JObject ?? new JObject();
                bool Get(string name) => categories[name]?.Value<bool>() ?? true;

                ShowBandsCategory = Get(nameof(ShowBandsCategory));
                ShowCrossBandsCategory = Get(nameof(ShowCrossBandsCategory));
                ShowComponentsCategory = Get(nameof(ShowComponentsCategory));
                ShowBarCodesCategory = Get(nameof(ShowBarCodesCategory));
                ShowShapesCategory = Get(nameof(ShowShapesCategory));
                ShowChartCategory = Get(nameof(ShowChartCategory));
                ShowGaugeCategory = Get(nameof(ShowGaugeCategory));
                ShowMapCategory = Get(nameof(ShowMapCategory));
                ShowSignaturesCategory = Get(nameof(ShowSignaturesCategory));
            }
        }
        #endregion

        #region Fields
        private static bool isLoaded;
        #endregion

        #region Properties
        public static StiReportsInfo Reports { get; } = new StiReportsInfo();

        public static StiBaseInfo Dashboards { get; } = new StiBaseInfo();

        public static StiBaseInfo Dialogs { get; } = new StiBaseInfo();

        public static StiBaseInfo ComponentUIs { get; } = new StiBaseInfo();

        /// <summary>
        /// Gets the categories of the toolbox that are shown collapsed.
        /// </summary>
        public static List<string> CollapsedCategories { get; } = new List<string>();
        #endregion

        #region Methods
        static StiToolboxSetup()
        {
            Load();
        }

        /// <summary>
        /// Returns the setup as a string.
        /// </summary>
        public static string SaveToString()
        {
            return new JObject
            {
                [nameof(Reports)] = Reports.SaveToJson(),
                [nameof(Dashboards)] = Dashboards.SaveToJson(),
                [nameof(Dialogs)] = Dialogs.SaveToJson(),
                [nameof(ComponentUIs)] = ComponentUIs.SaveToJson(),
                [nameof(CollapsedCategories)] = new JArray(CollapsedCategories)
            }.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// Takes the setup from a string that SaveToString made; an empty string sets the toolbox back to show all.
        /// </summary>
        public static void LoadFromString(string str)
        {
            var json = string.IsNullOrEmpty(str) ? new JObject() : JObject.Parse(str);
            Reports.LoadFromJson(json[nameof(Reports)] as JObject);
            Dashboards.LoadFromJson(json[nameof(Dashboards)] as JObject);
            Dialogs.LoadFromJson(json[nameof(Dialogs)] as JObject);
            ComponentUIs.LoadFromJson(json[nameof(ComponentUIs)] as JObject);

            CollapsedCategories.Clear();
            CollapsedCategories.AddRange((json[nameof(CollapsedCategories)] as JArray ?? new JArray()).Values<string>());
        }

        /// <summary>
        /// Keeps the setup in the settings.
        /// </summary>
        public static void Save()
        {
            StiSettings.Load();
            StiSettings.Set("Toolbox", "Setup", SaveToString());
            StiSettings.Save();
        }

        private static void Load()
        {
            if (isLoaded) return;
            isLoaded = true;

            StiSettings.Load();
            LoadFromString(StiSettings.GetStr("Toolbox", "Setup", string.Empty));
        }
        #endregion
    }
}
