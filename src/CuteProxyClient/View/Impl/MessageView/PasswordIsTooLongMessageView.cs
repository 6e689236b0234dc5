/*
 * Note dialog saying the password exceeds 50 characters; OK answers DialogResult.OK.
 */
namespace CuteProxyClient.View.Impl.MessageView
{
    public class PasswordIsTooLongMessageView : BaseMessageView
    {
        public PasswordIsTooLongMessageView()
            : base("Password Is Too Long", "Note",
                "The password is longer than 50 characters.\nPlease check it and enter it again.")
        {
        }
    }
}
