// Stand-in for the host program's plug-in library, which is not served: the plug-in interface, the
// account, the display and base forms, texts, string helpers, encryption and the lead records.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public interface IPlugin2
    {
        string Name();
        FrmTemplate PluginForm();
        Task Start();
        void Stop();
        void ResetCount();
    }

    public class Account
    {
        public string Code { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>The host's display form: it shows the plug-in's worker form inside itself.</summary>
    public class FrmTemplate : Form
    {
        public FrmTemplate(Account account, object frmMenu, Form plugin)
        {
            Size = new System.Drawing.Size(900, 600);
            plugin.TopLevel = false;
            plugin.FormBorderStyle = FormBorderStyle.None;
            plugin.Dock = DockStyle.Fill;
            Controls.Add(plugin);
            plugin.Show();
        }
    }

    public class FrmWithCallBack : Form { }

    public static class App
    {
        public static List<Form> TranslateForms = new List<Form>();

        public static void Debug(string message, string source)
        {
            Console.WriteLine(source + ": " + message);
        }
    }

    public class BaseConfig<T> where T : new()
    {
        public static T Current { get; } = new T();
    }

    /// <summary>The texts that the forms show, in English.</summary>
    public class CT : BaseConfig<CT>
    {
        /// <summary>The process name of the detail run.</summary>
        public static string Urls = "Urls";
        /// <summary>The line breaks that split a list typed into a text box.</summary>
        public static string[] Br = { "\r\n", "\n" };

        public string Start = "Start";
        public string Stop = "Stop";
        public string Options = "Options";
        public string Filters = "Filters";
        public string Login = "Login";
        public string Username = "Username";
        public string Password = "Password";
        public string IsSaveOnlyHasPhone = "Save only leads that have a phone";
        public string Interval = "Interval";
        public string GetList = "Get list";
        public string GetDetail = "Get detail";
        public string NextPage = "Next page";
        public string Seconds = "seconds";
        public string FilterBlockedUrls = "Blocked URLs, one a line (* matches anything)";
        public string ResetDefault = "Reset to default";
        public string PhoneInitial = "phone initials kept";
    }

    public static class StringHelper
    {
        public static string GetBetween(string text, string start, string end)
        {
            int from = text.IndexOf(start, StringComparison.Ordinal);
            if (from < 0) return "";
            from += start.Length;
            int to = text.IndexOf(end, from, StringComparison.Ordinal);
            return to < 0 ? "" : text.Substring(from, to - from);
        }

        public static string Left(string text, int length)
        {
            return text.Substring(0, Math.Min(length, text.Length));
        }

        public static string Right(string text, int length)
        {
            return text.Substring(text.Length - Math.Min(length, text.Length));
        }
    }

    /// <summary>A reversible encryption keyed by a string: AES with the key's SHA-256 and a random IV before the text.</summary>
    public static class CryptoExtensions
    {
        public static string EncryptRSA(this string text, string key)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key(key);
                var plain = Encoding.UTF8.GetBytes(text);
                var cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
            }
        }

        public static string DecryptRSA(this string text, string key)
        {
            var data = Convert.FromBase64String(text);
            using (var aes = Aes.Create())
            {
                aes.Key = Key(key);
                aes.IV = data.Take(16).ToArray();
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16));
            }
        }

        private static byte[] Key(string key)
        {
            using (var sha = SHA256.Create()) return sha.ComputeHash(Encoding.UTF8.GetBytes(key));
        }
    }

    public class Lead
    {
        public string Url { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
    }

    public class LeadTarget
    {
        public string Url { get; set; }
        public bool IsDone { get; set; }
    }

    public class Log { }
}
