/*
 * Handler signature for image requests; callers read e.Value, ignoring the returned image.
 */
namespace Stimulsoft.Report.Events
{
	using System.Drawing;

#pragma warning disable CA1009
    public delegate System.Drawing.Image GetImageFromCloudServerEventHandler(object sender, GetImageFromCloudServerEventArgs e);
#pragma warning restore CA1009
}
