#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

using Stimulsoft.Report.Design;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	/// <summary>
	/// The base of the component designers: the hit test of a component on the design surface,
	/// the creation of new components and the editor opened by double click. A component names its
	/// designer with StiDesignerAttribute (WinForms) or StiWpfDesignerAttribute (WPF).
	/// </summary>
	public class StiComponentDesigner : IStiComponentDesigner
	{
		#region Fields
		private static Dictionary<string, Type> designerTypes = new Dictionary<string, Type>();
		private static Dictionary<Type, Dictionary<Type, Type>> registeredWpfDesigners = new Dictionary<Type, Dictionary<Type, Type>>();
		private static object lockObject = new object();
		#endregion

		#region Methods.Static
		/// <summary>
		/// Returns the WinForms designer of the component type.
		/// </summary>
		public static StiComponentDesigner GetComponentDesigner(IStiDesignerBase designer, Type componentType)
		{
			return GetComponentDesigner(designer, componentType, StiGuiMode.Gdi);
		}

		/// <summary>
		/// Returns a new designer of the component type for the user interface: the type named by
		/// the component's designer attribute, or a StiComponentDesigner when the component names
		/// none or its designer assembly is not loaded.
		/// </summary>
		public static StiComponentDesigner GetComponentDesigner(IStiDesignerBase designer, Type componentType, StiGuiMode guiMode)
		{
			var designerType = (guiMode == StiGuiMode.Wpf ? GetRegisteredWpfDesignerType(designer, componentType) : null) ?? GetDesignerType(componentType, guiMode);
			if (designerType == null)
				return new StiComponentDesigner(designer);

			return StiActivator.CreateObject(designerType, designer) as StiComponentDesigner ?? new StiComponentDesigner(designer);
		}

		/// <summary>
		/// Hands the WPF component designers of a designer control type to the lookup (component type to
		/// designer type): for a designer of that type they come before the designer named by the
		/// component's StiWpfDesigner attribute.
		/// </summary>
		public static void RegisterWpfDesigners(Type designerControlType, Dictionary<Type, Type> componentDesigners)
		{
			lock (lockObject) registeredWpfDesigners[designerControlType] = componentDesigners;
		}

		/// <summary>
		/// The designer registered by the asking designer's type for the component type or its nearest
		/// registered base type.
		/// </summary>
		private static Type GetRegisteredWpfDesignerType(IStiDesignerBase designer, Type componentType)
		{
			lock (lockObject)
			{
				foreach (var pair in registeredWpfDesigners)
				{
					if (!pair.Key.IsInstanceOfType(designer)) continue;

					for (var type = componentType; type != null; type = type.BaseType)
					{
						Type designerType;
						if (pair.Value.TryGetValue(type, out designerType)) return designerType;
					}
				}
			}
			return null;
		}

		private static Type GetDesignerType(Type componentType, StiGuiMode guiMode)
		{
			string typeName = null;

			if (guiMode == StiGuiMode.Wpf)
			{
				var attrs = componentType.GetCustomAttributes(typeof(StiWpfDesignerAttribute), true) as StiWpfDesignerAttribute[];
				if (attrs != null && attrs.Length > 0)
					typeName = attrs[0].DesignerTypeName;
			}
			else
			{
				var attrs = componentType.GetCustomAttributes(typeof(StiDesignerAttribute), true) as StiDesignerAttribute[];
				if (attrs != null && attrs.Length > 0)
					typeName = attrs[0].DesignerTypeName;
			}

			if (string.IsNullOrEmpty(typeName)) return null;

			lock (lockObject)
			{
				Type type;
				if (designerTypes.TryGetValue(typeName, out type)) return type;

				type = StiTypeFinder.GetType(typeName);
				if (type != null && !typeof(StiComponentDesigner).IsAssignableFrom(type))
					type = null;

				designerTypes[typeName] = type;
				return type;
			}
		}
		#endregion

		#region Methods.Virtual
		/// <summary>
		/// Returns the action for the point (in page units) on the component: a move inside the
		/// component rectangle, grown by four hundredths of an inch, and no action outside it.
		/// </summary>
		public virtual StiAction GetActionFromPoint(double x, double y, StiComponent component)
		{
			return GetActionFromPoint(x, y, component, false);
		}

		/// <summary>
		/// The same test for the designers that override the form with forGetDesigner (true when the
		/// designer is looked up for the point, which finds a component even where its restrictions
		/// allow no action). A selected, unlocked component answers its eight sizing handles first.
		/// </summary>
		public virtual StiAction GetActionFromPoint(double x, double y, StiComponent component, bool forGetDesigner)
		{
			var sizeRect = component.SelectRectangle;
			var rect = sizeRect;
			var size = 0d;
			if (component.Page != null)
			{
				size = component.Page.Unit.ConvertFromHInches(4d);
				rect.Inflate(size, size);
			}

			return StiActionUtils.PointInRect(size, x, y, sizeRect, rect, component.IsSelected, component.Locked || component.Inherited);
		}

		/// <summary>
		/// Returns the action for a point of the design surface given in hundredths of an inch from
		/// the page edge.
		/// </summary>
		public virtual StiAction PointInRect(IStiDesignerBase designer, StiComponent comp, int x, int y)
		{
			var page = comp.Page;
			if (page == null) return StiAction.None;

			double xx = page.Unit.ConvertFromHInches((double)x) - page.Margins.Left;
			double yy = page.Unit.ConvertFromHInches((double)y) - page.Margins.Top;

			return GetActionFromPoint(xx, yy, comp);
		}

		/// <summary>
		/// Called by a double click on the component; opens the component's editor.
		/// </summary>
		public virtual void OnDoubleClick(StiComponent sender)
		{
			Design(sender);
		}

		/// <summary>
		/// Opens the editor of the component. A component without an editor gives DialogResult.None.
		/// </summary>
		public virtual DialogResult Design(StiComponent component)
		{
			return DialogResult.None;
		}

		/// <summary>
		/// Creates a component of the type; a region that is not empty becomes its rectangle.
		/// </summary>
		public virtual StiComponent CreateComponent(Type componentType, RectangleD region)
		{
			var component = StiActivator.CreateObject(componentType) as StiComponent;
			if (component != null && !region.IsEmpty)
				component.ClientRectangle = region;

			return component;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the report designer that the designer works in.
		/// </summary>
		public IStiDesignerBase Designer { get; set; }

		/// <summary>
		/// Gets or sets a value which indicates whether the editor opens for a component that was
		/// just created.
		/// </summary>
		public bool FirstRun { get; set; }
		#endregion

		/// <summary>
		/// Creates a new instance of the StiComponentDesigner class.
		/// </summary>
		public StiComponentDesigner(IStiDesignerBase designer)
		{
			this.Designer = designer;
		}
	}
}
