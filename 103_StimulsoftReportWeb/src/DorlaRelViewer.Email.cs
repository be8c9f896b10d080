namespace Stimulsoft.Report.Web
{
    public partial class DorlaRelViewer
    {
        /// <summary>
        /// The e-mail that the viewer's send dialog asks for: the address, the subject and the message of the request's
        /// parameters ("email", "subject", "message"). The sender and the SMTP server are the application's.
        /// </summary>
        public static StiEmailOptions GetEmailOptions()
        {
            return GetEmailOptions(StiRequestParamsHelper.Get());
        }

        public static StiEmailOptions GetEmailOptions(StiRequestParams requestParams)
        {
            return new StiEmailOptions
            {
                AddressTo = requestParams.GetString("email"),
                Subject = requestParams.GetString("subject"),
                Body = requestParams.GetString("message")
            };
        }
    }
}
