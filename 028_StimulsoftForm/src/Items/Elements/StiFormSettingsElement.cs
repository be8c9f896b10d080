/*
 * Form-level settings element that stores a grid column count and a vertical grid step in
 * registered components and round-trips them through serialized objects. The constructor registers
 * a name component and two value components, and the properties look those components up by type,
 * so they rely on that registration. Saving writes the base data first and then both integers.
 * Loading takes the two known property names, ignores any others, and then hands the object to the
 * base loader.
 */
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;
using System;

namespace Stimulsoft.Form.Items.Elements
{
    /// <inheritdoc cref="IStiFormSettingsElement"/> 
    public sealed class StiFormSettingsElement : StiFormElement
    {
        #region Serialization

        /// <inheritdoc cref="IStiSerializable.SaveToSerializedObject(IStiSerializedObject)"/>
        /// <param name="objectToSaveInto">Serialized object</param>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteInt("GridColumns", this.GridColumns);
            objectToSaveInto.WriteInt("GridVerticalStep", this.GridVerticalStep);
        }

        /// <inheritdoc cref="IStiSerializable.LoadFromSerializedObject(IStiSerializedObject)"/>
        /// <param name="objectToLoadFrom">Serialized object</param>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    // Names that are not matched here are skipped, so missing entries leave the
                    // constructor defaults of 12 and 5 in place.
                    case "GridColumns":
                        this.GridColumns = objectToLoadFrom.ReadAsInt(propertyName);
                        break;
                    case "GridVerticalStep":
                        this.GridVerticalStep = objectToLoadFrom.ReadAsInt(propertyName);
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        #endregion Serialization

        #region Properties

        /// <inheritdoc cref="IStiFormSettingsElement.GridColumns"/>
        public int GridColumns
        {
            // The column count is read from the clamped component that the constructor registers
            // with bounds 1 and Int32.MaxValue and a default of 12.
            get => this.Component<StiClampedValueComponent<int>>().Value;
            set => this.Component<StiClampedValueComponent<int>>().Value = value;
        }

        /// <inheritdoc cref="IStiFormSettingsElement.GridVerticalStep"/>
        public int GridVerticalStep
        {
            // Unlike the column count, this value has no registered bounds, and its default is 5.
            get => this.Component<StiIntValueComponent>().Value;
            set => this.Component<StiIntValueComponent>().Value = value;
        }

        #endregion Properties

        #region Constructors

        /// <inheritdoc cref="StiFormElement(String)"/>
        public StiFormSettingsElement()
        {
            this.Register(new StiNameComponent("FormSettings"));
            this.Register(new StiClampedValueComponent<int>(1, Int32.MaxValue, defaultValue: 12));
            this.Register(new StiIntValueComponent(5));
        }

        #endregion Constructors
    }
}
