/*
 * Note dialog saying the e-mail address exceeds 50 characters; OK answers DialogResult.OK.
 */
namespace CuteProxyClient.View.Impl.MessageView
{
    public class UsernameIsTooLongMessageView : BaseMessageView
    {
        public UsernameIsTooLongMessageView()
            : base("E-mail Is Too Long", "Note",
                "The e-mail address is longer than 50 characters.\nPlease enter the e-mail address of your account.")
        {
        }
    }
}
