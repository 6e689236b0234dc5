/*
 * Boots the client: logs startup, sets Windows Forms rendering defaults, then builds the Spring
 * context and runs its "mainView" object as the main form.
 */
using System;
using System.Windows.Forms;
using Spring.Context.Support;
using Common.Logging;

namespace CuteProxyClient
{
    static class CuteProxy
    {
        private static ILog _logger;


        static CuteProxy()
        {
            _logger = LogManager.GetLogger("CuteProxyClient.CuteProxy");
        }


        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            _logger.Debug("CuteProxy started.");

            Application.EnableVisualStyles();
            // These settings must be applied before any window exists, so they come before the
            // context can create forms.
            Application.SetCompatibleTextRenderingDefault(false);
            Spring.Context.IApplicationContext ctx = Spring.Context.Support.ContextRegistry.GetContext();
            Application.Run((Form)ctx.GetObject("mainView"));
        }
    }
}
