using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the keyboard shortcut of an item; each value is the key combination it stands for.
	/// </summary>
	public enum eShortcut
	{
		None = Keys.None,
		F1 = Keys.F1,
		F2 = Keys.F2,
		F3 = Keys.F3,
		F4 = Keys.F4,
		F5 = Keys.F5,
		F7 = Keys.F7,
		F12 = Keys.F12,
		CtrlF2 = Keys.Control | Keys.F2,
		CtrlF4 = Keys.Control | Keys.F4,
		CtrlF5 = Keys.Control | Keys.F5,
		CtrlN = Keys.Control | Keys.N,
		ShiftF2 = Keys.Shift | Keys.F2,
		ShiftF3 = Keys.Shift | Keys.F3,
		ShiftF4 = Keys.Shift | Keys.F4,
		ShiftF7 = Keys.Shift | Keys.F7,
		CtrlB = Keys.Control | Keys.B,
		CtrlD = Keys.Control | Keys.D,
		CtrlE = Keys.Control | Keys.E,
		CtrlF = Keys.Control | Keys.F,
		CtrlG = Keys.Control | Keys.G,
		CtrlO = Keys.Control | Keys.O,
		CtrlP = Keys.Control | Keys.P,
		CtrlR = Keys.Control | Keys.R,
		CtrlS = Keys.Control | Keys.S,
		CtrlT = Keys.Control | Keys.T,
		CtrlShiftD = Keys.Control | Keys.Shift | Keys.D,
		CtrlShiftE = Keys.Control | Keys.Shift | Keys.E,
		CtrlShiftN = Keys.Control | Keys.Shift | Keys.N,
		CtrlShiftP = Keys.Control | Keys.Shift | Keys.P,
		CtrlShiftS = Keys.Control | Keys.Shift | Keys.S,
		CtrlA = Keys.Control | Keys.A,
		CtrlC = Keys.Control | Keys.C,
		CtrlI = Keys.Control | Keys.I,
		CtrlJ = Keys.Control | Keys.J,
		CtrlL = Keys.Control | Keys.L,
		CtrlU = Keys.Control | Keys.U,
		CtrlV = Keys.Control | Keys.V,
		CtrlX = Keys.Control | Keys.X,
		CtrlY = Keys.Control | Keys.Y,
		CtrlZ = Keys.Control | Keys.Z,
		Ctrl5 = Keys.Control | Keys.D5,
		CtrlAdd = Keys.Control | Keys.Add,
		CtrlSubtract = Keys.Control | Keys.Subtract,
		CtrlOemplus = Keys.Control | Keys.Oemplus,
		CtrlOemMinus = Keys.Control | Keys.OemMinus,
		CtrlTab = Keys.Control | Keys.Tab,
		CtrlShiftF = Keys.Control | Keys.Shift | Keys.F,
		CtrlShiftI = Keys.Control | Keys.Shift | Keys.I,
		CtrlShiftO = Keys.Control | Keys.Shift | Keys.O,
		Del = Keys.Delete,
		Ins = Keys.Insert
	}
}
