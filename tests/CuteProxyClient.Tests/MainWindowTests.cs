using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using CuteProxy.Util;
using CuteProxyClient.DTO;
using CuteProxyClient.Presenter;
using CuteProxyClient.Service.Impl;
using CuteProxyClient.UI;
using CuteProxyClient.Util;
using CuteProxyClient.View;
using Microsoft.Win32;
using Xunit;

namespace CuteProxyClient.Tests
{
    /// <summary>
    /// The splash presenter behind a successful user check: the test's own user service answers
    /// success; the proxy lists come from the server stand-in.
    /// </summary>
    public class SignedInSplashViewPresenter : SplashViewPresenter
    {
        public SignedInSplashViewPresenter(GlobalObject globalObject)
            : base(new SucceedingUserService(), new ProxyServiceImpl(), new RegistryServiceImpl(), globalObject)
        {
        }

        /// <summary>
        /// Both factories throw, so the test fails if the presenter turns to the first-run or
        /// expired-subscription path.
        /// </summary>
        public override IFirstRunView CreateFirstRunView()
        {
            throw new InvalidOperationException();
        }

        public override IServiceSubscriptionExpiredWarningView CreateServiceExpiredWarningView()
        {
            throw new InvalidOperationException();
        }
    }

    [Collection("stand-in")]
    public class MainWindowTests
    {
        private readonly StandIn _standIn;

        public MainWindowTests(StandIn standIn)
        {
            _standIn = standIn;
        }

        private static GlobalObject SignIn()
        {
            GlobalObject globalObject = new GlobalObject();
            // The splash presenter starts from a user stored in the registry; the key is deleted
            // in finally so later tests start with no user.
            new RegistryServiceImpl().WriteRegisteredUser(new UserInfo("notsubscribed@example.com", Md5Util.CalculateMd5("secret1")));
            FakeView splash = new FakeView();
            SplashViewPresenter presenter = new SignedInSplashViewPresenter(globalObject);
            presenter.Start(splash);
            try
            {
                presenter.DoProcess();
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\DalveTro", false);
            }
            // The presenter closing the splash with OK marks a finished sign-in.
            Assert.Equal(DialogResult.OK, splash.Result);
            return globalObject;
        }

        [Fact]
        public void SplashFetchesAndParsesTheThreeLists()
        {
            GlobalObject globalObject = SignIn();
            HttpProxyInfo http = (HttpProxyInfo)globalObject.HttpProxyList[0];
            Assert.Equal("http://127.0.0.1:" + _standIn.Port, http.ProxyAddress);
            Assert.Equal("United States", http.ProxyCountry);
            Assert.Equal(ProxyAnonymity.ANONYMOUS, http.ProxyAnonymity);
            Assert.Equal(4, globalObject.HttpProxyList.Count);
            Assert.Equal(new[] { ProxyType.CODEEN, ProxyType.CODEEN }, globalObject.CodeenProxyList.Cast<ProxyInfo>().Select(p => p.ProxyType).ToArray());
            Assert.Equal(new[] { "Canada", "Italy" }, globalObject.OnlineProxyList.Cast<ProxyInfo>().Select(p => p.ProxyCountry));
        }

