/*
 * Note dialog saying the entry is not an e-mail address; OK answers DialogResult.OK.
 */
namespace CuteProxyClient.View.Impl.MessageView
{
    public class EmailFormatIncorrectMessageView : BaseMessageView
    {
        public EmailFormatIncorrectMessageView()
            : base("E-mail Format Is Incorrect", "Note",
                "This is not an e-mail address.\nPlease enter it again, in the form name@example.com.")
        {
        }
    }
}
