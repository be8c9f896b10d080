/*
 * A BaseSQLBuilder subclass whose only added behaviour is returning SQLBuilderPiped as its builder
 * class type.
 */
using Stimulsoft.Base.Localization;
using System;

namespace Stimulsoft.Database
{
    [System.ComponentModel.ToolboxItem(false)]
    public class PlainTextSQLBuilder : BaseSQLBuilder
    {
        #region Methods
        protected override Type SQLBuilderClass()
        {
            return typeof(SQLBuilderPiped);
        }
        #endregion

        /// <summary>
        /// Does no setup of its own beyond the base constructor.
        /// </summary>
        public PlainTextSQLBuilder() : base()
        {

        }
    }
}
