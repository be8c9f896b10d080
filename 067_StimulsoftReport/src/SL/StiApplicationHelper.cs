/*
 * Reports whether code runs under a designer, judged by the current WPF application object.
 */
using System.Windows;


namespace Stimulsoft.Report.SL
{
	/// <summary>
	/// The class describes a utils.
	/// </summary>
	public static class StiApplicationHelper
    {
        #region Fields
        private static bool isInDesignMode;
        #endregion

        #region Properties
        /// <summary>
        /// True when there is no current application or it is exactly the base Application type
        /// rather than a subclass. A true result stays cached, while a false one is re-checked on
        /// every read.
        /// </summary>
        public static bool IsInDesignMode
        {
            get
            {
                if (!isInDesignMode)
                {
                    isInDesignMode = Application.Current == null || Application.Current.GetType() == typeof (Application);
                }
                return isInDesignMode;
            }
        }
        #endregion 
    }
}
