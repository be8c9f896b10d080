using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components
{
	/// <summary>
	/// This component must NOT be inherited so cast to this type is a valid reason to access item type directly for performance
	/// </summary>
	internal sealed class StiItemComponent<T> : StiItemComponentBase<T> where T : StiFormItem
	{
		/// <summary>
		/// Wraps a required single child and sets its parent to the owner.
		/// </summary>
		internal StiItemComponent(StiFormItem owner, T child) :
			base(owner, child)
		{
		}
	}
}
