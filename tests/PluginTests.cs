/*
 * These tests drive the plug-in through its own forms. Each test builds an AppPlugin for an
 * account code, sets or clicks its controls through private fields read by reflection, and pumps
 * the Windows Forms message loop until a condition holds. It then checks the session JSON saved
 * under the sessions folder beside the test binary. Each test uses its own account code, so each
 * has its own session file. Parallel runs are turned off for the assembly, so no two tests pump
 * the message loop or open dialogs at the same time.
 */
using Newtonsoft.Json;
using Obsalin;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PluginTests
{
    /// <summary>
    /// Looks up the field on the runtime type. Inherited protected fields such as btnOK are found,
    /// but a base class's private fields are not. A wrong name makes GetField return null, and the
    /// call then throws a NullReferenceException.
    /// </summary>
    private static T Get<T>(object owner, string field) =>
        (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

    /// <summary>
    /// Polls for up to 30 seconds, with DoEvents letting timers and queued window messages run on
    /// this thread between checks. The final assert fails the test if the condition never held.
    /// </summary>
    private static void Until(Func<bool> done)
    {
        var end = DateTime.Now.AddSeconds(30);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        Assert.True(done());
    }

    /// <summary>
    /// The "_1" suffix lines up with the account Id 1 that every test uses.
    /// </summary>
    private static string SessionFile(string code) =>
        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sessions", code + "_1.json");

    private static AppSession Saved(string code) =>
        JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile(code)));

    private static string Page(string name, string body)
    {
        string path = Path.Combine(Path.GetTempPath(), name + ".html");
        File.WriteAllText(path, "<html><body>" + body + "</body></html>");
        return new Uri(path).AbsoluteUri;
    }

    /// <summary>Writes a session file that resumes a detail run over the given pages, and loads the plug-in on it.</summary>
    private static AppPlugin Resume(string code, AppSettings cfg, params string[] urls)
    {
        var session = new AppSession(code, code, cfg) { LastProcess = CT.Urls };
        session.Targets.AddRange(urls.Select(url => new LeadTarget { Url = url }));
        // The sessions folder may not exist yet in a fresh build output, and WriteAllText would
        // then throw.
        Directory.CreateDirectory(Path.GetDirectoryName(SessionFile(code)));
        File.WriteAllText(SessionFile(code), JsonConvert.SerializeObject(session));
        var plugin = new AppPlugin(new Account { Code = code, Id = 1, Name = code }, new Form());
        plugin.PluginForm().Show();
        // Start is not awaited, so the run goes on after Resume returns; callers wait for it with
        // Until.
        plugin.Start();
        return plugin;
    }

    [Fact]
    public void PluginIsNamedFromTheAccountAndShowsTheWorker()
    {
        // Removes any session left by an earlier run so that Targets starts empty; File.Delete
        // does nothing when the file is absent.
        File.Delete(SessionFile("acme"));
        var plugin = new AppPlugin(new Account { Code = "acme", Id = 1, Name = "Acme" }, new Form());
        Assert.StartsWith("acme", plugin.Name());
        Assert.EndsWith("1", plugin.Name());
        Assert.Contains(plugin.FrmPlugin, plugin.PluginForm().Controls.Cast<Control>());
        Assert.Empty(plugin.FrmPlugin.Session.Targets);
    }

    [Fact]
    public void ResumedRunReadsLeadsSkipsBlockedAndPhonelessPagesAndSaves()
    {
        // A zero detail interval lets the pages follow with no wait. "*blocked*" becomes the
        // pattern ^.*blocked.*$, which matches only the third page's URL.
        var cfg = new AppSettings { IsSaveOnlyHasPhone = true, IntervalDetailMin = 0, IntervalDetailMax = 0, FilterUrls = "*blocked*" };
        var plugin = Resume("run", cfg,
            Page("anna", "<h1> Anna </h1><a href='tel:+36 1 234'>call</a>"),
            Page("bela", "<h1>Bela</h1>"),
            Page("blocked", "<h1>Cecil</h1><a href='tel:+36 9'>call</a>"));
        // An empty LastProcess marks the run as finished.
        Until(() => plugin.FrmPlugin.Session.LastProcess == "");

        var saved = Saved("run");
        var lead = Assert.Single(saved.Results);
        // The test expects the heading " Anna " to be trimmed.
        Assert.Equal("Anna", lead.Name);
        Assert.Equal("+36 1 234", lead.Phone);
        // Anna is counted as inserted and Bela, with no phone, as ignored; the blocked page is
        // expected to count toward neither.
        Assert.Equal(1, saved.JmlInsert);
        Assert.Equal(1, saved.JmlIgnored);
        Assert.All(saved.Targets, target => Assert.True(target.IsDone));

        plugin.ResetCount();
        Assert.Equal(0, plugin.FrmPlugin.Session.JmlInsert + plugin.FrmPlugin.Session.JmlIgnored);
    }

    [Fact]
    public void StoppingKeepsTheRestForTheNextStart()
    {
        // A one-second interval leaves time between the pages to catch the waiting label and stop
        // the run.
        var cfg = new AppSettings { IntervalDetailMin = 1, IntervalDetailMax = 1 };
        var plugin = Resume("stop", cfg, Page("first", "<h1>First</h1>"), Page("second", "<h1>Second</h1>"));
        Until(() => plugin.FrmPlugin.Session.Targets[0].IsDone);
        Assert.True(Get<Label>(plugin.FrmPlugin, "Waiting").Visible);
        // The click runs synchronously, so the session is expected to be saved before Saved reads
        // it.
        Get<Button>(plugin.FrmPlugin, "BtnProses").PerformClick();

        var saved = Saved("stop");
        Assert.Equal(CT.Urls, saved.LastProcess);
        Assert.False(saved.Targets[1].IsDone);
        Assert.Single(saved.Results);
        Until(() => !Get<Label>(plugin.FrmPlugin, "Waiting").Visible);
        plugin.Stop();
        Assert.True(plugin.FrmPlugin.IsDisposed);

        // A new plug-in on the same code loads the saved session and is expected to finish only
        // the second page, which adds the second result after the first.
        var again = new AppPlugin(new Account { Code = "stop", Id = 1 }, new Form());
        again.PluginForm().Show();
        again.Start();
        Until(() => again.FrmPlugin.Session.LastProcess == "");
        Assert.Equal(new[] { "First", "Second" }, Saved("stop").Results.Select(lead => lead.Name));
    }

    [Fact]
    public void OptionsStoreEverySettingAndShowThemAgain()
    {
        File.Delete(SessionFile("options"));
        var plugin = new AppPlugin(new Account { Code = "options", Id = 1 }, new Form());
        plugin.PluginForm().Show();
        // Declared first so that the lambda can unsubscribe itself.
        EventHandler fill = null;
        // The options click opens the dialog modally and blocks, so the dialog is filled from
        // Application.Idle, which fires inside the modal loop. Idle can fire before the dialog is
        // open, which is why a missing dialog just returns and the handler waits for the next
        // Idle.
        fill = (sender, e) =>
        {
            var dialog = Application.OpenForms.OfType<FrmIndonetworkCoIdSetting>().FirstOrDefault();
            if (dialog == null) return;
            Application.Idle -= fill;
            Get<TextBox>(dialog, "Username").Text = "user";
            Get<TextBox>(dialog, "Password").Text = "secret";
            Get<ComboBox>(dialog, "PhoneFormat").SelectedIndex = 0;
            Get<TextBox>(dialog, "FilterPhoneInitial").Text = "+06,07";
            // With the "+36" format, the initials "+06,07" are expected to show as "36 06,36 07,"
            // followed by a tab.
            Assert.StartsWith("36 06,36 07,\t", Get<Label>(dialog, "FilterPhoneInitialInfo").Text);
            Get<CheckBox>(dialog, "IsSaveOnlyHasPhone").Checked = true;
            // An empty minimum is expected to fall back to its default, 20.
            Get<TextBox>(dialog, "IntervalListMin").Text = "";
            Get<TextBox>(dialog, "IntervalDetailMax").Text = "9";
            Get<TextBox>(dialog, "FilterUrls").Text = "*ads*\n";
            Get<Button>(dialog, "btnOK").PerformClick();
        };
        Application.Idle += fill;
        Get<Button>(plugin.FrmPlugin, "BtnOtherOptions").PerformClick();

        var cfg = Saved("options").Cfg;
        Assert.Equal("user", cfg.Username);
        // The password is expected to be stored encrypted rather than as typed, and to be shown in
        // plain text again when the dialog reopens.
        Assert.NotEqual("secret", cfg.Password);
        Assert.Equal("+36 ## ### ####", cfg.PhoneFormat);
        Assert.Equal("06,07", cfg.FilterPhoneInitial);
        Assert.True(cfg.IsSaveOnlyHasPhone);
        // The expected values are 20 from the emptied field, 9 as typed, and the defaults 5, 1, 5
        // and 1 for the fields left alone.
        Assert.Equal(new[] { 20, 5, 1, 5, 1, 9 }, new[] { cfg.IntervalListMin, cfg.IntervalListMax, cfg.IntervalNextPageMin, cfg.IntervalNextPageMax, cfg.IntervalDetailMin, cfg.IntervalDetailMax });
        Assert.Equal("*ads*", cfg.FilterUrls);

        var again = new FrmIndonetworkCoIdSetting(plugin.FrmPlugin.Session);
        again.Show();
        Assert.Equal("user", Get<TextBox>(again, "Username").Text);
        Assert.Equal("secret", Get<TextBox>(again, "Password").Text);
        Assert.Equal("9", Get<TextBox>(again, "IntervalDetailMax").Text);
        // Reset is expected to restore the defaults: an empty password, a detail maximum of 5 and
        // the checkbox cleared.
        Get<Button>(again, "BtnReset").PerformClick();
        Assert.Equal("", Get<TextBox>(again, "Password").Text);
        Assert.Equal("5", Get<TextBox>(again, "IntervalDetailMax").Text);
        Assert.False(Get<CheckBox>(again, "IsSaveOnlyHasPhone").Checked);
    }

    [Fact]
    public void ShorterSettingsDialogShowsTheSettings()
    {
        var dialog = new FrmIngatlanokHuSetting(new AppSession("short", "", new AppSettings { Username = "user", IntervalListMax = 7 }));
        dialog.Show();
        Assert.Equal("Options", dialog.Text);
        Assert.Equal("user", Get<TextBox>(dialog, "Username").Text);
        Assert.Equal("7", Get<TextBox>(dialog, "IntervalListMax").Text);
    }

    [Fact]
    public void UsersTakeAJsonProfile()
    {
        // Json.NET accepts the single quotes. The one "images" entry, {}, gives an array of length
        // 1 in both user types.
        const string json = "{'data':{'id':5,'name':'Anna','phone':'+62 1','has_phone':true,'images':[{}],'showroom_address':{}}}";
        var zoopla = JsonConvert.DeserializeObject<ZooplaCoUkUser>(json).data;
        var indonetwork = JsonConvert.DeserializeObject<IndonetworkUser>(json).data;
        Assert.Equal(new object[] { 5, "Anna", "+62 1", true, 1 }, new object[] { zoopla.id, zoopla.name, zoopla.phone, zoopla.has_phone, zoopla.images.Length });
        Assert.Equal(new object[] { 5, "Anna", "+62 1", true, 1 }, new object[] { indonetwork.id, indonetwork.name, indonetwork.phone, indonetwork.has_phone, indonetwork.images.Length });
    }
}
