/*
 * Defines the abstract base for a single report comparison rule. Subclasses supply the messages,
 * status, type and object category they handle, and implement ProcessCompare, which returns the
 * differences found. Result instances carry the two compared elements, their owning reports and a
 * list of actions. Whether a rule runs is stored per concrete type in the ReportCompares settings
 * section. The static ReportsKeys table is shared by all rules and maps a report file to the label
 * shown in messages.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace Stimulsoft.Report.Compare
{
    #region Class StiCompare
    public abstract class StiCompare : ICloneable
    {
        #region Fields
        /// <summary>
        /// Shared by every instance. The LongMessage getters in derived classes call ContainsKey on
        /// it, so it must be assigned before any message is built.
        /// </summary>
        private static Hashtable reportsKeys;
        private object element1;
        private StiReport report1;
        private object element2;
        private StiReport report2;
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

        public abstract string Comment
        {
            get;
        }

        public abstract StiCompareStatus Status
        {
            get;
        }

        public abstract StiCompareType CompareType
        {
            get;
        }

        public abstract StiCompareObjectType ObjectType
        {
            get;
        }

        public abstract object ProcessCompare(StiReport report1, object obj1, StiReport report2, object obj2);

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone shares the elements, the reports and
        /// any Actions list already created on the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as StiCompare;
        }

        public static Hashtable ReportsKeys
        {
            get
            {
                return reportsKeys;
            }
            set
            {
                reportsKeys = value;
            }
        }

        public object Element1
        {
            get
            {
                return element1;
            }
            set
            {
                element1 = value;
            }
        }

        public StiReport Report1
        {
            get
            {
                return report1;
            }
            set
            {
                report1 = value;
            }
        }

        public object Element2
        {
            get
            {
                return element2;
            }
            set
            {
                element2 = value;
            }
        }

        public StiReport Report2
        {
            get
            {
                return report2;
            }
            set
            {
                report2 = value;
            }
        }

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
        /// Read from the settings on every get, keyed by the concrete type's full name, and
        /// defaulting to DefaultStateEnabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                StiSettings.Load();
                string s = this.GetType().ToString();
                return StiSettings.GetBool("ReportCompares", s, this.DefaultStateEnabled);
            }
            set
            {
                // Enabling removes the stored key, so the getter falls back to
                // DefaultStateEnabled; disabling stores false. In both cases the settings are
                // saved at once.
                if (value == this.Enabled) return;

                StiSettings.Load();
                string s = this.GetType().ToString();
                if (value)
                {
                    StiSettings.ClearKey("ReportCompares", s);
                }
                else
                {
                    StiSettings.Set("ReportCompares", s, value);
                }
                StiSettings.Save();
            }
        }
        #endregion

        #region	Properties
        public List<StiAction> Actions
        {
            get
            {
                // Created on first access, so Actions never returns null.
                if (this.actions == null)
                {
                    this.actions = new List<StiAction>();
                }
                return this.actions;
            }
        }
        #endregion
    }
    #endregion
}
