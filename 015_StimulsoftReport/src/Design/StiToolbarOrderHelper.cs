/*
 * Lays out the designer's visible toolbars in rows, leaving out the toolbox toolbar. The standard
 * toolbar goes first at the left of the top row; the others are sorted narrowest first, with this
 * class as the comparer. Each step places the first remaining toolbar narrower than the room left
 * in the row. When none fits, a new row starts lower by the height of the first service's toolbar.
 */
using System;
using System.Collections;

namespace Stimulsoft.Report.Design
{
	internal sealed class StiToolbarOrderHelper : IComparer
	{
		#region Methods
		/// <summary>
		/// Сравнивает 2 обьекта
		/// </summary>
		public int Compare(object x, object y)
		{
			Toolbars.StiToolbarService o1 = x as Toolbars.StiToolbarService;
			Toolbars.StiToolbarService o2 = y as Toolbars.StiToolbarService;

			// Orders by toolbar width. Both arguments must be toolbar services with a toolbar.
			return o1.ToolBar.Width.CompareTo(o2.ToolBar.Width);
		}


		/// <summary>
		/// Ставит тулбары в порядке шины.
		/// </summary>
		public static void OrderToolbars(StiDesigner designer)
		{
			var services = Toolbars.StiToolbarService.GetToolbarServices(designer);

			ArrayList toolbars = new ArrayList();
			int left = 0;
			int top = 0;

			//Закидываем в left - StandardToolbar.Width
			foreach(var z in services)
			{
				Toolbars.StiToolbarService serv = (Toolbars.StiToolbarService)z;
				if(!(serv is Toolbars.StiToolboxToolbarService) && serv.ToolBar != null && serv.ToolBar.Visible)
				{
					if(serv is Toolbars.StiStandardToolbarService)
					{
						serv.ToolBar.Left = left;
						serv.ToolBar.Top = top;

						left += serv.ToolBar.Width;
					}
					else toolbars.Add(serv);
				}
			}

			toolbars.Sort(new StiToolbarOrderHelper());

			int needHeight = 0;
			// Example: with a panel 500 wide and a standard toolbar 200 wide, toolbars of 150, 180
			// and 250 give 150 at 200 in the first row, then 180 at 0 and 250 at 180 in the
			// second.
			while(toolbars.Count > 0)
			{
				int wid = designer.PanelToolBars.Width - left;
				Toolbars.StiToolbarService serv = null;
				int index = -1;

				for (int i = 0; i < toolbars.Count; i++)
				{
					var t3 = toolbars[i] as Toolbars.StiToolbarService;
					// The test is strict, so a toolbar exactly as wide as the room left starts a
					// new row.
					if (t3.ToolBar.Width < wid)
					{
						serv = t3;
						index = i;
						break;
					}
				}

				//Не нашли подходящих тулбаров по ширине.
				if (serv == null)
				{
					//Если тулбар - самый нижний, тогда берем самый узкий тулбар.
					if (needHeight == 0)
					{
						// A row with nothing in it yet takes the narrowest toolbar even if it is
						// too wide, so the loop always places something.
						serv = toolbars[0] as Toolbars.StiToolbarService;
						index = 0;
					}
					else
					{
						//Сбрасываем ширину на 0 - StandardToolbar.Width = 0
						left = 0;
						
						//Приплюсовываем к высоте высоту - StandardToolbar.Height
						top += ((Toolbars.StiToolbarService)services[0]).ToolBar.Height;

						//Сбрасываем высоту в 0.
						needHeight = 0;
						continue;
					}
				}

				//Появился
				needHeight++;

				serv.ToolBar.Left = left;
				serv.ToolBar.Top = top;

				left += serv.ToolBar.Width;

				toolbars.RemoveAt(index);
			}

			if (services.Length > 0 && ((Toolbars.StiToolbarService)services[0]).ToolBar != null)
			{
				((Toolbars.StiToolbarService)services[0]).ToolBar.CheckState();
			}
		}
		#endregion
	}
}
