/*
 * Note dialog saying no account uses this e-mail address; OK answers DialogResult.OK.
 */
namespace CuteProxyClient.View.Impl.MessageView
{
    public class UserNotRegisteredMessageView : BaseMessageView
    {
        public UserNotRegisteredMessageView()
            : base("User Has Not Registered", "Note",
                "No CuteProxy account is registered with this e-mail address.\nPlease register first, or check the address.")
        {
        }
    }
}
