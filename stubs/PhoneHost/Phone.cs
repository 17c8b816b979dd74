// Stand-in for the phone itself: it starts MemoMosaic as the phone does, shows the current page as
// text and takes the user's taps and Back key from standard input (tap X, back, quit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using MemoMosaic;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhoneHost
{
    public static class Phone
    {
        /// <summary>Creates App, raises Launching and opens the manifest's default page.</summary>
        public static App Start()
        {
            var app = new App();
            Service.RaiseLaunching();
            var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"));
            string page = (string)manifest.Descendants("DefaultTask").Single().Attribute("NavigationPage");
            app.RootFrame.Navigate(new Uri("/" + page, UriKind.Relative));
            return app;
        }

        static PhoneApplicationService Service => Application.Current.ApplicationLifetimeObjects.OfType<PhoneApplicationService>().Single();

        static Frame Frame => (Frame)Application.Current.RootVisual;

        public static PhoneApplicationPage CurrentPage => (PhoneApplicationPage)Frame.Content;

        /// <summary>Carries out one command of the user's; false once the app has closed.</summary>
        public static bool Run(string command)
        {
            if (command.StartsWith("tap "))
            {
                string name = command.Substring(4);
                var button = Elements(CurrentPage, 0).Select(e => e.Element).OfType<Button>()
                    .FirstOrDefault(b => b.Name == name || name.Equals(b.Content));
                if (button == null)
                    Console.WriteLine("No button " + name + " on this page.");
                else
                    button.Tap();
                return true;
            }
            if (command == "back")
            {
                if (!CurrentPage.PressBackKey())
                    return true;
                if (Frame.CanGoBack)
                {
                    Frame.GoBack();
                    return true;
                }
            }
            else if (command != "quit")
            {
                Console.WriteLine("Commands: tap X (a button's name or text), back, quit");
                return true;
            }
            Service.RaiseClosing();
            return false;
        }

        static IEnumerable<(UIElement Element, int Depth)> Elements(UIElement element, int depth)
        {
            yield return (element, depth);
            foreach (var child in element.VisualChildren)
                foreach (var inner in Elements(child, depth + 1))
                    yield return inner;
        }

        /// <summary>The current page, an element a line: type, Name, Content or Text, Tag, an image's source.</summary>
        public static void Show()
        {
            foreach (var (element, depth) in Elements(CurrentPage, 0))
            {
                var shown = (FrameworkElement)element;
                string text = (shown as ContentControl)?.Content as string ?? (shown as TextBlock)?.Text;
                var source = (shown as Image)?.Source as BitmapImage;
                var parts = new[]
                {
                    depth == 0 ? shown.GetType().FullName : shown.GetType().Name, shown.Name,
                    text == null ? null : "\"" + text + "\"",
                    shown.Tag == null ? null : "Tag=" + shown.Tag,
                    source == null ? null : "Source=" + source.UriSource.OriginalString
                };
                Console.WriteLine(new string(' ', 2 * depth) + string.Join(" ", parts.Where(part => part != null)));
            }
        }

        static int Main()
        {
            try
            {
                Start();
                do
                    Show();
                while (Run(Console.ReadLine()?.Trim() ?? "quit"));
                return 0;
            }
            catch (Exception e)
            {
                // On the phone, a handler that marks the exception handled lets the app go on;
                // here the app ends and Main returns 1 whatever the handlers do.
                Application.Current?.RaiseUnhandledException(e);
                Console.WriteLine("The app stopped: " + e);
                return 1;
            }
        }
    }
}
