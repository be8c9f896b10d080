/*
 * Holds an item's parent reference; Clone returns a fresh instance whose parent is unset.
 */
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components
{
	internal sealed class StiParentComponent : IStiComponent
	{
		internal StiFormItem Parent { get; set; }

		public object Clone() => new StiParentComponent();

		public StiParentComponent() { }
	}
}
