// Stand-ins for the host library's WebView2 browser control, which needs Windows, and its results
// view. The browser loads a page's HTML over http(s) or from a file URL and skips blocked URLs.
using Microsoft.Web.WebView2.Core;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public class WebViewBrowser : Label
    {
        private Regex[] blocked = new Regex[0];

        /// <summary>Blocks the URLs that match a pattern, where * matches anything; the stand-in blocks every kind of resource.</summary>
        public void InitFilterUrl(string[] patterns, CoreWebView2WebResourceContext context)
        {
            blocked = patterns.Where(p => p != "")
                .Select(p => new Regex("^" + Regex.Escape(p).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase))
                .ToArray();
        }

        /// <summary>Loads the page and gives its HTML, or null when the URL is blocked or fails to load.</summary>
        public async Task<string> LoadHtml(string url)
        {
            Text = url;
            if (blocked.Any(b => b.IsMatch(url))) return null;
            try
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                    return await client.DownloadStringTaskAsync(url);
            }
            catch (WebException e)
            {
                App.Debug(e.Message, url);
                return null;
            }
        }
    }

    /// <summary>The results view: a grid that shows each lead as it is added to Datas.</summary>
    public class ResultView : DataGridView
    {
        public BindingList<Lead> Datas { get; } = new BindingList<Lead>();

        public ResultView()
        {
            AllowUserToAddRows = false;
            DataSource = Datas;
        }
    }
}
