using System;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace JRss
{
    public class JRssParser
    {
        /// <summary>
        /// The feed's items, in feed order, as one HTML page. Text that is not RSS gives "", which the
        /// window counts as not loaded.
        /// </summary>
        public static string Rss2HTML(string rss)
        {
            try
            {
                XDocument doc = XDocument.Parse(rss);
                if (doc.Root.Name.LocalName != "rss")
                    return "";

                string html = "<html><body>";
                foreach (XElement item in doc.Descendants("item"))
                {
                    html += "<div class='item'><a href='" + WebUtility.HtmlEncode((string)item.Element("link")) + "'>"
                        + WebUtility.HtmlEncode((string)item.Element("title")) + "</a>"
                        + "<div class='date'>" + WebUtility.HtmlEncode((string)item.Element("pubDate")) + "</div>"
                        + "<div>" + (string)item.Element("description") + "</div></div>";
                }

                return html + "</body></html>";
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
