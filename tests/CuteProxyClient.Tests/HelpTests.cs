/*
 * Checks that the build puts the compiled help file beside the test binaries, starting with the
 * CHM "ITSF" signature and holding the subscription-help topic.
 */
using System.IO;
using System.Text;
using Xunit;

namespace CuteProxyClient.Tests
{
    public class HelpTests
    {
        [Fact]
        public void BuildPutsTheHelpFileWithItsTopicBesideTheProgram()
        {
            string chm = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "CuteProxy.chm");
            string content = Encoding.ASCII.GetString(File.ReadAllBytes(chm));
            Assert.StartsWith("ITSF", content);
            Assert.Contains("/Why_Service_Has_Not_Been_Subscribed.htm", content);
        }
    }
}
