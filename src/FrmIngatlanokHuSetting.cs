/*
 * Lets the user view and edit the session's settings. Load fills the controls from Session.Cfg.
 * The phone format, phone-only checkbox and phone-initial handlers write their values back into
 * Session.Cfg as they change, and SetFilterPhoneInitial rebuilds a preview of the resulting phone
 * filters. SdhInit keeps that preview from being built until Load has filled the controls. Reset
 * refills the controls from a new AppSettings through the same SetCfg path.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Obsalin
{
    public partial class FrmIngatlanokHuSetting : UIEditForm
    {
        private AppSession Session;
        /// <summary>
        /// Stays false until Load has run SetCfg, so the change events raised while the controls
        /// are first filled do not run SetFilterPhoneInitial.
        /// </summary>
        private bool SdhInit = false;
        private System.ComponentModel.IContainer components = null;
        private UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel uiLabel11;
        private UITextBox IntervalListMax;
        private UILabel uiLabel7;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel uiLabel1;
        private UITextBox IntervalDetailMax;
        private UILabel LblSecond3;
        private UITextBox IntervalDetailMin;
        private UILabel LblIntervalDetail;
        private UISymbolButton BtnReset;
        private UITextBox Password;
        private UILabel LblPassword;
        private UITextBox Username;
        private UILabel LblUsername;
        private UILabel LblLogin;
        private UILabel LblInterval;
        private UILabel LblOptions;
        private UICheckBox IsSaveOnlyHasPhone;
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;

        public FrmIngatlanokHuSetting(AppSession session)
        {
            InitializeComponent();
            Session = session;
            // The tab pages take the form's background colour so they do not stand out from it.
            TabOptions.BackColor = this.BackColor;
            TabFilters.BackColor = this.BackColor;
            // The form is registered for later language changes, and then translated once so it
            // opens with the current texts.
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            // The selection is stored even before Load finishes, but the preview is rebuilt only
            // once SdhInit is set.
            if (SdhInit) SetFilterPhoneInitial();
        }

        private void FrmIngatlanokHuSetting_Load(object sender, EventArgs e)
        {
            // The order matters: controls are filled first, the guard is lifted next, and then the
            // preview is built once explicitly.
            SetCfg(Session.Cfg);
            SdhInit = true;
            SetFilterPhoneInitial();
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            // This only refills the controls with defaults. Any change events it raises for phone
            // format, the checkbox or phone initials copy those values into Session.Cfg.
            SetCfg(new AppSettings());
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }

        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            // The box is cleared first so that an empty stored password shows nothing, not the
            // previous text.
            Password.Text = "";
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // FindStringExact returns -1 when the stored format is not in the list, which leaves
            // no item selected.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);
            if (!string.IsNullOrEmpty(cfg.Password))
            {
                Password.Text = cfg.Password.DecryptRSA("6Y7D1M9H7M7J3Z7W2C5Q1VF");
            }
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;

            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;
        }

        public void TranslateForm()
        {
            var ct = CT.Current;
            Text = ct.Options;
            TabOptions.Text = ct.Options;
            TabFilters.Text = ct.Filters;

            LblLogin.Text = ct.Login;
            LblUsername.Text = ct.Username;
            LblPassword.Text = ct.Password;
            LblOptions.Text = ct.Options;
            IsSaveOnlyHasPhone.Text = ct.IsSaveOnlyHasPhone;
            LblInterval.Text = ct.Interval;
            LblIntervalList.Text = ct.GetList;
            LblIntervalNextPage.Text = ct.NextPage;
            LblIntervalDetail.Text = ct.GetDetail;
            LblSecond1.Text = ct.Seconds;
            LblSecond2.Text = ct.Seconds;
            LblSecond3.Text = ct.Seconds;

            LblFilterUrls.Text = ct.FilterBlockedUrls;
            BtnReset.Text = ct.ResetDefault;
        }
        /// <summary>
        /// Stores the cleaned initials in Session.Cfg and builds the preview. It takes the prefix
        /// between two markers in the phone format text. Then it splits the initials on a separator
        /// and joins the results with another separator. For example, two initials A and B give
        /// prefix+A+suffix and prefix+B+suffix joined together.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            string hint = "";
            try
            {
                // If this assignment changes the text, TextChanged can call this method again,
                // with the marker already removed.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("ꈀ", "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    var prefix = StringHelper.GetBetween(PhoneFormat.Text, "♬", "\uF82F");
                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        var initials = FilterPhoneInitial.Text.Split(new[] { "쵄" }, StringSplitOptions.None);
                        List<string> filters = new List<string>();
                        foreach (var initial in initials)
                        {
                            filters.Add(prefix + initial + "뗘뗘");
                        }
                        hint = string.Join("틪틦", filters);
                    }
                }
            } catch(Exception e)
            {
                // On any exception the message is logged and the hint stays empty.
                App.Debug("DDD" + e.Message, "ﻢﻕﻕﻈﻕ");
            }
            // The label is updated on every call, so with no format or no initials it shows only
            // the translated phone-initial text.
            FilterPhoneInitialInfo.Text = hint + "\uDF7A\uDF74" + CT.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is released, and only on an explicit
            // dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
