/*
 * Fetches a text document for an order id from a remote HTTP endpoint and signs each request with
 * a custom authentication header. GetContent builds the URL and calls GetHeaderAuth. GetHeaderAuth
 * stamps the current UTC time and has GetHash compute an HMAC-MD5 digest over a length-prefixed
 * code and date string. On success the response body is returned; any failure returns null, after
 * optionally sending a system notification email.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Stimulsoft.Base.Serializing;
using System.Security.Cryptography;


namespace Stimulsoft.Server
{
	public class Sti2CoService
	{
		protected string GetHeaderAuth()
		{
			string date = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
			string hash = GetHash(string.Empty, date);

			return $"code='' date='{date}' hash='{hash}'";
		}

		protected string GetHash(string vendercode, string datetime)
		{
			// Each part is prefixed with its length, so an empty code and a 19-character date
			// produce "0" + "" + "19" + date, which is "019" followed by the date.
			string raw = string.Format("{0}{1}{2}{3}", vendercode.Length, vendercode, datetime.Length, datetime);
			return GetHashHmac(raw, string.Empty);
		}

		protected string GetHashHmac(string message, string secret)
		{
			using (var hmac = new HMACMD5(Encoding.UTF8.GetBytes(secret)))
			{
				var messageBytes = Encoding.UTF8.GetBytes(message);
				// BitConverter yields pairs like "AB-CD-…"; lowering the case and removing the
				// dashes gives 32 lowercase hex characters for the 16-byte MD5 digest.
				return BitConverter.ToString(hmac.ComputeHash(messageBytes)).ToLower().Replace("-", string.Empty);
			}
		}

		protected string GetContent(string url, string orderId, bool allowSendErrorMail = false)
		{
			try
			{
				// The order id is appended directly and then a trailing slash is added, so the
				// caller's url must already end with a path separator.
				url = url + orderId + "/";

				// ServicePointManager is process-wide, so this protocol setting also applies to
				// every later request in the process.
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				var request = WebRequest.Create(url);
				if (request != null)
				{
					request.Method = "GET";
					request.ContentType = "application/json";
					var headerAuth = GetHeaderAuth();
					request.Headers.Add("X-Avangate-Authentication", headerAuth);

					using (var responseStream = request.GetResponse().GetResponseStream())
					using (var reader = new StreamReader(responseStream))
						return reader.ReadToEnd();
				}
			}
			catch (Exception e)
			{
				// Every exception is caught here, so callers see null for both network and parsing
				// failures and must check for it.
				if (allowSendErrorMail)
					SendFailDownloadInvoice(orderId, e.Message);

				return null;
			}

			return null;
		}

		private void SendFailDownloadInvoice(string orderId, string message)
		{
			StiEmailWorker.SendSystemEmail("info@vendor.example", "Fail Get Data from 2Co (id:" + orderId + ")", message, null, null);
		}
	}
}
