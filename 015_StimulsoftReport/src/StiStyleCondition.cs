#region Using directives
using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// A condition of a style: which components (by placement, nesting level of the placement,
    /// kind, location in the container and name) the style is meant for. Type says which of the
    /// tests count, and each test has its own operation.
    /// </summary>
    public class StiStyleCondition : ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyEnum("Type", Type);
            jObject.AddPropertyEnum("OperationPlacement", OperationPlacement, StiStyleConditionOperation.EqualTo);
            jObject.AddPropertyEnum("OperationPlacementNestedLevel", OperationPlacementNestedLevel, StiStyleConditionOperation.EqualTo);
            jObject.AddPropertyEnum("OperationComponentType", OperationComponentType, StiStyleConditionOperation.EqualTo);
            jObject.AddPropertyEnum("OperationLocation", OperationLocation, StiStyleConditionOperation.EqualTo);
            jObject.AddPropertyEnum("OperationComponentName", OperationComponentName, StiStyleConditionOperation.EqualTo);
            jObject.AddPropertyEnum("Placement", Placement, StiStyleComponentPlacement.None);
            jObject.AddPropertyInt("PlacementNestedLevel", PlacementNestedLevel, 1);
            jObject.AddPropertyEnum("ComponentType", ComponentType);
            jObject.AddPropertyEnum("Location", Location, StiStyleLocation.None);
            jObject.AddPropertyStringNullOrEmpty("ComponentName", ComponentName);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Type":
                        this.Type = StiJsonReportObjectHelper.DeserializeEnum<StiStyleConditionType>(property);
                        break;

                    case "OperationPlacement":
                        this.OperationPlacement = StiJsonReportObjectHelper.DeserializeEnum<StiStyleConditionOperation>(property);
                        break;

                    case "OperationPlacementNestedLevel":
                        this.OperationPlacementNestedLevel = StiJsonReportObjectHelper.DeserializeEnum<StiStyleConditionOperation>(property);
                        break;

                    case "OperationComponentType":
                        this.OperationComponentType = StiJsonReportObjectHelper.DeserializeEnum<StiStyleConditionOperation>(property);
                        break;

                    case "OperationLocation":
                        this.OperationLocation = StiJsonReportObjectHelper.DeserializeEnum<StiStyleConditionOperation>(property);
                        break;

                    case "OperationComponentName":
                        this.OperationComponentName = StiJsonReportObjectHelper.DeserializeEnum<StiStyleConditionOperation>(property);
                        break;

                    case "Placement":
                        this.Placement = StiJsonReportObjectHelper.DeserializeEnum<StiStyleComponentPlacement>(property);
                        break;

                    case "PlacementNestedLevel":
                        this.PlacementNestedLevel = StiJsonReportObjectHelper.DeserializeInt(property);
                        break;

                    case "ComponentType":
                        this.ComponentType = StiJsonReportObjectHelper.DeserializeEnum<StiStyleComponentType>(property);
                        break;

                    case "Location":
                        this.Location = StiJsonReportObjectHelper.DeserializeEnum<StiStyleLocation>(property);
                        break;

                    case "ComponentName":
                        this.ComponentName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets which tests of the condition count.
        /// </summary>
        [StiSerializable]
        public StiStyleConditionType Type { get; set; } = StiStyleConditionType.ComponentType;

        [StiSerializable]
        [DefaultValue(StiStyleConditionOperation.EqualTo)]
        public StiStyleConditionOperation OperationPlacement { get; set; } = StiStyleConditionOperation.EqualTo;

        [StiSerializable]
        [DefaultValue(StiStyleConditionOperation.EqualTo)]
        public StiStyleConditionOperation OperationPlacementNestedLevel { get; set; } = StiStyleConditionOperation.EqualTo;

        [StiSerializable]
        [DefaultValue(StiStyleConditionOperation.EqualTo)]
        public StiStyleConditionOperation OperationComponentType { get; set; } = StiStyleConditionOperation.EqualTo;

        [StiSerializable]
        [DefaultValue(StiStyleConditionOperation.EqualTo)]
        public StiStyleConditionOperation OperationLocation { get; set; } = StiStyleConditionOperation.EqualTo;

        [StiSerializable]
        [DefaultValue(StiStyleConditionOperation.EqualTo)]
        public StiStyleConditionOperation OperationComponentName { get; set; } = StiStyleConditionOperation.EqualTo;

        /// <summary>
        /// Gets or sets the placements (kinds of bands) of the components.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiStyleComponentPlacement.None)]
        public StiStyleComponentPlacement Placement { get; set; } = StiStyleComponentPlacement.None;

        /// <summary>
        /// Gets or sets the nesting level of the placement (1 is the outer level).
        /// </summary>
        [StiSerializable]
        [DefaultValue(1)]
        public int PlacementNestedLevel { get; set; } = 1;

        /// <summary>
        /// Gets or sets the kinds of the components.
        /// </summary>
        [StiSerializable]
        public StiStyleComponentType ComponentType { get; set; } = StiStyleComponentType.Text;

        /// <summary>
        /// Gets or sets the locations of the components in their containers.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiStyleLocation.None)]
        public StiStyleLocation Location { get; set; } = StiStyleLocation.None;

        /// <summary>
        /// Gets or sets the name (or part of the name) of the components.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string ComponentName { get; set; } = string.Empty;
        #endregion

        #region this
        public StiStyleCondition()
        {
        }

        public StiStyleCondition(StiStyleConditionType type,
            StiStyleConditionOperation operationPlacement,
            StiStyleConditionOperation operationPlacementNestedLevel,
            StiStyleConditionOperation operationComponentType,
            StiStyleConditionOperation operationLocation,
            StiStyleConditionOperation operationComponentName,
            StiStyleComponentPlacement placement,
            int placementNestedLevel,
            StiStyleComponentType componentType,
            StiStyleLocation location,
            string componentName)
        {
            this.Type = type;
            this.OperationPlacement = operationPlacement;
            this.OperationPlacementNestedLevel = operationPlacementNestedLevel;
            this.OperationComponentType = operationComponentType;
            this.OperationLocation = operationLocation;
            this.OperationComponentName = operationComponentName;
            this.Placement = placement;
            this.PlacementNestedLevel = placementNestedLevel;
            this.ComponentType = componentType;
            this.Location = location;
            this.ComponentName = componentName ?? string.Empty;
        }
        #endregion
    }
}
