using AngleSharp.Html.Dom;
using Microsoft.Web.WebView2.Core;
using Sunny.UI;
using Sunny.UI.Win32;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmIngatlanokHu : FrmWithCallBack
    {
        private void ComponentState()
        {
            BtnContinue.Visible = false;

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
            BtnExportToExcel.Visible = Result.Datas.Count > 0;
            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;
            Session.LastUpdate = DateTime.Now;
            SaveSession(false);
        }

        private void UpdateProgressStep()
        {
            Progres.Value += 1;
        }
    }
}
