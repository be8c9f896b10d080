/*
 * Builds a shape-picker panel. For each group of shape components from the toolbox helper, it adds
 * a localized title and a wrap panel of small buttons. Each button shows the component's 16-pixel
 * toolbox icon and carries the component in its Tag. The constructor stores the designer and the
 * caller's click and mouse-move handlers, then builds everything at once, so those handlers must
 * be passed in rather than attached later. A constructor flag can leave out the basic-shapes
 * group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Toolbars
{
	/// <summary>
	/// Interaction logic for StiCloudShapeToolboxControl.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiCloudShapeToolboxControl : UserControl
	{
		#region Fields
		private bool showBaseShapes = true;
		private RoutedEventHandler click;
		private MouseEventHandler mouseEvent;
		private StiDesignerControl designer;
		private Dictionary<string, List<StiComponent>> shapes;
		#endregion		

		/// <summary>
		/// Build runs last because it reads click, mouseEvent, showBaseShapes and shapes; changing
		/// any of them afterwards would not affect the buttons already created.
		/// </summary>
		public StiCloudShapeToolboxControl(StiDesignerControl designer, FrameworkElement yContainer, RoutedEventHandler click, MouseEventHandler mouseEvent, bool showBaseShapes = true)
		{
			this.InitializeComponent();
			this.designer = designer;
			this.click = click;
			this.mouseEvent = mouseEvent;
			this.showBaseShapes = showBaseShapes;
			this.shapes = StiToolboxHelper.GetShapesToolboxItems();
			this.Build();
		}

		#region Methods
		private PopupTitle GetTitleElement(string text)
		{
			PopupTitle title = new PopupTitle();
			title.Padding = new Thickness(4, 0, 10, 1);

			title.Text = text;
			return title;
		}
		private void Build()
		{
			foreach (KeyValuePair<string, List<StiComponent>> content in shapes)
			{
				// Every group is shown except "BasicShapes", which appears only when
				// showBaseShapes is true.
				if (!content.Key.Equals("BasicShapes") || this.showBaseShapes)
				{
					// The group key doubles as the localization key in the "Shapes" category.
					this.rootPanel.Children.Add(GetTitleElement(StiLocalization.Get("Shapes", content.Key.ToString())));
					WrapPanel container = new WrapPanel();
					foreach (var element in content.Value)
					{
						// The component goes into Tag so the shared click and mouse-move handlers
						// can tell which shape the pressed or hovered button stands for.
						var button = new RibbonBigButton
						{
							HorizontalContentAlignment = HorizontalAlignment.Center,
							VerticalContentAlignment = VerticalAlignment.Center,
							Margin = new Thickness(0, 0, 0, 0),
							Tag = element,
							Height = 24,
							MinHeight = 24,
							Content = GetImageShape(element)
						};
						// Null handlers are allowed; the buttons then react to neither clicks nor
						// mouse movement.
						if (click != null) button.Click += click;
						if (mouseEvent != null) button.PreviewMouseMove += mouseEvent;
						container.Children.Add(button);
					}
					this.rootPanel.Children.Add(container);
				}
			}
		}
		/// <summary>
		/// Returns null for a component that is neither a StiShape nor a StiPrimitive, leaving that
		/// button without content. Shapes get a plain tooltip holding the shape type's service
		/// name, while primitives get their tooltip from the designer's tooltip service.
		/// </summary>
		private Image GetImageShape(StiComponent element)
		{
			Image image = null;

			if (element is StiShape)
			{
				StiShape shape = element as StiShape;
				StiArrowShapeType arrowShape = shape.ShapeType as StiArrowShapeType;
				string name = shape.ShapeType.GetType().Name;

				// Arrow icons differ by direction: an arrow whose Direction is Left is looked up
				// as its type name followed by "Left", while Up uses the bare type name.
				if (arrowShape != null && arrowShape.Direction != StiShapeDirection.Up)
					name = name + arrowShape.Direction.ToString();

				image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName(name));
				image.VerticalAlignment = VerticalAlignment.Center;
				image.Margin = new Thickness(0, 0, 0, 0);
				image.ToolTip = shape.ShapeType.ServiceName;
			}
			else if (element is StiPrimitive)
			{
				image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName(element.GetType().Name));
				image.VerticalAlignment = VerticalAlignment.Center;
				image.Margin = new Thickness(0, 0, 0, 0);
				designer.ToolTipService.SetCloudToolboxToolTip(image, element, image, false);
			}
			return image;

		}
		private static Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
		{
			Image img = new Image()
			{
				Stretch = Stretch.None,
				Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp)
			};

			return img;
		}
		#endregion
	}
}
