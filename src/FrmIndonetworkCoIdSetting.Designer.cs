using Sunny.UI;
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmIndonetworkCoIdSetting : UIEditForm
    {
        private void InitializeComponent()
        {
            Tab1 = new UITabControl { Dock = DockStyle.Fill };
            Tab1.TabPages.Add(TabOptions = new TabPage());
            Tab1.TabPages.Add(TabFilters = new TabPage());
            Row(TabOptions, 10, LblLogin = new UILabel());
            Row(TabOptions, 40, LblUsername = new UILabel(), Username = new UITextBox());
            Row(TabOptions, 70, LblPassword = new UILabel(), Password = new UITextBox { UseSystemPasswordChar = true });
            Row(TabOptions, 110, LblOptions = new UILabel());
            Row(TabOptions, 140, LblPhoneFormat = new UILabel { Text = "Phone format" }, PhoneFormat = new UIComboBox { Width = 200 });
            Row(TabOptions, 170, LblFilterPhoneInitial = new UILabel { Text = "Phone initials" }, FilterPhoneInitial = new UITextBox());
            Row(TabOptions, 200, FilterPhoneInitialInfo = new UILabel { AutoSize = true });
            Row(TabOptions, 230, IsSaveOnlyHasPhone = new UICheckBox { AutoSize = true });
            Row(TabOptions, 270, LblInterval = new UILabel());
            Row(TabOptions, 300, LblIntervalList = new UILabel(), IntervalListMin = new UITextBox(), uiLabel11 = new UILabel { Text = "-", Width = 15 }, IntervalListMax = new UITextBox(), LblSecond1 = new UILabel());
            Row(TabOptions, 330, LblIntervalNextPage = new UILabel(), IntervalNextPageMin = new UITextBox(), uiLabel7 = new UILabel { Text = "-", Width = 15 }, IntervalNextPageMax = new UITextBox(), LblSecond2 = new UILabel());
            Row(TabOptions, 360, LblIntervalDetail = new UILabel(), IntervalDetailMin = new UITextBox(), uiLabel1 = new UILabel { Text = "-", Width = 15 }, IntervalDetailMax = new UITextBox(), LblSecond3 = new UILabel());
            Row(TabOptions, 400, BtnReset = new UISymbolButton { AutoSize = true });
            Row(TabFilters, 10, LblFilterUrls = new UILabel { AutoSize = true });
            Row(TabFilters, 40, FilterUrls = new UITextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Size = new Size(500, 340) });
            PhoneFormat.Items.AddRange(new object[] { "+36 ## ### ####", "+44 #### ######", "+62 ### #### ####" });
            Controls.Add(Tab1);
            ClientSize = new Size(560, 520);
            Load += FrmIndonetworkCoIdSetting_Load;
            BtnReset.Click += BtnReset_Click;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            btnOK.Click += btnOK_Click;
        }

        /// <summary>Places the controls of one row left to right on the page.</summary>
        internal static void Row(Control page, int y, params Control[] row)
        {
            int x = 10;
            foreach (var control in row)
            {
                control.Location = new Point(x, y);
                x += control.Width + 5;
                page.Controls.Add(control);
            }
        }
    }
}
