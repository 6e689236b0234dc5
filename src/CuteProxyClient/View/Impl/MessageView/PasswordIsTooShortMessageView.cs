/*
 * Note dialog saying the password has fewer than 6 characters; OK answers DialogResult.OK.
 */
namespace CuteProxyClient.View.Impl.MessageView
{
    public class PasswordIsTooShortMessageView : BaseMessageView
    {
        public PasswordIsTooShortMessageView()
            : base("Password Is Too Short", "Note",
                "The password has fewer than 6 characters.\nPlease check it and enter it again.")
        {
        }
    }
}
