using System;

namespace Stimulsoft.Report.Components.TextFormats
{
	/// <summary>
	/// Names the WPF editor of a format service. The editor is in a designer assembly that the engine does not
	/// reference, so it is named by its assembly-qualified type name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class StiWpfFormatEditorAttribute : Attribute
	{
		/// <summary>
		/// Gets the type name of the format editor.
		/// </summary>
		public string EditorTypeName { get; }

		public StiWpfFormatEditorAttribute(string editorTypeName)
		{
			this.EditorTypeName = editorTypeName;
		}
	}
}
