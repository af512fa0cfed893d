// Stand-in for the Sunny.UI control library, which NuGet does not serve: each control is the plain
// Windows Forms control it is named after, and UIEditForm is a dialog with OK and Cancel at its foot.
using System;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UITextBox : TextBox { }

    public class UILabel : Label { }

    public class UICheckBox : CheckBox { }

    public class UIComboBox : ComboBox { }

    public class UITabControl : TabControl { }

    public class UISymbolButton : Button { }

    public class UIEditForm : Form
    {
        private readonly FlowLayoutPanel foot = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
        protected readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };

        public UIEditForm()
        {
            // A button's DialogResult closes a modal dialog: on .NET after the button's Click handlers have run,
            // under Mono before them, so there a handler that sets DialogResult.None closes it as Cancel.
            foot.Controls.AddRange(new Control[] { new Button { Text = "Cancel", DialogResult = DialogResult.Cancel }, btnOK });
            Controls.Add(foot);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Docked last, so the subclass's filled controls keep clear of the foot.
            foot.SendToBack();
            base.OnLoad(e);
        }
    }
}
