/*
 * Handles the OK action of a registration dialog: it checks the username and password locally,
 * then asks the user service to validate the account remotely with an MD5 hash of the password.
 * Each failure shows a matching modal message or warning window and returns without changing
 * anything. Only when every check passes does it store the user in the shared global object, write
 * it through the registry service and set the view's DialogResult to OK. Start must be called with
 * the view before ProcessOk reaches that last step.
 */
using CuteProxyClient.DTO;
using CuteProxyClient.Service;
using Common.Logging;
using CuteProxyClient.Util;
using System.Windows.Forms;
using CuteProxyClient.View.Impl.MessageView;
using CuteProxyClient.View.Impl.WarningView;
using CuteProxyClient.View.Impl.SignInView;

namespace CuteProxyClient.Presenter
{
    public class RegistrationViewPresenter
    {
        /// <summary>
        /// The services and the shared global object arrive through the constructor and are never
        /// replaced; only the view is set later, by Start.
        /// </summary>
        private readonly IFieldValidationService _fieldValidationService;
        private readonly IUserService _userService;
        private readonly IRegistryService _registryService;

        private CuteProxyClient.View.IRegistrationView _registrationView;
        private readonly GlobalObject _globalObject;

        /// <summary>
        /// Stores the collaborators without using them, so construction has no side effects;
        /// nothing is checked for null here.
        /// </summary>
        public RegistrationViewPresenter(
            IFieldValidationService fieldValidationService,
            IUserService userService,
            IRegistryService registryService,
            GlobalObject globalObject)
        {
            this._fieldValidationService = fieldValidationService;
            this._userService = userService;
            this._globalObject = globalObject;
            this._registryService = registryService;
        }

        /// <summary>
        /// Binds the view this presenter reports back to; ProcessOk uses it only on success, so
        /// skipping this call fails there with a NullReferenceException rather than earlier.
        /// </summary>
        public void Start(CuteProxyClient.View.IRegistrationView registrationView)
        {
            _registrationView = registrationView;
        }

        public void ProcessOk(string username,string password)
        {
            //validate fields
            FieldValidationResult usernameValidationResult = _fieldValidationService.validateUsername(username);
            // Each handled result shows its dialog modally, disposes it through using, and
            // returns. Any result not listed, including a passing one, drops through to the
            // password check.
            switch (usernameValidationResult)
            {
                case FieldValidationResult.FIELD_EMPTY:
                    {
                        using (Form messageView = new UsernameIsEmptyMessageView())
                            messageView.ShowDialog();
                        return;
                    }
                case FieldValidationResult.FIELD_TOOLONG:
                    {
                        using (Form messageView = new UsernameIsTooLongMessageView())
                            messageView.ShowDialog();
                        return;
                    }
                case FieldValidationResult.FIELD_EMAIL_FORMAT:
                    {
                        using (Form messageView = new EmailFormatIncorrectMessageView())
                            messageView.ShowDialog();
                        return;
                    }
            }

            // validate password
            FieldValidationResult passwordValidationResult = _fieldValidationService.validatePassword(password);
            // Follows the same pattern as the username check: one dialog per listed failure, and
            // any other result goes on to the remote check, so the service is contacted only after
            // both fields pass these local tests.
            switch (passwordValidationResult)
            {
                case FieldValidationResult.FIELD_EMPTY:
                    {
                        using (Form messageView = new PasswordIsEmptyMessageView())
                            messageView.ShowDialog();
                        return;
                    }
                case FieldValidationResult.FIELD_TOOSHORT:
                    {
                        using (Form messageView = new PasswordIsTooShortMessageView())
                            messageView.ShowDialog();
                        return;
                    }
                case FieldValidationResult.FIELD_TOOLONG:
                    {
                        using (Form messageView = new PasswordIsTooLongMessageView())
                            messageView.ShowDialog();
                        return;
                    }
                case FieldValidationResult.FIELD_CONTAIN_SPECIAL_CHARS:
                    {
                        using (Form messageView = new PasswordContainSpecialCharsMessageView())
                            messageView.ShowDialog();
                        return;
                    }
            }

            /**
             * validate user information by calling webservice
             */
            UserInfo userInfo = new UserInfo(username, Md5Util.CalculateMd5(password));
            // The password is hashed with Md5Util before it goes into UserInfo, so the plain text
            // is not kept in the object that is later stored globally and in the registry. The
            // call returns its result directly, so the dialog waits for the service to answer.
            UserValidationResult userValidationResult = _userService.ValidateRegisterUser(userInfo);
            switch (userValidationResult)
            {
                case CuteProxyClient.Service.UserValidationResult.RESULT_USER_NOT_REGISTER:
                    {
                        using (Form messageView = new UserNotRegisteredMessageView())
                            messageView.ShowDialog();
                        return;
                    }
                case CuteProxyClient.Service.UserValidationResult.RESULT_USER_NOT_ACTIVATED:
                    {
                        using (Form messageView = new UserNotActivatedMessageView())
                            messageView.ShowDialog();
                        return;
                    }
                case CuteProxyClient.Service.UserValidationResult.RESULT_USER_PASSWORD_NOT_MATCH:
                    {
                        using (Form messageView = new UsernamePasswordNotMatchWarningView())
                            messageView.ShowDialog();
                        return;
                    }
                case CuteProxyClient.Service.UserValidationResult.RESULT_NOT_SUBSCRIBE_SERVICE:
                    {
                        using (Form messageView = new ServiceNotSubscribedMessageView())
                            messageView.ShowDialog();
                        return;
                    }
                case CuteProxyClient.Service.UserValidationResult.RESULT_SUBSCRIBED_SERVICE_EXPIRE:
                    {
                        using (Form messageView = new ServiceSubscriptionExpireWarningView())
                            messageView.ShowDialog();
                        return;
                    }
                // Both database failure results share one warning window.
                case CuteProxyClient.Service.UserValidationResult.RESULT_SERVER_MYSQL_CANNOT_CONNECT:
                case CuteProxyClient.Service.UserValidationResult.RESULT_SERVER_MYSQL_UNKNOWN_ERROR:
                    {
                        using (Form messageView = new RPCServerMySQLErrorWarningView())
                            messageView.ShowDialog();
                        return;
                    }
            }
            // Reached only when no case above returned. The global object is updated before the
            // registry write, so if that write throws, the in-memory user is already set but the
            // view is never given OK.
            _globalObject.UserInfo = userInfo;
            _registryService.WriteRegisteredUser(userInfo);
            // Set last, so the view sees OK only after both the global copy and the registry copy
            // have been written.
            _registrationView.DialogResult = DialogResult.OK;
        }
    }
}
