/*
 * Hosts a viewer control that is found by reflection from a separate assembly. The wrapper docks
 * that control to fill itself and forwards Report to it through IStiViewerControl. If the type
 * cannot be resolved, the constructor throws, so a wrapper never exists without its viewer.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;

#endregion

namespace Stimulsoft.Report.Viewer.Design
{
	#region class StiRTViewerWrapper
	[Browsable(false)]
	[ToolboxItem(false)]
	public class StiRTViewerWrapper : Control
	{
		#region Properties
		/// <summary>
		/// Assigned once in the constructor. It is typed as object because the viewer's assembly is
		/// resolved only at run time.
		/// </summary>
		private object viewer = null;
		/// <summary>
		/// Gets the viewer object.
		/// </summary>
		public object Viewer
		{
			get
			{
				return viewer;
			}
		}

		/// <summary>
		/// Gets or sets viewer report.
		/// </summary>
		public StiReport Report
		{
			get
			{
				// Forwards to the hosted viewer. The wrapper stores no report of its own.
				Stimulsoft.Report.Viewer.IStiViewerControl viewerControl = this.viewer as Stimulsoft.Report.Viewer.IStiViewerControl;
				return viewerControl.Report;
			}
			set
			{
				Stimulsoft.Report.Viewer.IStiViewerControl viewerControl = this.viewer as Stimulsoft.Report.Viewer.IStiViewerControl;
				viewerControl.Report = value;
			}
		}
		#endregion

		#region Constructors
		public StiRTViewerWrapper() : this(null)
		{
		}

		public StiRTViewerWrapper(StiReport report) : this(report, false)
		{
		}

		public StiRTViewerWrapper(StiReport report, bool removeShortcuts)
		{
            // Type.GetType returns null rather than throwing when the type or assembly cannot be
            // resolved, hence the explicit check.
            Type type = Type.GetType("Stimulsoft.Report.Design.RTViewer.StiViewerRTControl, Stimulsoft.Report.Design.RTViewer, Version=2015.3.0.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a");
            if (type == null)
            {
                throw new System.Exception("Assembly 'Stimulsoft.Report.Design.RTViewer' is not found");
            }

            // The created viewer becomes the only child of this control.
            viewer = Base.StiActivator.CreateObject(type);
            ((Control)viewer).Dock = DockStyle.Fill;
			this.Controls.Add(viewer as Control);
		}
		#endregion
	}
	#endregion
}
