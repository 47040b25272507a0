using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using JGeneral;

namespace JWebProtocols
{
    public class JHttp
    {
        public static Result<string> GetPage(string url)
        {
            return Request(url, HttpMethod.GET, null);
        }

        public static Result<string> GetPagePOST(string url, NameValueCollection postData)
        {
            return Request(url, HttpMethod.POST, postData);
        }

        /// <summary>
        /// A request that gets no answer or an HTTP error gives Success false; it never throws.
        /// </summary>
        static Result<string> Request(string url, HttpMethod method, NameValueCollection postData)
        {
            try
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    string body = method == HttpMethod.POST
                        ? Encoding.UTF8.GetString(client.UploadValues(url, "POST", postData))
                        : client.DownloadString(url);

                    return new Result<string> { Success = true, Value1 = body };
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("JHttp " + method + " " + url + ": " + e.Message);
                return new Result<string> { Success = false };
            }
        }
    }
}
