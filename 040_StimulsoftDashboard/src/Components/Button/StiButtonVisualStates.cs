/*
 * Groups the three alternative looks of a button element, hover, pressed and checked, each a
 * StiButtonVisualState. It handles their cloning, JSON round trip, font collection and style copy
 * and paste. The constructor creates all three as empty states, and most members dereference them
 * without null checks, so they are expected to stay non-null. Assigning a state hands the current
 * Parent down to it so its setters can request refreshes. Copying a style goes through a shared
 * hub: InvokeGetCopyStyle stores each state's JSON there, and InvokeSetCopyStyle builds new states
 * from it.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components.Button.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Design;

namespace Stimulsoft.Dashboard.Components.Button
{
    public class StiButtonVisualStates : IStiButtonVisualStates, ICloneable, IStiJsonReportObject, IStiGetFonts,
        IStiCopyStyleExt, IStiSerializeToCodeAsClass, IStiDefault
    {
        #region ICloneable
        /// <summary>
        /// Each state is cloned so the copy owns separate states, and all three must be non-null or
        /// this throws. The copied Parent reference is passed to the cloned states through the
        /// setters.
        /// </summary>
        public object Clone()
        {
            var clone = this.MemberwiseClone() as StiButtonVisualStates;
            clone.Hover = this.Hover.Clone() as StiButtonVisualState;
            clone.Pressed = this.Pressed.Clone() as StiButtonVisualState;
            clone.Checked = this.Checked.Clone() as StiButtonVisualState;
            return clone;
        }
        #endregion

        #region IStiDefault
        /// <summary>
        /// True only when all three states exist and are default. A null state counts as
        /// non-default through the ShouldSerialize checks.
        /// </summary>
        [Browsable(false)]
        public bool IsDefault
        {
            get
            {
                return 
                    !this.ShouldSerializeHover() && !this.ShouldSerializePressed() &&
                    !this.ShouldSerializeChecked();
            }
        }
        #endregion

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            if (this.IsDefault)
                return null;

            #region JObject
            var jObject = new JObject();

            // The null checks guard the save call, and a default state is skipped, so it is not
            // added as a JSON null.
            if (this.Hover != null && !this.Hover.IsDefault)
                jObject.AddPropertyJObject(nameof(Hover), this.Hover.SaveToJsonObject(mode));

            if (this.Pressed != null && !this.Pressed.IsDefault)
                jObject.AddPropertyJObject(nameof(Pressed), this.Pressed.SaveToJsonObject(mode));

            if (this.Checked != null && !this.Checked.IsDefault)
                jObject.AddPropertyJObject(nameof(Checked), this.Checked.SaveToJsonObject(mode));
            #endregion

            return jObject;
        }

        /// <summary>
        /// Loads into the existing state objects, so each state named in the JSON must be non-null
        /// and its value must be a JSON object. States absent from the JSON stay as they are, and
        /// unknown keys are ignored.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Hover):
                        this.Hover.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case nameof(Pressed):
                        this.Pressed.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case nameof(Checked):
                        this.Checked.LoadFromJsonObject((JObject)property.Value);
                        break;
                }
            }
        }
        #endregion

        #region IStiGetFonts
        /// <summary>
        /// Reads the font of every state, so all three states must exist. The fonts are passed in
        /// hover, pressed, checked order.
        /// </summary>
        public List<StiFont> GetFonts()
        {
            return StiFont.Get(this.Hover.Font, this.Pressed.Font, this.Checked.Font);
        }
        #endregion

        #region IStiCopyStyleExt
        /// <summary>
        /// A state is replaced only when the hub holds JSON for it, and a null hub entry leaves
        /// that state unchanged. The new state is assigned before loading, so it already carries
        /// Parent, and each loaded value that changes then requests a refresh. Font is the
        /// exception, because its loader writes the field directly.
        /// </summary>
        public void InvokeSetCopyStyle()
        {
            if (StiCopyStyleExtHub.VisualStateHover != null)
            {
                this.Hover = new StiButtonVisualState();
                this.Hover.LoadFromJsonObject(StiCopyStyleExtHub.VisualStateHover);
            }
            
            if (StiCopyStyleExtHub.VisualStatePressed != null)
            {
                this.Pressed = new StiButtonVisualState();
                this.Pressed.LoadFromJsonObject(StiCopyStyleExtHub.VisualStatePressed);
            }
            
            if (StiCopyStyleExtHub.VisualStateChecked != null)
            {
                this.Checked = new StiButtonVisualState();
                this.Checked.LoadFromJsonObject(StiCopyStyleExtHub.VisualStateChecked);
            }
        }

        /// <summary>
        /// Overwrites all three hub entries. A default state saves as null, so copying from a
        /// button whose Hover was never changed stores null. A later paste then keeps the target's
        /// Hover instead of clearing it.
        /// </summary>
        public void InvokeGetCopyStyle()
        {
            StiCopyStyleExtHub.VisualStateHover = this.Hover.SaveToJsonObject(StiJsonSaveMode.Report);
            StiCopyStyleExtHub.VisualStatePressed = this.Pressed.SaveToJsonObject(StiJsonSaveMode.Report);
            StiCopyStyleExtHub.VisualStateChecked = this.Checked.SaveToJsonObject(StiJsonSaveMode.Report);
        }
        #endregion

        #region IStiButtonVisualStates
        public IStiButtonVisualState GetHoverState()
        {
            return this.Hover;
        }

        public IStiButtonVisualState GetPressedState() 
        {
            return this.Pressed;
        }

        public IStiButtonVisualState GetCheckedState() 
        {
            return this.Checked;
        }
        #endregion

        #region Properties
        #region Hover
        private StiButtonVisualState hover;
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("The hover state when a user has placed a cursor above the component.")]
        [StiOrder(1)]
        [StiLocalizationKey("Report", "VisualHover")]
        public StiButtonVisualState Hover
        {
            get
            {
                return this.hover;
            }
            set
            {
                if (this.hover != value)
                {
                    this.hover = value;

                    // Parent is handed down only at assignment time, because the Parent property
                    // does not push itself to existing states. States assigned before Parent is
                    // set keep a null Parent.
                    if (value != null)
                        value.Parent = this.Parent;
                }
            }
        }

        /// <summary>
        /// A null Hover counts as non-default, which keeps IsDefault false, even though
        /// SaveToJsonObject skips a null Hover.
        /// </summary>
        private bool ShouldSerializeHover()
        {
            return this.Hover == null || !this.Hover.IsDefault;
        }
        #endregion

        #region Pressed
        private StiButtonVisualState pressed;
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("The pressed state when a user pressed on the component.")]
        [StiOrder(1)]
        [StiLocalizationKey("Report", "VisualPressed")]
        public StiButtonVisualState Pressed
        {
            get
            {
                return this.pressed;
            }
            set
            {
                if (this.pressed != value)
                {
                    this.pressed = value;

                    if (value != null)
                        value.Parent = this.Parent;
                }
            }
        }

        private bool ShouldSerializePressed()
        {
            return this.Pressed == null || !this.Pressed.IsDefault;
        }
        #endregion

        #region Checked
        private StiButtonVisualState checkedValue;
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("The non-interactive state of the component.")]
        [StiOrder(1)]
        [StiLocalizationKey("Report", "VisualChecked")]
        public StiButtonVisualState Checked
        {
            get
            {
                return this.checkedValue;
            }
            set
            {
                if (this.checkedValue != value)
                {
                    this.checkedValue = value;

                    if (value != null)
                        value.Parent = this.Parent;
                }
            }
        }

        private bool ShouldSerializeChecked()
        {
            return this.Checked == null || !this.Checked.IsDefault;
        }
        #endregion        
        #endregion

        #region IStiButtonElementStyle
        [Browsable(false)]
        internal StiButtonElement Parent { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Parent is still null at this point, so the three initial states start with a null Parent
        /// and raise no refreshes.
        /// </summary>
        public StiButtonVisualStates()
        {
            this.Hover = new StiButtonVisualState();
            this.Pressed = new StiButtonVisualState();
            this.Checked = new StiButtonVisualState();
        }
        #endregion
    }
}
