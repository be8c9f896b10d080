/*
 * Renders a progress dashboard element into SVG. It first reads the element's data table,
 * preferring manually entered data and falling back to the element data cache. It then builds
 * progress iterations, which are replaced by a fixed sample for style previews or by a single
 * blank iteration when a queryable element has empty data. The visual is drawn onto a measuring
 * GDI context, and WriteGeoms turns what it drew into a translated SVG group. The ref overload
 * also decides whether vertical scrolling is really needed and reports the content height; the
 * short overload calls it with scrolling off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Xml;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Visuals;
using Stimulsoft.Dashboard.Visuals.Progress;
using Stimulsoft.Dashboard.Visuals.Progress.Helpers;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Design;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Export.Services.Helpers;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Dashboard.Visuals;
using Stimulsoft.Dashboard.Render;

namespace Stimulsoft.Dashboard.Helpers
{
	public class StiProgressVisualSvgHelper : IStiProgressVisualSvgHelper
	{
		#region Methods

		public void WriteProgress(XmlTextWriter writer, StiSvgData svgData, ref bool needToVertScroll, ref int contentHeight, bool isStyleSample = false)
		{
			RectangleF rectangle = new RectangleF(0, 0, (float)svgData.Width, (float)svgData.Height);

			StiProgressElement progressElement = svgData.Component as StiProgressElement;
			StiDataTable dataTable = GetDataTable(progressElement);
			if (dataTable == null)
				return;

			// Iterations are always built from the table first and only afterwards swapped for the
			// sample or the empty-data placeholder.
			var iterations = new StiProgressElementBuilder().Render(progressElement, dataTable);
			if (isStyleSample)
				iterations = this.GetStyleSampleIterations();
			else if (this.IsEmptyData(progressElement, dataTable))
				iterations = this.GetEmptyDataIterations(progressElement);

			// With no iterations nothing at all is written, not even an empty group.
			if (iterations == null || !iterations.Any())
				return;

			// The 1x1 bitmap only provides a Graphics for measurement; the drawn geometry is read
			// back from the context by WriteGeoms.
			using (var bmpMeasure = new System.Drawing.Bitmap(1, 1))
			{
				using (System.Drawing.Graphics gMeasure = System.Drawing.Graphics.FromImage(bmpMeasure))
				{
					StiGdiContextPainter painter = new StiGdiContextPainter(gMeasure);
					StiContext context = new StiContext(painter, true, false, false, 1f);

					var visual = StiProgressVisualCreator.CreateProgressVisual(progressElement, iterations.ToList());

					// A requested scroll is kept only when the content is more than 5 units taller
					// than the area, e.g. area height 200 with content 204 is drawn without
					// scrolling.
					if (needToVertScroll)
					{
						var rectOut = visual.GetContentRectangle(rectangle);
						//need to use vert scroll, but additionally need to check if really needed				
						needToVertScroll = rectOut.Height > (rectangle.Height + 5);
						if (needToVertScroll)
						{
							//recalculate again with new size									
							rectangle.Width -= 15;
							rectOut = visual.GetContentRectangle(rectangle);
							rectangle = rectOut;
							contentHeight = Convert.ToInt32(rectangle.Height);
						}
					}

					visual.Draw(context, rectangle);

					writer.WriteStartElement("g");
					// In scroll mode the group sits at the origin instead of at the svgData X/Y
					// offset.
					double offset_X = needToVertScroll ? 0 : svgData.X;
					double offset_Y = needToVertScroll ? 0 : svgData.Y;

					writer.WriteAttributeString("transform", $"translate({StiContextSvgHelper.DoubleToString(offset_X)},{StiContextSvgHelper.DoubleToString(offset_Y)})");

					StiContextSvgHelper.WriteGeoms(writer, context);

					writer.WriteEndElement();
				}
			}
		}


		/// <summary>
		/// Data counts as empty only when the table exists, reports empty and the element is
		/// queryable.
		/// </summary>
		private bool IsEmptyData(IStiElement element, StiDataTable dataTable)
		{
			return dataTable != null && dataTable.IsEmpty && element.IsQuerable;
		}
		/// <summary>
		/// One iteration with value 75 against target 100.
		/// </summary>
		private List<StiProgressIteration> GetStyleSampleIterations()
		{
			int horMaximum = 100;

			List<StiProgressIteration> iterations = new List<StiProgressIteration>()
			{
				new StiProgressIteration()
				{
					Value = 75,
					Target = horMaximum
				}
			};

			return iterations;
		}
		/// <summary>
		/// A single zero-value iteration; its series gets the localized Blank label only when
		/// ShowBlanks is set.
		/// </summary>
		private List<StiProgressIteration> GetEmptyDataIterations(StiProgressElement progressElememnt)
		{
			List<StiProgressIteration> iterations = new List<StiProgressIteration>();
			StiProgressIteration emptyIteration = new StiProgressIteration()
			{
				Value = 0
			};
			if (progressElememnt.ShowBlanks)
				emptyIteration.Series = StiLocalization.Get("Dashboard", "Blank");
			iterations.Add(emptyIteration);
			return iterations;
		}

		private static StiDataTable GetDataTable(IStiElement element)
		{
			var dataTable = (element as IStiManuallyEnteredData)?.GetManuallyEnteredDataTable();
			return dataTable != null
				? dataTable
				: StiElementDataCache.TryToGetOrCreate(element);
		}

		public void WriteProgress(XmlTextWriter writer, StiSvgData svgData, bool isStyleSample = false)
		{
			bool needToVertScroll = false;
			int contentHeight = 0;
			this.WriteProgress(writer, svgData, ref needToVertScroll, ref contentHeight, isStyleSample);
		}

		#endregion
	}

}
