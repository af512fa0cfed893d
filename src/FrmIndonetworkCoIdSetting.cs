/*
 * Settings dialog that shows the session's AppSettings in a login, crawl-interval and filter form
 * and writes the edited values back into Session.Cfg. Load copies the config into the controls
 * through SetCfg, then sets SdhInit so the phone-prefix hint is only rebuilt from then on. The
 * phone format, save-only-with-phone checkbox and phone-initial handlers write into Session.Cfg
 * straight away, while btnOK_Click fills in blank intervals, parses them and stores the rest.
 * Reset reloads the controls from a fresh AppSettings without touching Session.Cfg directly.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmIndonetworkCoIdSetting : UIEditForm
	{
		private AppSession Session;

		/// <summary>
		/// Stays false while Load's SetCfg fills the controls, so the change handlers it fires do
		/// not rebuild the hint or rewrite the filter before the form is ready.
		/// </summary>
		private bool SdhInit = false;

		private IContainer components = null;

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

		public FrmIndonetworkCoIdSetting(AppSession session)
		{
			InitializeComponent();
			Session = session;
			// The tab pages take the form's colour so they match the dialog background.
			TabOptions.BackColor = BackColor;
			TabFilters.BackColor = BackColor;
			// The form is registered in App.TranslateForms and translated at once, so its captions
			// are set before it is first shown.
			App.TranslateForms.Add(this);
			TranslateForm();
		}

		private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The format is written to the config on every change, even before OK, and the hint is
			// rebuilt only after Load.
			Session.Cfg.PhoneFormat = PhoneFormat.Text;
			if (SdhInit)
			{
				SetFilterPhoneInitial();
			}
		}

		private void FrmIndonetworkCoIdSetting_Load(object sender, EventArgs e)
		{
			SetCfg(Session.Cfg);
			SdhInit = true;
			SetFilterPhoneInitial();
		}

		private void BtnReset_Click(object sender, EventArgs e)
		{
			// A new AppSettings supplies the default values; once SdhInit is set, the control
			// changes this causes can reach the handlers that write into Session.Cfg.
			SetCfg(new AppSettings());
		}

		private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
		{
			Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The step value is logged on failure to show how far the save got: 0 before the
			// intervals, 2 while filling blanks, 3 while storing.
			int step = 0;
			try
			{
				Session.Cfg.PhoneFormat = PhoneFormat.Text;
				Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
				step = 2;
				// Blank interval boxes get the defaults 20–30, 5–10 and 15–20 seconds, so an empty
				// box never reaches Convert.ToInt32; other non-numeric text still throws.
				if (IntervalListMin.Text == "")
				{
					IntervalListMin.Text = "20";
				}
				if (IntervalListMax.Text == "")
				{
					IntervalListMax.Text = "30";
				}
				if (IntervalNextPageMin.Text == "")
				{
					IntervalNextPageMin.Text = "5";
				}
				if (IntervalNextPageMax.Text == "")
				{
					IntervalNextPageMax.Text = "10";
				}
				if (IntervalDetailMin.Text == "")
				{
					IntervalDetailMin.Text = "15";
				}
				if (IntervalDetailMax.Text == "")
				{
					IntervalDetailMax.Text = "20";
				}
				// Only one trailing newline character is removed from the URL list.
				if (StringHelper.Right(FilterUrls.Text, 1) == "\n")
				{
					FilterUrls.Text = StringHelper.Left(FilterUrls.Text, FilterUrls.Text.Length - 1);
				}
				step = 3;
				Session.Cfg.Username = Username.Text;
				// The password is kept encrypted in the config and decrypted again by SetCfg for
				// display.
				Session.Cfg.Password = Password.Text.EncryptRSA("");
				Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
				Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
				Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
				Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
				Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
				Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
				Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
				Session.Cfg.FilterUrls = FilterUrls.Text;
				// LastUpdate is set only when every conversion succeeded; fields assigned before a
				// failing conversion keep their new values.
				Session.LastUpdate = DateTime.UtcNow;
			}
			catch (Exception ex)
			{
				App.Debug(string.Format("{0}: {1}", step, ex.Message), "IndonetworkCoIdSetting");
				MessageBox.Show(ex.Message, Text);
				// Setting DialogResult to None keeps the modal dialog open so the user can correct
				// the input.
				DialogResult = DialogResult.None;
			}
		}

		private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
		{
			if (SdhInit)
			{
				SetFilterPhoneInitial();
			}
		}

		public void SetCfg(AppSettings cfg)
		{
			Username.Text = cfg.Username;
			// The box is cleared first so a config without a stored password shows an empty field
			// rather than the previous text.
			Password.Text = "";
			FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
			// FindStringExact returns -1 when the stored format is not in the list, which leaves
			// no item selected.
			PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);
			if (!string.IsNullOrEmpty(cfg.Password))
			{
				Password.Text = cfg.Password.DecryptRSA("");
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
			CT currenT = BaseConfig<CT>.Current;
			Text = currenT.Options;
			TabOptions.Text = currenT.Options;
			TabFilters.Text = currenT.Filters;
			LblLogin.Text = currenT.Login;
			LblUsername.Text = currenT.Username;
			LblPassword.Text = currenT.Password;
			LblOptions.Text = currenT.Options;
			IsSaveOnlyHasPhone.Text = currenT.IsSaveOnlyHasPhone;
			LblInterval.Text = currenT.Interval;
			LblIntervalList.Text = currenT.GetList;
			LblIntervalNextPage.Text = currenT.NextPage;
			LblIntervalDetail.Text = currenT.GetDetail;
			LblSecond1.Text = currenT.Seconds;
			LblSecond2.Text = currenT.Seconds;
			LblSecond3.Text = currenT.Seconds;
			LblFilterUrls.Text = currenT.FilterBlockedUrls;
			BtnReset.Text = currenT.ResetDefault;
		}

		/// <summary>
		/// Strips any '+' from the initials, saves them to the config, and shows each initial
		/// joined to the prefix taken from the phone format between '+' and '#'.
		/// </summary>
		public void SetFilterPhoneInitial()
		{
			string hint = "";
			try
			{
				FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("+", "");
				Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
				if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
				{
					string prefix = StringHelper.GetBetween(PhoneFormat.Text, "+", "#");
					if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
					{
						// StringSplitOptions.None keeps empty entries: if the prefix is 62 and the
						// field holds "81,", the hint becomes "6281,62".
						string[] initials = FilterPhoneInitial.Text.Split(new[] { ',' }, StringSplitOptions.None);
						List<string> filters = new List<string>();
						foreach (string initial in initials)
						{
							filters.Add(prefix + initial);
						}
						hint = string.Join(",", filters);
					}
				}
			}
			catch (Exception ex)
			{
				App.Debug("Error:" + ex.Message, "IndonetworkCoIdSetting");
			}
			// The label is updated even after an exception, in which case only the translated text
			// follows the empty hint.
			FilterPhoneInitialInfo.Text = hint + ",\t" + CT.Current.PhoneInitial;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}


}
