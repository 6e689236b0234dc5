/*
 * Note dialog asking for the account e-mail, which is the username; OK answers DialogResult.OK.
 */
namespace CuteProxyClient.View.Impl.MessageView
{
    public class UsernameIsEmptyMessageView : BaseMessageView
    {
        public UsernameIsEmptyMessageView()
            : base("E-mail Is Empty", "Note",
                "Please enter the e-mail address of your CuteProxy account.\nIt is your username.")
        {
        }
    }
}
