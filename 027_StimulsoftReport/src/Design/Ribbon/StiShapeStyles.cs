/*
 * Holds a shape style's fill brush, border color and size, set once by the constructor into
 * internal fields.
 */
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Ribbon
{
	public class StiShapeStyles 
	{
		#region Properties
		internal StiBrush brush;
	    internal Color borderColor;
	    /// <summary>
	    /// The constructor stores size as given, with no range check.
	    /// </summary>
	    internal float size;
		#endregion
		

        #region Constructor
        public StiShapeStyles(StiBrush brush, Color borderColor, float size) 
        {
         
            this.brush = brush;
            this.borderColor = borderColor;
            this.size = size;
        }
        #endregion

  
      
    } 
}
