using System;
using System.Collections;
using System.Windows.Forms;
using CuteProxyClient.DTO;
using CuteProxyClient.Exceptions;
using CuteProxyClient.Presenter;
using CuteProxyClient.Service;
using CuteProxyClient.Service.Exception;
using CuteProxyClient.Service.Impl;
using CuteProxyClient.UI;
using CuteProxyClient.Util;
using CuteProxyClient.View;
using CuteProxyClient.View.Impl;
using CuteProxyClient.View.Impl.SignInView;
using Microsoft.Win32;
using Spring.Context;
using Spring.Context.Support;
using Xunit;

namespace CuteProxyClient.Tests
{
    public class FakeView : ISplashView, IRegistrationView
    {
        /// <summary>
        /// Holds the last result set through Ok, Cancel or DialogResult; ShowDialog and ShowView
        /// return it without showing anything.
        /// </summary>
        public DialogResult Result;

        public string StatusText { set { } }
        public DialogResult DialogResult { set { Result = value; } }
        public void Ok() { Result = DialogResult.OK; }
        public void Cancel() { Result = DialogResult.Cancel; }
        public DialogResult ShowDialog() { return Result; }
        public DialogResult ShowView() { return Result; }
    }

    public class SucceedingUserService : IUserService
    {
        public UserValidationResult ValidateRegisterUser(UserInfo user)
        {
            // Always reports success, so presenters go on without asking the server.
            return UserValidationResult.RESULT_SUCCESS;
        }
    }

    [Collection("stand-in")]
    public class SignInTests : IDisposable
    {
        /// <summary>
        /// GetContext builds the context once and caches it, so all tests share its singletons such
        /// as mainView.
        /// </summary>
        private readonly IApplicationContext _context = ContextRegistry.GetContext();

        public void Dispose()
        {
            // The false argument keeps the deletion from throwing when no test wrote the key.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\DalveTro", false);
        }

        [Fact]
        public void ContextWiresMainWindowSplashAndPresenters()
        {
            Assert.IsType<CheckProxyForm>(_context.GetObject("mainView"));
            // mainView is a singleton, so two requests give the same form.
            Assert.Same(_context.GetObject("mainView"), _context.GetObject("mainView"));
            Assert.IsType<SplashView>(_context.GetObject("splashView"));
            SplashViewPresenter presenter = (SplashViewPresenter)_context.GetObject("splashViewPresenter");
            Assert.IsType<FirstRunView>(presenter.CreateFirstRunView());
            // Each call to CreateFirstRunView gives a new window, unlike mainView.
            Assert.NotSame(presenter.CreateFirstRunView(), presenter.CreateFirstRunView());
            Assert.IsAssignableFrom<IServiceSubscriptionExpiredWarningView>(presenter.CreateServiceExpiredWarningView());
            Assert.IsType<RegistrationView>(((FirstRunViewPresenter)_context.GetObject("firstRunViewPresenter")).CreateRegistrationView());
        }

        [Theory]
        [InlineData("", "secret1", "UsernameIsEmptyMessageView")]
        [InlineData("notsubscribed@example.com", "secret!", "PasswordContainSpecialCharsMessageView")]
        [InlineData("inactive@example.com", "secret3", "UserNotActivatedMessageView")]
        [InlineData("notsubscribed@example.com", "secret1", "ServiceNotSubscribedMessageView")]
        public void RegistrationShowsTheDialogOfTheFirstFailure(string username, string password, string dialog)
        {
            // Each case fails a different check: empty username, a password with "!", an account
            // not activated, and a user without the service; only the first failure's dialog may
            // appear.
            RegistrationViewPresenter presenter = (RegistrationViewPresenter)_context.GetObject("registrationViewPresenter");
            FakeView view = new FakeView();
            presenter.Start(view);
            using (DialogCloser closer = new DialogCloser())
            {
                presenter.ProcessOk(username, password);
                Assert.Equal(new[] { dialog }, closer.Opened);
            }
            // A failed registration leaves the view's result at None, so the window stays open,
            // and it stores no user.
            Assert.Equal(DialogResult.None, view.Result);
            Assert.Null(new RegistryServiceImpl().ReadRegisteredUser());
        }

        [Fact]
        public void RegistrationSuccessStoresTheUserAndClosesWithOk()
        {
            GlobalObject globalObject = new GlobalObject();
            // Built by hand with the succeeding user service, so the server is not asked.
            RegistrationViewPresenter presenter = new RegistrationViewPresenter(new FieldValidationServiceImpl(),
                new SucceedingUserService(), new RegistryServiceImpl(), globalObject);
            FakeView view = new FakeView();
            presenter.Start(view);
            presenter.ProcessOk("someone@example.com", "secret1");

            Assert.Equal(DialogResult.OK, view.Result);
            UserInfo stored = new RegistryServiceImpl().ReadRegisteredUser();
            Assert.Equal("someone@example.com", stored.Username);
            Assert.Equal(Md5Util.CalculateMd5("secret1"), stored.Password);
            // The global object holds the same hash as the registry, not the plain password.
            Assert.Equal(stored.Password, globalObject.UserInfo.Password);
        }

