/*
 * Names the tab a rich text editor opens on; Text is 0, so it is the default.
 */
namespace Stimulsoft.Report.Components.Design
{
	public enum StiRichTextEditorStartTab
	{
		Text,
		DataColumn,
		DataUrl
	}
}
