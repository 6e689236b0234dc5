namespace CuteProxyClient.DTO
{
    /// <summary>
    /// The signed-in user: the e-mail used as username and the MD5 of the password.
    /// </summary>
    public class UserInfo
    {
        private string username;
        private string password;

        public string Username
        {
            get { return username; }
        }

        public string Password
        {
            get { return password; }
        }

        public UserInfo(string username, string password)
        {
            this.username = username;
            this.password = password;
        }
    }
}