        [Fact]
        public void WindowSortsByHeaderAndChecksTickedProxies()
        {
            CheckProxyForm form = new CheckProxyForm(new FakeView { Result = DialogResult.OK }, SignIn());
            form.Show();
            TabControl tabs = (TabControl)form.Controls.Find("tabProxies", true)[0];
            // Each tab page holds its proxy grid as its first control.
            DataGridView grid = (DataGridView)tabs.TabPages[0].Controls[0];

            // The first header click sorts the country column ascending and the second reverses
            // it.
            ClickHeader(grid, "ProxyCountry");
            Assert.Equal(new[] { "Germany", "Japan", "Nowhere", "United States" }, Column(grid, 2));
            ClickHeader(grid, "ProxyCountry");
            Assert.Equal(new[] { "United States", "Nowhere", "Japan", "Germany" }, Column(grid, 2));

            for (int page = 0; page < 3; page++)
            {
                tabs.SelectedIndex = page;
                grid = (DataGridView)tabs.TabPages[page].Controls[0];
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Column 0 is the tick box; every row on the page is ticked before Check is
                    // clicked.
                    row.Cells[0].Value = true;
                }
                ((Button)form.Controls.Find("btnCheck", true)[0]).PerformClick();
                // Lets pending window messages run before the results are read.
                Application.DoEvents();

                ProxyInfo[] proxies = ((IEnumerable)((BindingSource)grid.DataSource).List).Cast<ProxyInfo>().ToArray();
                string[] usable = proxies.Where(p => p.ProxyState == ProxyState.STATE_AVAILABLE).Select(p => p.ProxyCountry).ToArray();
                // Expected usable proxies per tab are two HTTP, one CodeEn and one online; every
                // other ticked proxy must end as unavailable, and none may still need validation.
                Assert.Equal(page == 0 ? new[] { "United States", "Japan" } : page == 1 ? new[] { "France" } : new[] { "Canada" }, usable);
                Assert.All(proxies, p => Assert.False(p.NeedValidation));
                Assert.All(proxies.Where(p => p.ProxyState != ProxyState.STATE_AVAILABLE), p => Assert.Equal(ProxyState.STATE_UNAVAILABLE, p.ProxyState));
                Assert.Equal("Usable proxies: " + usable.Length, form.Controls.Find("lblUsable", true)[0].Text);
                // Response times are checked only on the first two tabs.
                Assert.All(proxies.Where(p => p.ProxyState == ProxyState.STATE_AVAILABLE && page < 2), p => Assert.True(p.ResponseTime >= 0));
                // The grid's ResponseTime cell must show the same value as the first bound proxy.
                Assert.Equal(proxies[0].ResponseTime, grid.Rows[0].Cells["ResponseTime"].Value);
            }
            form.Close();
        }

        [Fact]
        public void HttpProxyWithoutTheMarkerIsUnavailable()
        {
            // The local server answers with a page that lacks the marker the HTTP validator looks
            // for.
            HttpProxyInfo proxy = new HttpProxyInfo("http://127.0.0.1:" + StandIn.Answering("<html>no marker</html>"), "X", "XX", "Anonymous");
            proxy.NeedValidation = true;
            new HttpProxyValidator(null, proxy).ValidateProxy();
            Assert.Equal(ProxyState.STATE_UNAVAILABLE, proxy.ProxyState);
            Assert.False(proxy.NeedValidation);
        }

        [Fact]
        public void CodeenResponseTimeIsTheConnectTime()
        {
            // A busy proxy: its accept queue holds one waiting client, so the check's first SYN is
            // dropped and it connects on the resend, about a second later.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start(0);
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            using (TcpClient waiting = new TcpClient("127.0.0.1", port))
            using (CheckProxyForm form = new CheckProxyForm(null, new GlobalObject()))
            {
                // Reading Handle creates the form's window handle before the validator is given
                // the form.
                IntPtr handle = form.Handle;
                // After 200 ms the waiting client is accepted, which frees the queue slot for the
                // check's resent SYN.
                System.Threading.Tasks.Task.Delay(200).ContinueWith(t => listener.AcceptTcpClient());
                CodeenProxyInfo proxy = new CodeenProxyInfo("http://127.0.0.1:" + port, "X", "XX");
                new CodeenProxyValidator(form, proxy).ValidateProxy();
                listener.Stop();
                Assert.Equal(ProxyState.STATE_AVAILABLE, proxy.ProxyState);
                // The range from 500 to 5000 ms allows the roughly one-second resend delay but not
                // an immediate connect.
                Assert.InRange(proxy.ResponseTime.Value, 500, 5000);
            }
        }

        private static void ClickHeader(DataGridView grid, string column)
        {
            // The protected OnColumnHeaderMouseClick is invoked by reflection with row index -1,
            // the header row, as a left click would raise it.
            typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid,
                new object[] { new DataGridViewCellMouseEventArgs(grid.Columns[column].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
        }

        private static string[] Column(DataGridView grid, int index)
        {
            // Cells are cast to string, so this suits text columns such as country at index 2.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[index].Value).ToArray();
        }
    }
}
