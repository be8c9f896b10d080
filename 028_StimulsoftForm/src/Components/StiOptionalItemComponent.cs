using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components
{
	/// <summary>
	/// This component must NOT be inherited so cast to this type is a valid reason to access item type directly for performance
	/// </summary>
	internal sealed class StiOptionalItemComponent<T> : StiItemComponentBase<T> where T : StiFormItem
	{
		/// <summary>
		/// A child that is always present, with a flag saying whether its value is used.
		/// </summary>
		private bool useValue;
		private readonly bool defaultUseValue;

		internal bool UseValue
		{
			get => useValue;
			set => SetEquatableValue(ref this.useValue, value);
		}

		/// <summary>
		/// UseValue starts at its default, and the parent is set by the base class.
		/// </summary>
		internal StiOptionalItemComponent(StiFormItem owner, bool defaultUseValue, T child) :
			base(owner, child)
		{
			this.defaultUseValue = defaultUseValue;
			this.useValue = defaultUseValue;
		}
	}
}
