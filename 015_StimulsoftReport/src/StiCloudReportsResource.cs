/*
 * Routes requests for images, rich text and subreports, each identified by a string, to whatever
 * handlers the host has attached to three static events. Each Get method wraps its identifier and
 * component in a fresh event args object and runs every attached handler, with the component as
 * sender. It then returns the Value the handlers left on the args. The handler lists live in
 * static fields, so every caller shares one subscription set, and add and remove update them with
 * a compare-and-swap loop rather than a lock.
 */
namespace Stimulsoft.Report
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.Events;

	public class StiCloudReportsResource
	{
		/// <summary>
		/// Current invocation list for image handlers. It is null while nobody is subscribed and is
		/// replaced wholesale on every add or remove, because delegates are immutable.
		/// </summary>
		private static Stimulsoft.Report.Events.GetImageFromCloudServerEventHandler cloudImageEvent;
        /// <summary>
        /// Occurs when attempts to open an image on the server.
        /// </summary>
        public static event Stimulsoft.Report.Events.GetImageFromCloudServerEventHandler GetImageFromCloudServer
        {
			// Lock-free add: snapshot the field, build the combined delegate, and publish it only
			// if the field still holds the snapshot. If another thread swapped it in the meantime,
			// CompareExchange returns that other value and the loop retries with it.
			add {
				Stimulsoft.Report.Events.GetImageFromCloudServerEventHandler old_value;
				Stimulsoft.Report.Events.GetImageFromCloudServerEventHandler new_value;
				do {
					old_value = StiCloudReportsResource.cloudImageEvent;
					new_value = ((Stimulsoft.Report.Events.GetImageFromCloudServerEventHandler)(System.Delegate.Combine(old_value, value)));
				}
				while ((object)(System.Threading.Interlocked.CompareExchange(ref StiCloudReportsResource.cloudImageEvent, new_value, old_value)) != ((object)(old_value)));
			}
			// Same retry loop for removal. Delegate.Remove returns the list unchanged when the
			// handler is not in it, and null once the last handler goes.
			remove {
				Stimulsoft.Report.Events.GetImageFromCloudServerEventHandler old_value;
				Stimulsoft.Report.Events.GetImageFromCloudServerEventHandler new_value;
				do {
					old_value = StiCloudReportsResource.cloudImageEvent;
					new_value = ((Stimulsoft.Report.Events.GetImageFromCloudServerEventHandler)(System.Delegate.Remove(old_value, value)));
				}
				while ((object)(System.Threading.Interlocked.CompareExchange(ref StiCloudReportsResource.cloudImageEvent, new_value, old_value)) != ((object)(old_value)));
			}
        }

		/// <summary>
		/// With no subscribers the args are never touched, so the result is null. With several, all
		/// run in subscription order against the same args, and the last one to set Value decides
		/// the result; the delegate's own return value is discarded.
		/// </summary>
		public static System.Drawing.Image GetImage(string guid, Stimulsoft.Report.Components.StiImage component) {
            Stimulsoft.Report.Events.GetImageFromCloudServerEventArgs e = new Stimulsoft.Report.Events.GetImageFromCloudServerEventArgs(guid, component);
            if (cloudImageEvent != null)
            {
                // The component, not this class, is passed as sender.
                cloudImageEvent(component, e);
            }
			return e.Value;
        }

        /// <summary>
        /// Rich text counterpart of cloudImageEvent, maintained by the same compare-and-swap add
        /// and remove.
        /// </summary>
        private static Stimulsoft.Report.Events.GetRichTextFromCloudServerEventHandler cloudRichTextEvent;
        /// <summary>
        /// Occurs when attempts to open a RichText on the server.
        /// </summary>
        public static event Stimulsoft.Report.Events.GetRichTextFromCloudServerEventHandler GetRichTextFromCloudServer
        {
            add
            {
                Stimulsoft.Report.Events.GetRichTextFromCloudServerEventHandler old_value;
                Stimulsoft.Report.Events.GetRichTextFromCloudServerEventHandler new_value;
                do
                {
                    old_value = cloudRichTextEvent;
                    new_value = (GetRichTextFromCloudServerEventHandler)System.Delegate.Combine(old_value, value);
                }
                while ((object)(System.Threading.Interlocked.CompareExchange(
                    ref cloudRichTextEvent, new_value, old_value)) != (object)(old_value));
            }
            remove
            {
                Stimulsoft.Report.Events.GetRichTextFromCloudServerEventHandler old_value;
                Stimulsoft.Report.Events.GetRichTextFromCloudServerEventHandler new_value;
                do
                {
                    old_value = cloudRichTextEvent;
                    new_value = (GetRichTextFromCloudServerEventHandler)System.Delegate.Remove(old_value, value);
                }
                while ((object)(System.Threading.Interlocked.CompareExchange(
                    ref cloudRichTextEvent, new_value, old_value)) != (object)(old_value));
            }
        }

		/// <summary>
		/// Same flow as GetImage: null when no handler is attached, otherwise the last Value any
		/// handler assigned.
		/// </summary>
		public static System.String GetRichText(System.String guid, Stimulsoft.Report.Components.StiRichText component) {
            Stimulsoft.Report.Events.GetRichTextFromCloudServerEventArgs e = new Stimulsoft.Report.Events.GetRichTextFromCloudServerEventArgs(guid, component);
            if (cloudRichTextEvent != null)
            {
                cloudRichTextEvent(component, e);
            }
			return e.Value;
        }

		/// <summary>
		/// Subreport handler list, shared by all callers and updated the same way as the other two
		/// fields.
		/// </summary>
		private static Stimulsoft.Report.Events.GetSubReportFromCloudServerEventHandler cloudSubReportEvent;
        /// <summary>
        /// Occurs when attempts to open a SubReport on the server.
        /// </summary>
        public static event Stimulsoft.Report.Events.GetSubReportFromCloudServerEventHandler GetSubReportFromCloudServer
        {
            add
            {
                Stimulsoft.Report.Events.GetSubReportFromCloudServerEventHandler old_value;
                Stimulsoft.Report.Events.GetSubReportFromCloudServerEventHandler new_value;
                do
                {
                    old_value = cloudSubReportEvent;
                    new_value = (GetSubReportFromCloudServerEventHandler)System.Delegate.Combine(old_value, value);
                }
                while ((object)(System.Threading.Interlocked.CompareExchange(
                    ref cloudSubReportEvent, new_value, old_value)) != (object)(old_value));
            }
            remove
            {
                Stimulsoft.Report.Events.GetSubReportFromCloudServerEventHandler old_value;
                Stimulsoft.Report.Events.GetSubReportFromCloudServerEventHandler new_value;
                do
                {
                    old_value = cloudSubReportEvent;
                    new_value = (GetSubReportFromCloudServerEventHandler)System.Delegate.Remove(old_value, value);
                }
                while ((object)(System.Threading.Interlocked.CompareExchange(
                    ref cloudSubReportEvent, new_value, old_value)) != (object)(old_value));
            }
        }

		/// <summary>
		/// Returns the StiReport a handler placed in e.Value, or null if none did; handlers receive
		/// the StiSubReport component as sender.
		/// </summary>
		public static StiReport GetSubReport(string guid, Stimulsoft.Report.Components.StiSubReport component) {
            Stimulsoft.Report.Events.GetSubReportFromCloudServerEventArgs e = new Stimulsoft.Report.Events.GetSubReportFromCloudServerEventArgs(guid, component);
            if (cloudSubReportEvent != null)
            {
                cloudSubReportEvent(component, e);
            }
			return e.Value;
        }
    }
}
