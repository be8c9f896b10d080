/*
 * Wraps a list of PathFigure objects into a new PathGeometry, adding the figures in list order.
 */
#region Using
using System.Collections.Generic;
using System.Windows.Media;
using Stimulsoft.Base.Exceptions;
using Stimulsoft.Report.SL.Helpers;
#endregion

namespace Stimulsoft.Report.SL
{	
    public static class StiPathGeometryHelper
    {
        #region Methods
        /// <summary>
        /// An empty list yields a PathGeometry with no figures.
        /// </summary>
        public static PathGeometry Get(List<PathFigure> figures)
        {
			PathGeometry pathGeometry = new PathGeometry();
            foreach (PathFigure figure in figures)
            {
                pathGeometry.Figures.Add(figure);
            }
            return pathGeometry;
        }
        #endregion
    }
}
