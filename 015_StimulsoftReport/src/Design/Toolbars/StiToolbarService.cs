/*
 * An abstract base for designer toolbar services that holds the StiToolBar and a deferred list of
 * button descriptions. AddToolButton and AddSeparator only record StiToolButtonInfo entries. A
 * derived class calls CreateToolButtons once ToolBar exists, and that call turns the entries into
 * controls, with the text "-" becoming a separator. GetToolbarServices returns the designer's
 * toolbar services ordered by StiToolbarPositionComparer. Dispose disposes the toolbar while
 * ignoring errors.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Controls;

#endregion

namespace Stimulsoft.Report.Design.Toolbars
{
	#region StiToolbarService
	[StiServiceBitmapAttribute(typeof(StiToolbarService), "Stimulsoft.Report.Design.Bmp.Toolbars.Toolbar.bmp")]
	[StiServiceCategoryBitmapAttribute(typeof(StiDesignerInitService), "Stimulsoft.Report.Design.Bmp.Toolbars.Toolbar.bmp")]
	public abstract class StiToolbarService : StiDesignerInitService
	{
		#region Values
		public StiToolBar ToolBar;
		/// <summary>
		/// Filled lazily by AddToolButton and read only by CreateToolButtons.
		/// </summary>
		protected ArrayList ToolButtons;
		#endregion

		#region Properties
		public sealed override string ServiceCategory
		{
			get
			{
				return StiLocalization.Get("MainMenu", "menuViewToolbars");
			}
		}

		public sealed override Type ServiceType
		{
			get
			{
				return typeof(StiToolbarService);
			}
		}

		public abstract int Position
		{
            get;
		}
		#endregion

		#region Methods
		public static StiService[] GetToolbarServices(StiDesigner designer)
		{
			StiServiceContainer servicesContainer = designer.Services.GetServices(typeof(StiToolbarService));			
			StiService[] services = servicesContainer.ToArray();
			Array.Sort(services, StiToolbarPositionComparer.Comparer);

			return services;
		}

		protected void AddToolButtonSeparator()
		{
			StiToolButton button = new StiToolButton();
			button.Size = new System.Drawing.Size(6, 22);
			button.Dock = System.Windows.Forms.DockStyle.Left;
			button.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;

			ToolBar.Controls.Add(button);
			// Moving each new control to the front puts it last in WinForms docking order. With
			// DockStyle.Left, buttons therefore appear left to right in the order they are added.
			ToolBar.Controls.SetChildIndex(button, 0);
		}

		protected void Add(ref StiToolButton button, string hint, EventHandler handler)
		{
			Add(ref button, null, -1, hint, handler);
		}

		protected void Add(ref StiToolButton button, ImageList imageList, int imageIndex, string hint, EventHandler handler)
		{
			// Creates a fresh button and hands it back through the ref parameter, so the caller
			// can adjust it after it is placed on the toolbar.
			button = new StiToolButton();
			button.Size = new System.Drawing.Size(22, 22);
			button.Dock = System.Windows.Forms.DockStyle.Left;
			button.ImageList = imageList;
			button.ImageIndex = imageIndex;
			button.HotDragDrop = true;
			button.Click += handler;

			ToolBar.Controls.Add(button);
			ToolBar.Controls.SetChildIndex(button, 0);

			this.Designer.ToolTip.SetToolTip(button, StiHint.CreateHint(hint));
		}

		public void AddToolButton(ImageList imageList, int imageIndex, EventHandler eventHandler)
		{
			AddToolButton(imageList, imageIndex, string.Empty, eventHandler);
		}

		public void AddSeparator()
		{
			// The "-" text is the marker that CreateToolButtons turns into a separator instead of
			// a button.
			this.AddToolButton("-", null);
		}

		public void AddToolButton(string text, EventHandler eventHandler)
		{
			AddToolButton(null, -1, text, eventHandler);
		}

		public void AddToolButton(ImageList imageList, int imageIndex, string text, EventHandler eventHandler)
		{
			// Toolbox toolbars reject extra buttons with an exception.
			if (this is StiToolboxToolbarService)
				throw new Exception("You can't add Tool Button to StiToolboxToolbarService!");

			if (ToolButtons == null) ToolButtons = new ArrayList();
			ToolButtons.Add(new StiToolButtonInfo(imageList, imageIndex, text, eventHandler));
		}

		/// <summary>
		/// Must run after ToolBar is assigned, because every button is added to its controls.
		/// </summary>
		protected void CreateToolButtons()
		{
			if ((ToolButtons != null) && (ToolButtons.Count > 0))
			{
				foreach (StiToolButtonInfo info in ToolButtons)
				{
					if (info.Text == "-")
					{
						this.AddToolButtonSeparator();
					}
					else
					{
						StiToolButton button = null;
						Add(ref button, info.ImageList, info.ImageIndex, info.Text, info.EventHandler);
						button.Text = info.Text;
						using (Graphics g = button.CreateGraphics())
						{
							// The width fits the text plus 12 pixels, plus the image width and 4
							// pixels when an image is set. For example, text measuring 40 pixels
							// with a 16-pixel image gives 52 + 20 = 72.
							button.Width = ((int)g.MeasureString(info.Text, button.Font).Width) + 12;
							if ((info.ImageList != null) && (info.ImageIndex != -1))
							{
								button.Width += info.ImageList.ImageSize.Width + 4;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Any exception thrown while disposing is swallowed, so disposal continues.
		/// </summary>
		protected void DisposeComponent(System.ComponentModel.Component component)
		{
			try
			{
				if (component != null)
					component.Dispose();
			}
			catch
			{
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			DisposeComponent(ToolBar);
			// Cleared after disposal so the disposed toolbar is no longer referenced.
			ToolBar = null;
		}
		#endregion
	}
	#endregion
}
