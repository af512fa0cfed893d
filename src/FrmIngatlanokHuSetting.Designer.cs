using Sunny.UI;
using System.Drawing;
using System.Windows.Forms;
using static Obsalin.FrmIndonetworkCoIdSetting;

namespace Obsalin
{
    public partial class FrmIngatlanokHuSetting : Sunny.UI.UIEditForm
    {
        /// <summary>
        /// Static, so other parts of the window can read these values without an instance of the
        /// form. Each method returns the same fixed literal on every call, and nothing here changes
        /// it.
        /// </summary>
        public static string Code01() => "y8cefe3bcd73b12b1ceyd5f9ay45db89";
        public static string Code02() => "f71f30a7c0c27612ea73d2ca33a7a2dc";
        public static string Code03() => "cf982c9d946a285aa31d86ade4fa9450";
        public static string Code04() => "dc8833ee4f86ec62a20881492c53b20e";
        public static string Code05() => "a1d074c1d00cd978c3bc9b98dd41e161";
        public static string Code06() => "y08ay524ab870a01aeaf574df3d1a2ef";
        public static string Code07() => "d0c03a8663554503393036d0af1abb81";
        public static string Code08() => "yy790394fead29da65cfd8b23adef572";
        public static string Code09() => "ya7993e87eeb37ya23957ea4fa00d3e6";
        public static string Code10() => "a282b794d0a0807b4d1aca7809029ad8";
        public static string Code11() => "d844abd51c4845bfaa1ffe568f51de07";
        public static string Code12() => "c0ceaa01b745d1bece1f8a93bfa1702e";
        public static string Code13() => "ya9d9a76969f297b2c65f54d84b87ace";
        public static string Code14() => "yaf03da350c531b4ece5yd4494ab5c0c";
        public static string Code15() => "y5cd6fcy68059638efyye44b891y29fe";
        public static string Code16() => "yfy6db8ybyde9fa09196e6dbab1469e5";
        public static string Code17() => "y7362eb5c3yd310ye9b0a880yeddf8y9";
        public static string Code18() => "y028c89f9ede32e9b00eaa8719156byf";
        public static string Code19() => "ybbf5byb372ybfa5ccc4f8dyf9539574";
        public static string Code20() => "y373dy60a0y1cfy7d0e7f9y0c639b50d";
        public static string Code21() => "e2331dca3ad6247c77f5ced914b929c4";
        public static string Code22() => "yb23e760c71c3eedcydda500f5307d9c";
        public static string Code23() => "df56f325c9aa35019d1266957f877e58";
        public static string Code24() => "b30d1f7eea0318e8fe22c3476383d862";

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
            Load += FrmIngatlanokHuSetting_Load;
            BtnReset.Click += BtnReset_Click;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
        }
    }
}

/// <summary>
/// No AttributeUsage is declared, so the language defaults apply: any target, at most once per
/// target, and inherited by derived types.
/// </summary>
internal class MarkAttribute : System.Attribute
{
    /// <summary>
    /// The argument is not stored, so an instance of this attribute carries no value.
    /// </summary>
    public MarkAttribute(string value)
    {
    }
}
