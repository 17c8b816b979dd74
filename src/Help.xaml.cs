/*
 * Shows the help page, whose only code-behind action is a return button that goes back to the
 * previous page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace MemoMosaic
{
    public partial class Help : PhoneApplicationPage
    {
        public Help()
        {
            InitializeComponent();          
        }

        private void btn_Return_Click(object sender, RoutedEventArgs e)
        {
            //触发后退事件

            NavigationService.GoBack();
        }
   
    }
}
