using System;
using System.Net;

namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// A web client which sends and keeps the cookies of its cookie container.
    /// </summary>
    public class DorlaRelClientEx : WebClient
    {
        #region Properties
        public CookieContainer CookieContainer { get; }
        #endregion

        #region Methods
        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);

            if (request is HttpWebRequest httpRequest && CookieContainer != null)
                httpRequest.CookieContainer = CookieContainer;

            return request;
        }
        #endregion

        #region Constructors
        public DorlaRelClientEx(CookieContainer cookieContainer)
        {
            this.CookieContainer = cookieContainer;
        }
        #endregion
    }
}
