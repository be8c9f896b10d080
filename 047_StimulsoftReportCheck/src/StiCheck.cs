#region Using
using System;
using System.Collections.Generic;
using System.Drawing;
#endregion Using

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Base class for one kind of report check. A registered instance acts as the checker: ProcessCheck
    /// returns a new instance that holds the element with the problem and the actions that mend it,
    /// or null when the element passes.
    /// </summary>
    public abstract class StiCheck
    {
        #region Fields
        private object element;
        private List<StiAction> actions;
        #endregion

        #region Properties
        public abstract string ShortMessage
        {
            get;
        }

        public abstract string LongMessage
        {
            get;
        }

        public abstract StiCheckStatus Status
        {
            get;
        }

        public abstract StiCheckObjectType ObjectType
        {
            get;
        }

        /// <summary>
        /// The checked element: the report, a page, a component or an object of the dictionary.
        /// </summary>
        public object Element
        {
            get
            {
                return element;
            }
            set
            {
                element = value;
            }
        }

        /// <summary>
        /// The name of the checked element, or null when it has none.
        /// </summary>
        public virtual string ElementName
        {
            get
            {
                var report = element as StiReport;
                if (report != null) return report.ReportName;

                var named = element as IStiName;
                if (named != null) return named.Name;

                return element as string;
            }
        }

        /// <summary>
        /// Whether the check can show a picture of its element (see CreatePreviewImage).
        /// </summary>
        public virtual bool PreviewVisible
        {
            get
            {
                return false;
            }
        }

        public virtual bool DefaultStateEnabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reloads settings on every read. Enabled is stored per full type name under
        /// "ReportChecks" and defaults to DefaultStateEnabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                StiSettings.Load();
                return StiSettings.GetBool("ReportChecks", this.GetType().ToString(), this.DefaultStateEnabled);
            }
            set
            {
                if (value == this.Enabled) return;

                StiSettings.Load();
                string key = this.GetType().ToString();
                if (value == this.DefaultStateEnabled)
                    StiSettings.ClearKey("ReportChecks", key);
                else
                    StiSettings.Set("ReportChecks", key, value);
                StiSettings.Save();
            }
        }

        /// <summary>
        /// Created on first access, so Actions is never null.
        /// </summary>
        public List<StiAction> Actions
        {
            get
            {
                if (this.actions == null)
                    this.actions = new List<StiAction>();

                return this.actions;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Checks obj of the report; returns a new check that holds obj when a problem is found, otherwise null.
        /// </summary>
        public abstract object ProcessCheck(StiReport report, object obj);

        /// <summary>
        /// Makes a picture of the element and a picture with the element highlighted; both are null
        /// when the check has no picture.
        /// </summary>
        public virtual void CreatePreviewImage(out Image elementImage, out Image highlightedElementImage)
        {
            elementImage = null;
            highlightedElementImage = null;
        }
        #endregion
    }
}
