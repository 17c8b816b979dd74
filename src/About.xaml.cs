/*
 * Code-behind for an information page whose buttons each hand the user off to a system task:
 * EmailComposeTask to share or to contact support, WebBrowserTask to open external web pages, plus
 * a back button. No state is kept between clicks. Every handler builds a new task object, fills in
 * its fields and calls Show, which leaves the app for the system email or browser screen.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace MemoMosaic
{
    public partial class About : PhoneApplicationPage
    {
        public About()
        {
            InitializeComponent();
        }

        //share
        private void ShareThis_Click(object sender, RoutedEventArgs e)
        {
            // Only Subject and Body are set and the recipient is left empty, so the user chooses
            // who receives the shared message.
            EmailComposeTask ect = new EmailComposeTask();
            ect.Subject = "Cost per KM";
            ect.Body = "Dear friends, I am now using the Cost per KM, it is very useful. you can: http://www.studio.example looking to play it Studio shop or search for ";
            ect.Show();
        }
        //review
        private void CommentUs_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserTask webBrowserTask = new WebBrowserTask();
            webBrowserTask.URL = "http://www.studio.example";
            webBrowserTask.Show();
        }

        //More apps
        private void MoreRALTADOR_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserTask webBrowserTask = new WebBrowserTask();
            webBrowserTask.URL = "http://www.studio.example";
            webBrowserTask.Show();
        }


        /// <summary>
        /// Opens a new email with only the To field filled in, for contacting support; the user
        /// writes the subject and body.
        /// </summary>
        private void csmmmooo_Click(object sender, RoutedEventArgs e)
        {
            EmailComposeTask ect = new EmailComposeTask();
            ect.To = "support@studio.example";
            ect.Show();
        }

        private void immmooo_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserTask webBrowserTask = new WebBrowserTask();
            webBrowserTask.URL = "http://www.studio.example";
            webBrowserTask.Show();
        }
        /// <summary>
        /// button1 to button5 each open a different external page in the browser; only the URL
        /// differs between them.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserTask webBrowserTask = new WebBrowserTask();
            webBrowserTask.URL = "http://www.flickr.com/photos/studio/";
            webBrowserTask.Show();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserTask webBrowserTask = new WebBrowserTask();
            webBrowserTask.URL = "http://feeds.feedburner.com/studio";
            webBrowserTask.Show();
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserTask webBrowserTask = new WebBrowserTask();
            webBrowserTask.URL = "http://www.youtube.com/user/studio";
            webBrowserTask.Show();
        }

        private void button4_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserTask webBrowserTask = new WebBrowserTask();
            webBrowserTask.URL = "http://www.facebook.com/pages/Studio/10000000000";
            webBrowserTask.Show();
        }

        private void button5_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserTask webBrowserTask = new WebBrowserTask();
            webBrowserTask.URL = "http://www.twitter.com/studio";
            webBrowserTask.Show();
        }

        /// <summary>
        /// Returns to whichever page opened this one, taken from the navigation back stack.
        /// </summary>
        private void back_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }
    }
}
