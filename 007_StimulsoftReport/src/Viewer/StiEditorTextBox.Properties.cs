/*
 * Left and Top read and write the X and Y of the box's translate transform, not its layout
 * position.
 */
using System.Windows;

namespace Stimulsoft.Report.Viewer
{
    public partial class StiEditorTextBox
    {
	    #region Left Property
	    public double Left
	    {
		    get { return this._tt.X; }
		    set { this._tt.X = value; }
	    }
	    #endregion

	    #region Top Property
	    public double Top
	    {
		    get { return this._tt.Y; }
		    set { this._tt.Y = value; }
	    }
	    #endregion
    }
}
