/*
 * Lays out the designer's visible toolbars in rows across the toolbar panel. Standard toolbars go
 * first, left to right from the origin, and the toolbox toolbar is left out. The rest are sorted
 * narrowest first through Compare and then placed greedily row by row.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
	#region StiToolbarOrderHelper
	internal sealed class StiToolbarOrderHelper : IComparer
	{
		#region IComparer.Compare
		public int Compare(object x, object y)
		{
			Toolbars.StiToolbarService sx = x as Toolbars.StiToolbarService;
			Toolbars.StiToolbarService sy = y as Toolbars.StiToolbarService;

			// Both arguments must be toolbar services with a toolbar.
			return sx.ToolBar.Width.CompareTo(sy.ToolBar.Width);
		}
		#endregion

		#region Methods
		public static void OrderToolbars(StiDesigner designer)
		{
			Stimulsoft.Base.Services.StiService[] services = Stimulsoft.Report.Design.Toolbars.StiToolbarService.GetToolbarServices(designer);

			ArrayList list = new ArrayList();
			int currentX = 0;
			int currentY = 0;

			//add Standard toolbars
			foreach (Toolbars.StiToolbarService service in services)
			{
				if (!(service is Toolbars.StiToolboxToolbarService))
				{
					if (service.ToolBar != null && service.ToolBar.Visible)
					{
						if (service is Toolbars.StiStandardToolbarService)
						{
							service.ToolBar.Left = currentX;
							service.ToolBar.Top = currentY;
							currentX += service.ToolBar.Width;
						}
						else list.Add(service);
					}
				}
			}

			//now add other toolbars
			list.Sort(new StiToolbarOrderHelper());
			int row = 0;
			int yy = 0;
			// yy stays 0, so the loop runs until every toolbar is removed from the list. For
			// example, with a 500-pixel panel, 200 pixels of standard toolbars and others of 100,
			// 150 and 250, the first two fill 200..450. The 250 does not fit in 50, so it opens a
			// new row at x 0.
			while (yy < list.Count)
			{
				Toolbars.StiToolbarService service = list[yy] as Toolbars.StiToolbarService;
				int currentWidth = designer.PanelToolBars.Width - currentX;
				Toolbars.StiToolbarService finded = null;
				int cur = -1;

				//first of all - find toolbar, which can be placed in one line
				for (int t = 0; t < list.Count; t++)
				{
					Toolbars.StiToolbarService serv = list[t] as Toolbars.StiToolbarService;
					if (serv.ToolBar.Width < currentWidth)
					{
						finded = serv;
						cur = t;
						break;
					}
				}


				//find not finded
				if (finded == null)
				{
					// row counts toolbars placed from the list on this row; with none yet, the
					// narrowest is placed even if it overflows, so every pass makes progress.
					if (row == 0)
					{
						finded = list[0] as Toolbars.StiToolbarService;
						cur = 0;
					}
					else
					{
						currentX = 0;
						// Row height is taken from the first service's toolbar.
						currentY += ((Toolbars.StiToolbarService)services[0]).ToolBar.Height;
						row = 0;
						continue;
					}
				}

				row++;

				finded.ToolBar.Left = currentX;
				finded.ToolBar.Top = currentY;
				currentX += finded.ToolBar.Width;

				list.RemoveAt(cur);
			}

			if (services.Length > 0 && ((Toolbars.StiToolbarService)services[0]).ToolBar != null)
			{
				((Toolbars.StiToolbarService)services[0]).ToolBar.CheckState();
			}
		}
		#endregion
	}
	#endregion
}
