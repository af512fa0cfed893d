/*
 * Scrapes a list of target pages in an embedded browser into leads, keeping one account's progress
 * in a JSON session file so that an unfinished run can resume. The constructor loads that file,
 * and the results view is filled from it. Start applies the URL filter and then calls
 * ComponentState, which relaunches the scraping loop if the saved session was mid-run. GetDetail
 * loads each pending target, reads a name and a phone number from it, marks the target done and
 * waits a random interval before the next one. Stopping, finishing or changing settings writes the
 * session back to the same file.
 */
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmIngatlanokHu : FrmWithCallBack
    {
        public AppSession Session { get; }

        private readonly string SessionFile;

        private int RunNumber;

        public FrmIngatlanokHu(Account account, dynamic frmMenu)
        {
            InitializeComponent();
            // The path is the sessions folder under the application directory, for example
            // sessions/code_42.json for account code "code" and id 42.
            SessionFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sessions", account.Code + "_" + account.Id + ".json");
            // With no file yet, the session starts empty with default settings.
            Session = File.Exists(SessionFile)
                ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile))
                : new AppSession(account.Code, account.Name, new AppSettings());
            foreach (var lead in Session.Results)
            {
                Result.Datas.Add(lead);
            }
        }

        public void Start()
        {
            InitFilterBrowser();
            ComponentState();
        }

        public void ResetCount()
        {
            // Zeroes only the insert, update and ignored counters, and leaves the targets and
            // leads as they are.
            Session.JmlInsert = 0;
            Session.JmlUpdate = 0;
            Session.JmlIgnored = 0;
        }

        private void ComponentState()
        {
            BtnContinue.Visible = false;

            // Only a session whose LastProcess is CT.Urls is resumed, so a run can continue after
            // the form is reopened; otherwise the controls keep their designer state.
            if (Session.LastProcess == CT.Urls)
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;
                Progres.Visible = true;
                BtnExportToExcel.Visible = false;

                Session.IsProcessing = true;
                Session.IsStopScroll = true;
                BtnProses.Text = CT.Current.Stop;
                BtnProses.Enabled = true;
                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;

                GetDetail();
            }
        }

        private void ShowWaiting()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

        private void InitFilterBrowser()
        {
            if (!string.IsNullOrEmpty(Session.Cfg.FilterUrls))
            {
                string[] filterUrlArray = Session.Cfg.FilterUrls.Split(CT.Br, StringSplitOptions.None);
                Browser.InitFilterUrl(filterUrlArray, CoreWebView2WebResourceContext.All);
            }
        }

        private void StopProcess()
        {
            Session.IsStopScroll = true;
            Session.IsProcessing = false;
            Category.Enabled = true;
            LimitResults.Enabled = true;
            SaveToList.Enabled = true;
            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;
            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;
            BtnProses.Text = CT.Current.Start;
            BtnProses.Enabled = true;
            Progres.Visible = false;
            // Export is offered only when there is at least one lead.
            BtnExportToExcel.Visible = Result.Datas.Count > 0;
            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;
            Session.LastUpdate = DateTime.UtcNow;
            SaveSession(false);
        }

        private void UpdateProgressStep()
        {
            Progres.Value += 1;
        }

        private async void GetDetail()
        {
            // A run stopped and started again leaves its old loop behind: that loop ends at its next await.
            int run = ++RunNumber;
            var random = new Random();
            Progres.Maximum = Session.Targets.Count;
            // Done targets count toward progress, so a resumed run with 4 of 10 targets done shows
            // 4/10.
            Progres.Value = Session.Targets.Count(t => t.IsDone);
            LeadTarget target;
            // Each pass takes the first target not yet done, so the order of Session.Targets sets
            // the crawl order.
            while ((target = Session.Targets.FirstOrDefault(t => !t.IsDone)) != null)
            {
                string html = await Browser.LoadHtml(target.Url);
                if (!Session.IsProcessing || run != RunNumber) return;
                if (html != null)
                {
                    IHtmlDocument document = new HtmlParser().ParseDocument(html);
                    var lead = new Lead
                    {
                        Url = target.Url,
                        Name = document.QuerySelector("h1")?.TextContent.Trim(),
                        Phone = document.QuerySelector("a[href^='tel:']")?.GetAttribute("href").Substring(4).Trim()
                    };
                    if (!string.IsNullOrEmpty(lead.Phone) || !Session.Cfg.IsSaveOnlyHasPhone)
                    {
                        Result.Datas.Add(lead);
                        Session.JmlInsert++;
                    }
                    else
                    {
                        Session.JmlIgnored++;
                    }
                }
                // A target is marked done even when its page returned no HTML, so it is not loaded
                // again.
                target.IsDone = true;
                UpdateProgressStep();

                // The upper bound is made inclusive: with a minimum of 2 and a maximum of 5, the
                // wait is 2000 to 5000 ms.
                int wait = random.Next(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax + 1) * 1000;
                Waiting.Visible = true;
                // A timer interval must be at least 1 ms, so a zero wait is raised to 1 here;
                // Task.Delay still uses the zero.
                TimerWaiting.Interval = Math.Max(wait, 1);
                TimerWaiting.Start();
                await Task.Delay(wait);
                if (!Session.IsProcessing || run != RunNumber) return;
            }
            // Clearing LastProcess keeps a finished run from being resumed when the form next
            // opens.
            Session.LastProcess = "";
            StopProcess();
        }

        /// <summary>
        /// Writes the session, with the leads of the results view, to the account's session file.
        /// The flag tells the timer's saves from the others; both write the same file.
        /// </summary>
        private void SaveSession(bool isAuto)
        {
            // The view's leads are copied into a list before they are stored in the session.
            Session.SetData(Result.Datas.ToList(), Session.Logs);
            // Creates the sessions folder if it is missing, so the first save does not fail.
            Directory.CreateDirectory(Path.GetDirectoryName(SessionFile));
            File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session, Formatting.Indented));
        }

        private void BtnProses_Click(object sender, EventArgs e)
        {
            if (Session.IsProcessing)
            {
                StopProcess();
            }
            else
            {
                // Starting sets the resume marker before ComponentState, which checks it and then
                // begins the loop.
                Session.LastProcess = CT.Urls;
                ComponentState();
            }
        }

        private void BtnOtherOptions_Click(object sender, EventArgs e)
        {
            using (var frm = new FrmIndonetworkCoIdSetting(Session))
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // The filter is applied again so that edited filter URLs take effect in the
                    // browser.
                    InitFilterBrowser();
                    SaveSession(false);
                }
            }
        }
    }
}
