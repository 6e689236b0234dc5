/*
 * Warning dialog saying the password does not match the e-mail; OK answers DialogResult.OK.
 */
namespace CuteProxyClient.View.Impl.MessageView
{
    public class UsernamePasswordNotMatchWarningView : BaseMessageView
    {
        public UsernamePasswordNotMatchWarningView()
            : base("E-mail And Password Do Not Match", "Warning",
                "The password does not match this e-mail address.\nPlease check both and sign in again.")
        {
        }
    }
}
