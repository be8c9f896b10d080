/*
 * Copies the contents of object arrays or ArrayLists into typed arrays.
 */
using System;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.SL
{
	/// <summary>
	/// The class describes a utils.
	/// </summary>
	public sealed class StiArrayHelper
	{
	    #region Methods
        /// <summary>
        /// Converts objects array to array of StiDataRelation.
        /// </summary>
        /// <param name="objs">objects array.</param>
        /// <returns>Array of StiDataRelation</returns>
        public static StiDataRelation[] ObjectsArrayToArrayDataRelation(object[] objs)
        {
            // A null input gives null. Otherwise the result has the same length, and any element
            // that is not a StiDataRelation becomes null.
            if (objs == null) return null;
            StiDataRelation[] ret = new StiDataRelation[objs.Length];

            for (int index = 0; index < objs.Length; index++)
            {
                ret[index] = objs[index] as StiDataRelation;
            }

            return ret;
        }		        
        
		/// <summary>
		/// Fills the caller's array in place up to its own length, so the list needs at least that
		/// many items, each a boxed PointF.
		/// </summary>
		public static void CopyToPointF(System.Collections.ArrayList list, ref System.Drawing.PointF[] newPoints)
		{
			for(int index = 0; index < newPoints.Length; index++)
			{
				newPoints[index] = (System.Drawing.PointF)list[index];
			}
		}

		/// <summary>
		/// Each item must be a boxed double; unboxing a boxed int or float this way throws
		/// InvalidCastException.
		/// </summary>
		public static void CopyToDouble(System.Collections.ArrayList list, ref double[] newPoints)
		{
			for(int index = 0; index < newPoints.Length; index++)
			{
				newPoints[index] = (double)list[index];
			}
        }
        #endregion 
    }
}
