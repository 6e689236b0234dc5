using CuteProxyClient.DTO;
using CuteProxyClient.Service.Exception;
using CuteProxyClient.View.Impl.WarningView;
using System;

namespace CuteProxyClient.Service.Impl.ThreadWrapper
{
    /// <summary>
    /// Class that help to validate if the user is valid, 
    /// read more document on UserServiceImpl.ValidateRegisterUser
    /// </summary>
    public class UserServiceWrapper
    {
        private UserValidationResult _userValidationResult;

        private UserInfo _userInfo;

        private IUserService _userService;

        private Common.Logging.ILog _logger;

        public UserServiceWrapper(IUserService userService, UserInfo userInfo)
        {
            _userService = userService;
            _userInfo = userInfo;
            this._logger = Common.Logging.LogManager.GetLogger(this.GetType());
        }

        public UserValidationResult ValidationResult
        {
            get { return _userValidationResult; }
        }

        /// <summary>
        /// Callers read ValidationResult afterwards. If the RPC fails, the subscription is not
        /// confirmed: it is RESULT_NOT_SUBSCRIBE_SERVICE, with no further dialog.
        /// </summary>
        public void validate()
        {
            Console.WriteLine("HEHE");

            // A missing user is a programming error, so it is thrown to the caller rather than
            // shown as a dialog.
            if (_userInfo == null)
            {
                throw new InvalidOperationException("_userInfo should be set before calling this method!");
            }

            try
            {
                _userValidationResult = _userService.ValidateRegisterUser(_userInfo);
                Console.WriteLine("Wrapper result: " + _userValidationResult);
            }
            catch (RPCException exception)
            {
                _logger.Fatal("RPC exception occur when validating user", exception);
                _userValidationResult = UserValidationResult.RESULT_NOT_SUBSCRIBE_SERVICE;
                //show message and exit
                RPCExceptionWarningView warningView = new RPCExceptionWarningView();
                warningView.ShowDialog();
                // The caller ends the program on this result; Application.Exit from this thread
                // would close the caller's windows under it, and hangs under Mono.
            }
        }
    }
}
