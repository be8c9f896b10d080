/*
 * Wraps exactly one child form item and exposes it as a one-element child collection. The
 * constructor points the child's StiParentComponent at the owning item. Subscriptions to
 * ChildAdded and ChildRemoved are ignored, because Child can be set only in the constructor and in
 * Clone.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.Components
{
	internal abstract class StiItemComponentBase<T> : StiChangeReportingComponent, IStiComponentWithChildren where T : StiFormItem
	{
		public T Child { get; private set; }
		private IReadOnlyCollection<T> readonlyCollection;

		#region IStiCloneable
		public override object Clone()
		{
			var clone = (StiItemComponentBase<T>)base.Clone();
			clone.Child = (T)Child.Clone();
			// The collection is rebuilt around the clone's own child; otherwise Children would
			// still return the source item.
			clone.readonlyCollection = new[] { clone.Child }.AsReadOnly();
			return clone;
		}
		#endregion IStiCloneable

		#region Child management
		event Action<StiFormItem> IStiComponentWithChildren.ChildAdded
		{
			add {  }
			remove {  }
		}
		event Action<StiFormItem> IStiComponentWithChildren.ChildRemoved
		{
			add {  }
			remove {  }
		}
		IReadOnlyCollection<StiFormItem> IStiComponentWithChildren.Children => readonlyCollection;
		void IStiComponentWithChildren.SetOwnerDuringCloning(StiFormItem newOwner) =>
			this.Child.Component<StiParentComponent>().Parent = newOwner;
		#endregion Child management

		private protected StiItemComponentBase(StiFormItem owner, T child)
		{
			this.Child = child;
			this.readonlyCollection = new[] { child }.AsReadOnly();
			child.Component<StiParentComponent>().Parent = owner;
		}
	}
}
