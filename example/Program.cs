// The host's part, and no more: loads the plug-in for one account and shows its display form.
using Obsalin;
using System;
using System.Windows.Forms;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        var account = new Account { Code = "demo", Id = 1, Name = "Demo" };
        var plugin = new AppPlugin(account, new Form());
        var form = plugin.PluginForm();
        form.Text = plugin.Name();
        form.Shown += async (sender, e) =>
        {
            plugin.ResetCount();
            await plugin.Start();
        };
        form.FormClosed += (sender, e) => plugin.Stop();
        Application.Run(form);
    }
}
