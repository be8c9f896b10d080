/*
 * Editor style values start at 1, so a zero default names no member.
 */
namespace Stimulsoft.System.Drawing.Design {

	public enum UITypeEditorEditStyle {
		None = 1,
		Modal = 2,
		DropDown = 3,
	}
}
