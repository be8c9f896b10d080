/*
 * Base class for the cloud designer's toolbar services; it adds a culture-name field for derived
 * classes and a helper that disposes components quietly.
 */
#region Using directives

using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Images;
using ObtaFen.Services;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.ControlsV2;

#endregion

namespace ObtaFen.Toolbars
{
	public abstract class StiCloudToolbarService : StiCloudDesignerInitService
	{
		#region Fields
		protected string loadedCultureName;
		#endregion
		
		#region Methods
		/// <summary>
		/// Null components are skipped, and any exception thrown by Dispose is swallowed.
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
		}
		#endregion
	}
}
