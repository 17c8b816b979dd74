/*
 * Menu page where each button navigates to another page by its relative XAML URI: three difficulty
 * pages, About and Help. Each navigation pushes this page onto the back stack, so every page
 * opened from here can return with GoBack.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace MemoMosaic
{
    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private void btn_Easy_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/EasyPage.xaml", UriKind.Relative));
        }

        private void btn_Normal_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/NormalPage.xaml", UriKind.Relative));
        }

        private void btn_Hard_Click(object sender, RoutedEventArgs e)
        {
            // HardPage's OnNavigatedTo finds this menu as the newest back entry and removes
            // nothing, so leaving the game comes back here.
            NavigationService.Navigate(new Uri("/HardPage.xaml", UriKind.Relative));
        }

        private void btn_About_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }

        private void btn_Help_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Help.xaml", UriKind.Relative));
        }
    }
}
