/*
 * Note dialog asking for the account password; OK answers DialogResult.OK.
 */
namespace CuteProxyClient.View.Impl.MessageView
{
    public class PasswordIsEmptyMessageView : BaseMessageView
    {
        public PasswordIsEmptyMessageView()
            : base("Password Is Empty", "Note",
                "Please enter the password of your CuteProxy account.")
        {
        }
    }
}
