/*
 * WebClient subclass that keeps one cookie container across all its requests, so session cookies
 * from earlier responses are sent with later ones. It also records the final URI of the latest
 * response. Helper methods pull hidden form values, links and form actions out of HTML text by
 * exact string search rather than by parsing.
 */
using System;
using System.Net;

namespace ObvoRa.DataModel.Helpers
{
    public class WebClientEx : WebClient
    {
        /// <summary>
        /// Shared by every request this instance makes; it lives as long as the client.
        /// </summary>
        private readonly CookieContainer _container = new CookieContainer();
        /// <summary>
        /// Set on each response, so after redirects it holds the address that actually answered,
        /// not the one requested.
        /// </summary>
        public Uri ResponseUri { get; set; }
        public string GetEventValidation(string source)
        {
            return GetValue(source, "__EVENTVALIDATION");
        }
        public string GetWebTransactionCall(string source)
        {
            return GetValue(source, "__WEBTRANSACTIONCALL");
        }
        public string GetCsrf(string source)
        {
            return GetValue(source, "$csrf");
        }
        public string GetContext(string source)
        {
            return GetValue(source, "$context");
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            HttpWebRequest webRequest = request as HttpWebRequest;
            if (webRequest != null)
            {
                webRequest.CookieContainer = _container;
            }
            return request;
        }

        protected override WebResponse GetWebResponse(WebRequest request, IAsyncResult result)
        {
            WebResponse response = base.GetWebResponse(request, result);
            ResponseUri = response.ResponseUri;
            ReadCookies(response);
            return response;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse response = base.GetWebResponse(request);
            ResponseUri = response.ResponseUri;
            ReadCookies(response);
            return response;
        }

        private void ReadCookies(WebResponse r)
        {
            HttpWebResponse response = r as HttpWebResponse;
            if (response != null)
            {
                CookieCollection cookies = response.Cookies;
                _container.Add(cookies);
            }
        }

        /// <summary>
        /// Finds valueName followed by " value=" or, failing that, " type="hidden" value=", and
        /// returns the text up to the next double quote. For example, id="__EVENTVALIDATION"
        /// value="abc123" yields abc123. Matching is case-sensitive and depends on exact attribute
        /// order and spacing. If neither form is found the result is empty, and a closing quote
        /// must follow the value.
        /// </summary>
        public string GetValue(string s, string valueName)
        {
            string pattern = valueName + "\" value=\"";
            string endQuotes = "\"";
            int first = s.IndexOf(pattern);
            if (first == -1)
            {
                pattern = valueName + "\" type=\"hidden\" value=\"";
                first = s.IndexOf(pattern);
                if (first == -1)
                {
                    return string.Empty;
                }
            }

            first += pattern.Length;
            int last = s.IndexOf(endQuotes, first) - first;
            var actionVal = s.Substring(first, last);
            return actionVal;
        }

        /// <summary>
        /// Same search as GetValue but for an href attribute, so it returns the link text of the
        /// element named by valueName.
        /// </summary>
        public string GetLink(string s, string valueName)
        {
            string pattern = valueName + "\" href=\"";
            string endQuotes = "\"";
            int first = s.IndexOf(pattern);
            if (first == -1)
            {
                pattern = valueName + "\" type=\"hidden\" href=\"";
                first = s.IndexOf(pattern);
                if (first == -1)
                {
                    return string.Empty;
                }
            }

            first += pattern.Length;
            int last = s.IndexOf(endQuotes, first) - first;
            var actionVal = s.Substring(first, last);
            return actionVal;
        }

        /// <summary>
        /// Accepts two form tag layouts: id, post method, then action; or post method, id, name,
        /// UTF-8 charset, then action. The formId must appear exactly in the id, and also in the
        /// name in the second layout.
        /// </summary>
        public string GetAction(string s, string formId)
        {
            string pattern = "form id=\"" + formId + "\" method=\"post\" action=\"";
            string endQuotes = "\"";
            int first = s.IndexOf(pattern);
            if (first == -1)
            {
                pattern = "method=\"post\" id=\"" + formId + "\" name=\"" + formId + "\" accept-charset=\"UTF-8\" action=\"";
                first = s.IndexOf(pattern);
                if (first == -1)
                {
                    return string.Empty;
                }
            }

            first += pattern.Length;
            int last = s.IndexOf(endQuotes, first) - first;
            var actionVal = s.Substring(first, last);
            return actionVal;
        }
    }
}
