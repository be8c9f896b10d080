/*
 * Abstract base for property grid objects: it holds an identifier that any caller can set, and
 * leaves building the grid property to each subclass.
 */
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.SLDesign.PropertyGrid;
using Stimulsoft.Report.Design;


namespace Stimulsoft.Report.SL.PropertyGrid
{
    public abstract class StiPropertyObject : Stimulsoft.Report.SL.PropertyGrid.IStiPropertyObject
    {
        #region Fields 
        /// <summary>
        /// Starts as null; nothing in this class sets it, so derived classes must assign it before
        /// relying on it.
        /// </summary>
        protected string propertyName = null;
        private Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId objectId = null;
        #endregion

        #region Properties
        public Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId ObjectId
        {
            set { objectId = value; }
            get { return objectId; }
        }
        #endregion

        #region IStiPropertyObject
        /// <summary>
        /// Each subclass builds its property from the given grid and object array, since this class
        /// supplies no default.
        /// </summary>
        public abstract Stimulsoft.Report.SL.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid progGrid, object[] obj);
        #endregion
    }
}
