/*
 * Rich text handler; GetRichText ignores the returned string and reads e.Value instead.
 */
namespace Stimulsoft.Report.Events
{
	public delegate string GetRichTextFromCloudServerEventHandler(object sender, GetRichTextFromCloudServerEventArgs e);
}
