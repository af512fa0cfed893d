/*
 * Exposes an account and its forms as a plugin. The constructor builds the main form first because
 * the template form takes it as an argument. Start, stop and count resets are passed straight to
 * that main form.
 */
using System.Threading.Tasks;

namespace Obsalin
{
    public class AppPlugin : IPlugin2
    {
        public readonly Account Account;
        public readonly FrmIngatlanokHu FrmPlugin;
        public readonly FrmTemplate FrmTemplate;

        public AppPlugin(Account account, object frmMenu)
        {

            Account = account;
            FrmPlugin = new FrmIngatlanokHu(account, frmMenu);
            FrmTemplate = new FrmTemplate(account, (dynamic)frmMenu, FrmPlugin);

        }

        public string Name()
        {
            // The name is the account code, then the text SERT returns, then the account id.
            return Account.Code + Module1.SERT("㹙", 1868447348) + Account.Id;
        }

        public FrmTemplate PluginForm()
        {
            return FrmTemplate;
        }


        public async Task Start()
        {
            FrmPlugin.Start();
        }

        public void Stop()
        {
            FrmPlugin.Close();
        }

        public void ResetCount()
        {
            FrmPlugin.ResetCount();
        }
    }
}
