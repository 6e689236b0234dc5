/*
 * Note dialog saying a password may hold only letters and digits; OK answers DialogResult.OK.
 */
namespace CuteProxyClient.View.Impl.MessageView
{
    public class PasswordContainSpecialCharsMessageView : BaseMessageView
    {
        public PasswordContainSpecialCharsMessageView()
            : base("Password Contains Special Characters", "Note",
                "A password holds only letters and digits.\nPlease check it and enter it again.")
        {
        }
    }
}
