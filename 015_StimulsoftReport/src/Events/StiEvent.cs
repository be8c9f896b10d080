#region Using directives
using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// The base class of the report events. An event holds the script that runs when the event
    /// occurs; each concrete event names the delegate and the parameters of its handler. The property grid edits
    /// it in the designer's event editor (both types named: the engine runs on .NET too, where the editors' base is not).
    /// </summary>
    [Editor("Stimulsoft.Report.Events.Design.StiEventEditor, Stimulsoft.Report.Design",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public abstract class StiEvent : ICloneable
    {
        #region ICloneable
        /// <summary>
        /// Returns a copy of the event, with the same script and parent.
        /// </summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Json
        /// <summary>
        /// Writes the script; an event without script gives an empty object.
        /// </summary>
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();
            jObject.AddPropertyStringNullOrEmpty("Script", Script);
            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Script":
                        this.Script = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the script of the event.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Script
        {
            get
            {
                return script;
            }
            set
            {
                script = value;
                // An event of a component is kept for it (Set), so a script that is read in (a report loaded) stays.
                if (Parent != null)
                    lock (scripts)
                        scripts.GetOrCreateValue(Parent)[GetType()] = value ?? string.Empty;
            }
        }

        private string script = string.Empty;

        /// <summary>
        /// Gets or sets the component that owns the event.
        /// </summary>
        [Browsable(false)]
        public StiComponent Parent { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Keeps the script of an event of this kind for the component: an event that a component creates anew on each
        /// read (new StiCheckedChangedEvent(this)) reads it from there.
        /// </summary>
        public void Set(StiComponent component, string script)
        {
            lock (scripts)
                scripts.GetOrCreateValue(component)[GetType()] = script ?? string.Empty;
            this.Script = script ?? string.Empty;
        }

        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<StiComponent, System.Collections.Generic.Dictionary<Type, string>> scripts =
            new System.Runtime.CompilerServices.ConditionalWeakTable<StiComponent, System.Collections.Generic.Dictionary<Type, string>>();

        /// <summary>
        /// Gets the parameters of the handler method of the event.
        /// </summary>
        /// <returns>Parameters list.</returns>
        public virtual StiParameterInfo[] GetParameters()
        {
            return new[]
            {
                new StiParameterInfo(typeof(object), "sender"),
                new StiParameterInfo(typeof(EventArgs), "e")
            };
        }

        /// <summary>
        /// Gets the delegate of the event.
        /// </summary>
        /// <returns>The delegate of this event.</returns>
        public virtual Type GetEventType()
        {
            return typeof(EventHandler);
        }
        #endregion

        #region this
        /// <summary>
        /// Creates a new event with an empty script.
        /// </summary>
        protected StiEvent() : this(string.Empty)
        {
        }

        /// <summary>
        /// Creates a new event with the specified script.
        /// </summary>
        /// <param name="script">Script of the event.</param>
        protected StiEvent(string script)
        {
            this.Script = script ?? string.Empty;
        }

        /// <summary>
        /// Creates a new event of the specified component.
        /// </summary>
        /// <param name="parent">Component that owns the event.</param>
        protected StiEvent(StiComponent parent) : this(string.Empty)
        {
            this.Parent = parent;

            if (parent != null)
                lock (scripts)
                    if (scripts.TryGetValue(parent, out var kept) && kept.TryGetValue(GetType(), out var script))
                        this.Script = script;
        }
        #endregion
    }
}
