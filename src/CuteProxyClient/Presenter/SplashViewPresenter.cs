/*
 * Drives the startup splash screen: it checks for stored credentials, then either runs first-time
 * registration or validates the stored user against the user service. After that it downloads the
 * HTTP, Codeen and online proxy lists into the shared GlobalObject and closes the splash with Ok.
 * Start must be called before DoProcess, because DoProcess reports progress and exits through the
 * stored ISplashView. Each remote call runs on its own worker thread while the UI thread polls
 * Join every 10 ms and pumps Windows messages, so the splash keeps repainting. Subclasses supply
 * the first-run and subscription-expired views through the two factory methods.
 */
using System;
using System.Windows.Forms;
using CuteProxyClient.Service;
using CuteProxyClient.View;
using CuteProxyClient.DTO;
using System.Threading;
using Common.Logging;

namespace CuteProxyClient.Presenter
{
    public abstract class SplashViewPresenter
    {
        private readonly IUserService _userService;
        private readonly IProxyService _proxyService;
        private readonly IRegistryService _registryService;
        private readonly GlobalObject _globalObject;
        private readonly ILog _logger;

        private ISplashView _splashView;

        /// <summary>
        /// These factory hooks let a subclass choose the concrete view types; DoProcess creates a
        /// fresh view each time it needs one.
        /// </summary>
        public abstract IFirstRunView CreateFirstRunView();
        public abstract IServiceSubscriptionExpiredWarningView CreateServiceExpiredWarningView();

        protected SplashViewPresenter(
            IUserService userService,
            IProxyService proxyService,
            IRegistryService registryService,
            GlobalObject globalObject
        )
        {
            this._userService = userService;
            this._proxyService = proxyService;
            this._registryService = registryService;
            this._globalObject = globalObject;
            // GetType() returns the runtime subclass, so log entries are named after the concrete
            // presenter.
            this._logger = LogManager.GetLogger(this.GetType());
        }

        public void Start(ISplashView splashView)
        {
            this._splashView = splashView;
        }


        public void DoProcess()
        {
            // A null result means no username is stored in the registry; a username stored without
            // a password makes the registry service throw instead.
            UserInfo userInfo = _registryService.ReadRegisteredUser();
            
            // if user has not registered
            if (userInfo == null)
            {

                // Any result other than Cancel falls through to the proxy downloads below, which
                // read the user from GlobalObject rather than from this method.
                IFirstRunView firstRunView = this.CreateFirstRunView();
                DialogResult result = firstRunView.ShowView();

                // if user chooses cancel, end the program
                if (result == DialogResult.Cancel)
                {
                    this._logger.Info("User aborts the user registration and program exits");
                    _splashView.Cancel();
                    return;
                }
            }
            else
            {
                this._logger.Info("UserInfo is not null in the registry");
                _splashView.StatusText = "Validating User Information ...";

                UserValidationResult result;
                // Validation repeats while the server reports an expired subscription and the user
                // answers Retry in the warning dialog; any other result, or any other answer,
                // leaves the loop with that result.
                while (true)
                {
                    result = this.ValidateUser(userInfo);
                    this._logger.Info("ValidateUser result is: " + result.ToString());

                    Console.WriteLine("Result: " + result);
                    if (result != UserValidationResult.RESULT_SUBSCRIBED_SERVICE_EXPIRE)
                    {
                        break;
                    }
                    else
                    {
                        IServiceSubscriptionExpiredWarningView view = this.CreateServiceExpiredWarningView();
                        DialogResult dialogResult = view.ShowDialog();
                        if (dialogResult != DialogResult.Retry)
                        {
                            break;
                        }
                    }
                }

                // Only these failures get a specific dialog; other non-success results, such as an
                // expired subscription the user declined to retry, end the program without one.
                if (result == UserValidationResult.RESULT_SERVER_MYSQL_CANNOT_CONNECT
                    || result == UserValidationResult.RESULT_SERVER_MYSQL_UNKNOWN_ERROR)
                {
                    new View.Impl.WarningView.RPCServerMySQLErrorWarningView().ShowDialog();
                }
                else if (result == UserValidationResult.RESULT_USER_NOT_REGISTER)
                {
                    new View.Impl.MessageView.UserNotRegisteredMessageView().ShowDialog();
                }
                else if (result == UserValidationResult.RESULT_USER_NOT_ACTIVATED)
                {
                    new View.Impl.MessageView.UserNotActivatedMessageView().ShowDialog();
                }
                else if (result == UserValidationResult.RESULT_USER_PASSWORD_NOT_MATCH)
                {
                    new View.Impl.MessageView.UsernamePasswordNotMatchWarningView().ShowDialog();
                }

                // Example: RESULT_USER_NOT_ACTIVATED shows its message above and then cancels the
                // splash here; only RESULT_SUCCESS publishes the user to GlobalObject for the
                // downloads.
                if (result != UserValidationResult.RESULT_SUCCESS)
                {
                    _splashView.Cancel();
                    return;
                }
                else
                {
                    _globalObject.UserInfo = userInfo;
                }
            }

            // The three downloads run one after another; the HTTP and Codeen wrappers turn a
            // failed service call into an empty list rather than null.
            _splashView.StatusText = "Download and Parse Http Proxy Xml ...";
            this._globalObject.HttpProxyList = RetrieveHttpProxyList();
            this._logger.Info("Find http proxy: " + this._globalObject.HttpProxyList.Count);

            _splashView.StatusText = "Download and Parse Codeen Proxy Xml ...";
            this._globalObject.CodeenProxyList = RetrieveCodeenProxyList();
            this._logger.Info("Find codeen proxy: " + this._globalObject.CodeenProxyList.Count);

            _splashView.StatusText = "Download and Parse Online Proxy Xml ...";
            this._globalObject.OnlineProxyList = RetrieveOnlineProxyList();
            this._logger.Info("Find online proxy: " + this._globalObject.OnlineProxyList.Count);


            // Reached only after all three lists are stored; every failure path above returns
            // after calling Cancel instead.
            _splashView.Ok();
        }



