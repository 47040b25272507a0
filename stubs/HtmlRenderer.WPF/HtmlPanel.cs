// Stand-in for the HtmlRenderer.WPF package's HtmlPanel, which the registry does not serve: it renders no
// HTML. It shows Text as plain text with the tags left out, and has only the members LorlaDor uses.
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TheArtOfDev.HtmlRenderer.WPF
{
    public class HtmlPanel : ScrollViewer
    {
        string text = "";
        TextBlock view = new TextBlock { TextWrapping = TextWrapping.Wrap };

        /// <summary>
        /// Kept but not applied: there is no HTML rendering here.
        /// </summary>
        public string BaseStylesheet;

        /// <summary>
        /// The panel's own scroll range; UpdateScrollOffsets scrolls to its Value.
        /// </summary>
        public ScrollBar VerticalScrollBar = new ScrollBar();

        /// <summary>
        /// The outside ScrollBar that drives this panel.
        /// </summary>
        public ScrollBar scrollControlReplacement;

        public HtmlPanel()
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            Content = view;
            ScrollChanged += (s, e) => VerticalScrollBar.Maximum = ScrollableHeight;
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                view.Text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
            }
        }

        public void UpdateScrollOffsets()
        {
            ScrollToVerticalOffset(VerticalScrollBar.Value);
        }
    }
}
