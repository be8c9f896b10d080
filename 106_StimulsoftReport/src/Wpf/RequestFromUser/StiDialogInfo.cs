/*
 * Simple holders pass presets and picked values between the drop-down button and the item
 * controls: a range preset, a single-value preset, and event args carrying the chosen value.
 */
using System;

namespace Stimulsoft.Report.Wpf.RequestFromUser
{
    public class StiDialogInfoRange
    {
        public object From;
        public object To;
        public string Value;

        /// <summary>
        /// This is the label text. A non-empty Value wins; otherwise both ends are formatted, e.g.
        /// From 1, To 5 gives "From = 1, To = 5".
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.Value))
                return this.Value;
            return string.Format("From = {0}, To = {1}", From.ToString(), To.ToString());
        }

        public StiDialogInfoRange()
        {
        }

        public StiDialogInfoRange(object from, object to, string value)
        {
            this.From = from;
            this.To = to;
            this.Value = value;
        }
    }


    public class StiDialogInfoValue
    {
        public object Key;
        public string Value;

        /// <summary>
        /// The item controls copy the variable's AllowUserValues into this flag, and it changes how
        /// ToString labels the item.
        /// </summary>
        public bool allowUserValues = true;

        public override string ToString()
        {
            // When user values are not allowed, the key is shown even if a Value label exists.
            // With no label and a null key, the result is an empty string.
            if (allowUserValues && !string.IsNullOrEmpty(this.Value))
                return this.Value;

            if (Key != null)
                return Key.ToString();

            return string.Empty;
        }

        public StiDialogInfoValue()
        {
        }

        public StiDialogInfoValue(object key, string value)
        {
            this.Key = key;
            this.Value = value;
        }
    }

    public class StiRequestFromUserInfoValueEventArgs : EventArgs
    {
        private object newValue;
        /// <summary>
        /// This property has no setter; the value is fixed by the constructor.
        /// </summary>
        public object NewValue
        {
            get
            {
                return newValue;
            }
        }

        public StiRequestFromUserInfoValueEventArgs(object newValue)
            : base()
        {
            this.newValue = newValue;
        }
    }
}
