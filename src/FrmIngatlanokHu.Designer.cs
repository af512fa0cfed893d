using Sunny.UI;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmIngatlanokHu
    {
        private UIComboBox Category;
        private UITextBox LimitResults;
        private UICheckBox SaveToList;
        private UISymbolButton BtnAddList;
        private UISymbolButton BtnRefreshList;
        private UISymbolButton BtnProses;
        private UISymbolButton BtnContinue;
        private UISymbolButton BtnOtherOptions;
        private UISymbolButton BtnActions;
        private UISymbolButton BtnExportToExcel;
        private ProgressBar Progres;
        private UILabel Waiting;
        private Timer TimerWaiting;
        private Timer timerSaveSetting;
        private Timer timerSaveToDb;
        private ResultView Result;
        private WebViewBrowser Browser;

        private void InitializeComponent()
        {
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[]
            {
                Category = new UIComboBox(),
                LimitResults = new UITextBox(),
                SaveToList = new UICheckBox { Text = "Save to list" },
                BtnAddList = new UISymbolButton { Text = "Add list" },
                BtnRefreshList = new UISymbolButton { Text = "Refresh" },
                BtnProses = new UISymbolButton { Text = CT.Current.Start },
                BtnContinue = new UISymbolButton { Text = "Continue" },
                BtnOtherOptions = new UISymbolButton { Text = CT.Current.Options },
                BtnActions = new UISymbolButton { Text = "Actions" },
                BtnExportToExcel = new UISymbolButton { Text = "Export", Visible = false },
                Progres = new ProgressBar { Visible = false },
                Waiting = new UILabel { Text = "Waiting...", Visible = false }
            });
            Result = new ResultView { Dock = DockStyle.Fill };
            Browser = new WebViewBrowser { Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { Result, top, Browser });
            TimerWaiting = new Timer();
            timerSaveSetting = new Timer { Interval = 60000 };
            timerSaveToDb = new Timer();
            TimerWaiting.Tick += (sender, e) => ShowWaiting();
            timerSaveSetting.Tick += (sender, e) => SaveSession(true);
            BtnProses.Click += BtnProses_Click;
            BtnOtherOptions.Click += BtnOtherOptions_Click;
        }
    }
}
