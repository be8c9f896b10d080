/*
 * Editor form contract: it reads an element's properties into the form, writes them back to the
 * element, and refreshes its UI panel.
 */
namespace Stimulsoft.Report.Design.Inplace
{
	public interface IStiElementEditorForm
	{
		void ReadPropertiesFromElement();

		void WritePropertiesToElement();

		void RefreshUiPanel();
	}
}
