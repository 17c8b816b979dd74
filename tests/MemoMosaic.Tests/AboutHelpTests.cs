using System.Linq;
using System.Windows.Controls;
using PhoneHost;
using Xunit;
using static MemoMosaic.Tests.StartTests;

namespace MemoMosaic.Tests
{
    public class AboutHelpTests
    {
        [Fact]
        public void ShareAndContactComposeTheirMail()
        {
            var output = UseConsole();
            Phone.Start();
            Phone.Run("tap About");
            Phone.Run("tap Share");
            Phone.Run("tap Contact");
            // Splitting on '\n' leaves any '\r' at the line ends, which the StartsWith and
            // Contains checks below do not notice.
            string[] mails = output.ToString().Split('\n').Where(line => line.StartsWith("[e-mail]")).ToArray();
            Assert.Equal(2, mails.Length);
            Assert.Contains("Subject: Cost per KM | Body: Dear friends, I am now using the Cost per KM", mails[0]);
            // An empty or unset Subject concatenates as nothing, hence the two spaces after
            // "Subject:".
            Assert.StartsWith("[e-mail] To: support@studio.example | Subject:  | Body: ", mails[1]);
        }

        [Fact]
        public void ALinkOpensItsAddressAndBackReturnsToTheMenu()
        {
            var output = UseConsole();
            Phone.Start();
            Phone.Run("tap About");
            Phone.Run("tap YouTube");
            Assert.Contains("[browser] http://www.youtube.com/user/studio", output.ToString());
            // This taps a button on the About page named or labelled Back; the phone's Back key
            // would be the "back" command.
            Phone.Run("tap Back");
            Assert.IsType<MainPage>(Phone.CurrentPage);
        }

        [Fact]
        public void HelpTellsHowToPlayAndReturnGoesBack()
        {
            UseConsole();
            Phone.Start();
            Phone.Run("tap Help");
            var panel = (Panel)Phone.CurrentPage.FindName("ContentPanel");
            Assert.Contains("every tile in its row and its column moves one colour on", panel.Children.OfType<TextBlock>().Single().Text);
            Phone.Run("tap Return");
            Assert.IsType<MainPage>(Phone.CurrentPage);
        }
    }
}
