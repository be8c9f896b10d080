using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Viewer
{
	/// <summary>
	/// Represents arguments of a single event about TextEditor
	/// </summary>
	public class StiTextEditorEventArgs : RoutedEventArgs
	{
		/// <summary>
		/// Holds the editor the event refers to, either a plain or a rich text editor.
		/// </summary>
		private Control textBox;

		/// <summary>
		/// Gets an editor.
		/// </summary>
		public System.Windows.Controls.Control TextBox
		{
			get
			{
				return textBox;
			}
		}


		/// <summary>
		/// The argument may be null when the editor is not a Control, because callers pass it
		/// through an as-cast.
		/// </summary>
		public StiTextEditorEventArgs(System.Windows.Controls.Control textBox)
		{
			this.textBox = textBox;
		}

	}
}
