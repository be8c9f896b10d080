namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies what caused an action.
	/// </summary>
	public enum eEventSource
	{
		/// <summary>The action was made from code.</summary>
		Code,
		/// <summary>The user made the action with the mouse.</summary>
		Mouse,
		/// <summary>The user made the action with the keyboard.</summary>
		Keyboard
	}
}
