/*
 * Exercises the HTTP helpers against TestServer and the RSS-to-HTML conversion on inline feeds.
 */
using System.Collections.Specialized;
using System.Text;
using JRss;
using JWebProtocols;
using Xunit;

namespace LorlaDor.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void GetPagePOSTSendsTheFormAndFailsWithoutAServer()
        {
            using (var server = new TestServer())
            {
                server.pages["/login.php"] = Encoding.UTF8.GetBytes("Welcome");
                // Form values are URL-encoded, so the space in "a b" is sent as "+".
                var res = JHttp.GetPagePOST(server.url + "login.php", new NameValueCollection { { "user", "ann" }, { "pass", "a b" } });

                Assert.True(res.Success);
                Assert.Equal("Welcome", res.Value1);
                Assert.Equal("/login.php user=ann&pass=a+b", server.requests[0]);
                // Unknown paths get a 404 from TestServer, which must count as failure.
                Assert.False(JHttp.GetPage(server.url + "missing").Success);
            }

            // FreePort stops its probe listener, so nothing answers on that port and the
            // connection fails.
            Assert.False(JHttp.GetPage("http://127.0.0.1:" + TestServer.FreePort() + "/").Success);
        }

        [Fact]
        public void Rss2HTMLKeepsItemsInOrderAndRejectsOtherText()
        {
            string html = JRssParser.Rss2HTML("<rss version='2.0'><channel><title>News</title>"
                + "<item><title>First</title><link>http://a/1</link><pubDate>Mon</pubDate><description>one</description></item>"
                + "<item><title>Second</title><link>http://a/2</link></item></channel></rss>");

            // The first item's link must come before the second's, proving document order is kept.
            Assert.True(html.IndexOf("<a href='http://a/1'>First</a>") < html.IndexOf("<a href='http://a/2'>Second</a>"));
            Assert.Contains("<a href='http://a/1'>First</a>", html);
            Assert.Contains("one", html);
            // Input without an RSS root, including an error reply, yields an empty string.
            Assert.Equal("", JRssParser.Rss2HTML("<html><body>Not found</body></html>"));
            Assert.Equal("", JRssParser.Rss2HTML("Error|"));
        }
    }
}
