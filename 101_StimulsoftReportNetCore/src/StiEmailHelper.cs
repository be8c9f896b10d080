/*
 * Builds a MIME message from StiEmailOptions and sends it over SMTP with MailKit. The message has
 * a plain-text body and a single base64 attachment. Any exception from building, connecting or
 * sending is caught and reported through the returned StiResult instead of being thrown to the
 * caller.
 */
using Stimulsoft.Report.NetCore;
using Stimulsoft.Report.NetCore.Export;
using System;
using System.IO;
using MailKit.Net.Smtp;
using MimeKit;

namespace Stimulsoft.Report.NetCore
{
	#region StiEmailHelper

	/// <summary>
	/// Represents a class that handles user email requests.
    /// </summary>
	public class StiEmailHelper
	{
		#region Methods

		public static StiResult Send(StiEmailOptions options)
		{
			// Only the catch block changes this result, so a successful send returns StiResult in
			// its default state.
			var result = new StiResult();

			try
			{
				var message = new MimeMessage();

				message.From.Add(MailboxAddress.Parse(options.AddressFrom));
				message.To.Add(MailboxAddress.Parse(options.AddressTo));

				// Each CC entry may be a MailboxAddress or a string to parse; any other type fails
				// the cast and ends in the catch block, as does an unparsable address.
				foreach (var item in options.CC)
				{
					if (item is MailboxAddress) message.Cc.Add((MailboxAddress)item);
					else message.Cc.Add(MailboxAddress.Parse((string)item));
				}

				foreach (var item in options.BCC)
				{
					if (item is MailboxAddress) message.Bcc.Add((MailboxAddress)item);
					else message.Bcc.Add(MailboxAddress.Parse((string)item));
				}

				// With an empty subject the attachment name becomes the subject, and the same name
				// appears in the default body text.
				message.Subject = !string.IsNullOrEmpty(options.Subject) ? options.Subject : options.AttachmentName;

				var bodyPart = new TextPart("plain")
				{
					Text = string.IsNullOrEmpty(options.Body) ? $"This Email contains the '{options.AttachmentName}' report file." : options.Body
				};

				// The attachment bytes are wrapped in a MemoryStream and always sent
				// base64-encoded, using AttachmentType as the MIME type.
				MimePart attachment = new MimePart(options.AttachmentType)
				{
					Content = new MimeContent(new MemoryStream(options.AttachmentData), ContentEncoding.Default),
					ContentDisposition = new ContentDisposition("attachment"),
					ContentTransferEncoding = ContentEncoding.Base64,
					FileName = options.AttachmentName
				};

				// In a "mixed" multipart, the parts keep the order they were added, so the text
				// body comes before the attachment.
				Multipart multipart = new Multipart("mixed");
				multipart.Add(bodyPart);
				multipart.Add(attachment);

				message.Body = multipart;

				// Connect, Authenticate, Send and Disconnect must run in this order on the same
				// client; the using block disposes the client even when a step throws.
				using (var client = new SmtpClient())
				{
					client.Connect(options.Host, options.Port, options.EnableSsl);
					client.Authenticate(options.UserName, options.Password);
					client.Send(message);
					client.Disconnect(true);
				}
			}
			catch (Exception e)
			{
				result.Success = false;
				// The inner exception's message is preferred when there is one, so Notice shows
				// the underlying cause rather than a wrapper's message.
				result.Notice = e.InnerException != null ? e.InnerException.Message : e.Message;
			}

			return result;
		}

		#endregion
	}

	#endregion
}
