/*
 * Note dialog saying the account is not activated yet; OK answers DialogResult.OK.
 */
namespace CuteProxyClient.View.Impl.MessageView
{
    public class UserNotActivatedMessageView : BaseMessageView
    {
        public UserNotActivatedMessageView()
            : base("Account Has Not Been Activated", "Note",
                "Your account has not been activated yet.\nPlease follow the link in the activation e-mail first.")
        {
        }
    }
}