        [Fact]
        public void ExpiredReturningUserIsWarnedAndAskedAgainOnRetry()
        {
            new RegistryServiceImpl().WriteRegisteredUser(new UserInfo("expired@example.com", Md5Util.CalculateMd5("secret2")));
            SplashViewPresenter presenter = (SplashViewPresenter)_context.GetObject("splashViewPresenter");
            FakeView splash = new FakeView();
            presenter.Start(splash);
            // The first warning is answered Retry, which checks the user again and shows the
            // warning a second time; the Cancel answer to that one ends the start with Cancel.
            using (DialogCloser closer = new DialogCloser(DialogResult.Retry, DialogResult.Cancel))
            {
                presenter.DoProcess();
                Assert.Equal(new[] { "ServiceSubscriptionExpireWarningView", "ServiceSubscriptionExpireWarningView" }, closer.Opened);
            }
            Assert.Equal(DialogResult.Cancel, splash.Result);
        }

        [Fact]
        public void UnreachableUserServiceWarnsAndEndsTheStart()
        {
            // The password need not be a real hash: the request goes to a proxy at port 9 on the
            // local machine, which the test expects to refuse it.
            new RegistryServiceImpl().WriteRegisteredUser(new UserInfo("someone@example.com", "x"));
            SplashViewPresenter presenter = (SplashViewPresenter)_context.GetObject("splashViewPresenter");
            FakeView splash = new FakeView();
            presenter.Start(splash);
            using (DialogCloser closer = new DialogCloser())
            {
                StandIn.Through("http://127.0.0.1:9", presenter.DoProcess);
                Assert.Equal(new[] { "RPCExceptionWarningView" }, closer.Opened);
            }
            // The RPC warning ends the start with Cancel on the splash.
            Assert.Equal(DialogResult.Cancel, splash.Result);
        }

        [Theory]
        [InlineData("nobody@example.com", "secret1", UserValidationResult.RESULT_USER_NOT_REGISTER)]
        [InlineData("expired@example.com", "secret1", UserValidationResult.RESULT_USER_PASSWORD_NOT_MATCH)]
        [InlineData("expired@example.com", "secret2", UserValidationResult.RESULT_SUBSCRIBED_SERVICE_EXPIRE)]
        public void UserServiceMapsTheServerCodes(string username, string password, UserValidationResult expected)
        {
            // The password is hashed before the call, the same way the registry stores it.
            Assert.Equal(expected, new UserServiceImpl().ValidateRegisterUser(new UserInfo(username, Md5Util.CalculateMd5(password))));
        }

        [Fact]
        public void UserServiceFailuresAreRpcExceptions()
        {
            UserInfo user = new UserInfo("expired@example.com", Md5Util.CalculateMd5("secret2"));
            // A reply with a code the service doesn't map becomes an RPCException wrapping an
            // ApplicationException; an unreachable proxy gives an RPCException too.
            int unknownAnswer = StandIn.Answering("<methodResponse><params><param><value><string>42</string></value></param></params></methodResponse>");
            StandIn.Through("http://127.0.0.1:" + unknownAnswer,
                () => Assert.IsType<ApplicationException>(Assert.Throws<RPCException>(() => new UserServiceImpl().ValidateRegisterUser(user)).InnerException));
            StandIn.Through("http://127.0.0.1:9",
                () => Assert.Throws<RPCException>(() => new UserServiceImpl().ValidateRegisterUser(user)));
        }

        [Fact]
        public void ProxyServiceDownGivesEmptyHttpListAfterWarning()
        {
            using (DialogCloser closer = new DialogCloser())
            {
                StandIn.Through("http://127.0.0.1:9", () =>
                {
                    // When the proxy service is down, the HTTP list comes back empty after a
                    // warning, while the CodeEn list throws; only one warning dialog opens in all.
                    Assert.Empty(new ProxyServiceImpl().GetHttpProxyList("expired@example.com", "x"));
                    Assert.Throws<RPCException>(() => new ProxyServiceImpl().GetCodeenProxyList("expired@example.com", "x"));
                });
                Assert.Equal(new[] { "ProxyRPCServiceIsDownWarningView" }, closer.Opened);
            }
        }

        [Fact]
        public void RegistryReadsWhatItWrote()
        {
            RegistryServiceImpl registry = new RegistryServiceImpl();
            Assert.Null(registry.ReadRegisteredUser());
            registry.WriteRegisteredUser(new UserInfo("a@example.com", "hash"));
            // The username can also be read alone by its registry key.
            Assert.Equal("a@example.com", registry.ReadRegistryByKey(Service.RegistryKey.KEY_CUTEPROXY_USERNAME));
            Assert.Equal("hash", registry.ReadRegisteredUser().Password);
            // Removing only the Password value leaves a half-written user, which
            // ReadRegisteredUser reports with InvalidStateException.
            Registry.LocalMachine.OpenSubKey(@"Software\DalveTro\CuteProxy", true).DeleteValue("Password");
            Assert.Throws<InvalidStateException>(() => registry.ReadRegisteredUser());
        }
    }
}
