namespace Stimulsoft.Report.Wpf
{
    #region using
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    #endregion

    public class StiWpfToolboxBrowsableAttribute : Attribute
    {
        #region Properties
        /// <summary>
        /// Defaults to false, so the attribute used without an argument marks the component as not
        /// browsable. It is set only by the constructor.
        /// </summary>
        private bool browsable = false;
        /// <summary>
        /// Gets value which indicates that property is browsable or not.
        /// </summary>
        public bool Browsable
        {
            get
            {
                return browsable;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Constructs new StiWpfToolboxBrowsableAttribute object.
        /// </summary>
        public StiWpfToolboxBrowsableAttribute()
        {
        }
        /// <summary>
        /// Constructs new StiWpfToolboxBrowsableAttribute object with browsable value.
        /// </summary>
        /// <param name="browsable">Value which indicates that property is browsable or not.</param>
        public StiWpfToolboxBrowsableAttribute(bool browsable)
        {
            this.browsable = browsable;
        }
        #endregion
    }
}