        /// <summary>
        /// Runs the user-service check on a worker thread through UserServiceWrapper and reads the
        /// wrapper's ValidationResult once the thread has finished.
        /// </summary>
        private UserValidationResult ValidateUser(UserInfo userInfo)
        {
            Service.Impl.ThreadWrapper.UserServiceWrapper userServiceWrapper = new Service.Impl.ThreadWrapper.UserServiceWrapper(
                this._userService, userInfo
            );

            Console.WriteLine(this._userService);
            Thread thread = new Thread(new ThreadStart(userServiceWrapper.validate));
            thread.Start();

            // Join(10) waits at most 10 ms, so the UI thread alternates between pumping window
            // messages and checking whether the worker is done.
            do
            {
                Application.DoEvents();
            } while (!thread.Join(10));

            return userServiceWrapper.ValidationResult;
        }

        /// <summary>
        /// Uses the same thread-and-poll pattern as ValidateUser; the wrapper needs UserInfo set
        /// before RetrieveProxyList runs, and ProxyList is read only after Join returns true.
        /// </summary>
        private System.Collections.ArrayList RetrieveHttpProxyList()
        {
            Service.Impl.ThreadWrapper.HttpProxyServiceWrapper wrapper = new Service.Impl.ThreadWrapper.HttpProxyServiceWrapper(
               this._proxyService
            );
            // The wrapper requires a non-null user here; GlobalObject.UserInfo is set by the
            // validation branch of DoProcess.
            wrapper.UserInfo = this._globalObject.UserInfo;

            Thread thread = new Thread(new ThreadStart(wrapper.RetrieveProxyList));
            thread.Start();
            
            do
            {
                Application.DoEvents();
            } while (!thread.Join(10));

            return wrapper.ProxyList;
        }


        /// <summary>
        /// The Codeen counterpart of RetrieveHttpProxyList; its wrapper maps any service exception,
        /// including RPCException, to an empty list.
        /// </summary>
        private System.Collections.ArrayList RetrieveCodeenProxyList()
        {
            Service.Impl.ThreadWrapper.CodeenProxyServiceWrapper codeenProxySW = new Service.Impl.ThreadWrapper.CodeenProxyServiceWrapper(
               this._proxyService
            );
            codeenProxySW.UserInfo = this._globalObject.UserInfo;

            System.Threading.Thread thread = new System.Threading.Thread(
                new System.Threading.ThreadStart(codeenProxySW.RetrieveProxyList)
            );
            thread.Start();

            do
            {
                System.Windows.Forms.Application.DoEvents();
            } while (!thread.Join(10));

            return codeenProxySW.ProxyList;
        }

        /// <summary>
        /// The online-list counterpart of the two methods above, using OnlineProxyServiceWrapper.
        /// </summary>
        private System.Collections.ArrayList RetrieveOnlineProxyList()
        {
            Service.Impl.ThreadWrapper.OnlineProxyServiceWrapper onlineProxySW = new Service.Impl.ThreadWrapper.OnlineProxyServiceWrapper(
               this._proxyService
            );
            onlineProxySW.UserInfo = this._globalObject.UserInfo;

            System.Threading.Thread thread = new System.Threading.Thread(
                new System.Threading.ThreadStart(onlineProxySW.RetrieveProxyList)
            );
            thread.Start();

            do
            {
                System.Windows.Forms.Application.DoEvents();
            } while (!thread.Join(10));

            return onlineProxySW.ProxyList;
        }
    }
}
