// Stand-in for Silverlight's System.Windows.Controls on the phone: the elements that MemoMosaic's
// pages hold and the frame that navigates between them. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public Thickness BorderThickness { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }

        public override IEnumerable<UIElement> VisualChildren => Content is UIElement child ? new[] { child } : base.VisualChildren;
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        /// <summary>The phone's part: the user taps the button.</summary>
        public void Tap()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }

        public override IEnumerable<UIElement> VisualChildren => Content == null ? base.VisualChildren : new[] { Content };
    }

    public class Page : UserControl
    {
        public NavigationService NavigationService { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }
    }

    public class Border : FrameworkElement
    {
        public Brush Background { get; set; }

        public UIElement Child { get; set; }

        public override IEnumerable<UIElement> VisualChildren => Child == null ? base.VisualChildren : new[] { Child };
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Panel : FrameworkElement
    {
        /// <summary>
        /// Children is a plain List here, where Silverlight's Panel.Children is a
        /// UIElementCollection.
        /// </summary>
        public List<UIElement> Children { get; } = new List<UIElement>();

        public override IEnumerable<UIElement> VisualChildren => Children;
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    /// <summary>
    /// Shows one page at a time. Navigate creates the page class that the XAML at the path names and
    /// keeps the page it leaves on the back stack; GoBack shows that same instance again.
    /// </summary>
    public class Frame : ContentControl
    {
        readonly Stack<JournalEntry> backStack = new Stack<JournalEntry>();

        Uri source;

        internal IEnumerable<JournalEntry> BackStack => backStack;

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool CanGoBack => backStack.Count > 0;

        /// <summary>
        /// Navigation here finishes before this returns, with Navigated and the page's
        /// OnNavigatedTo already run; on the phone, Frame.Navigate only starts a navigation that
        /// completes asynchronously.
        /// </summary>
        public bool Navigate(Uri source)
        {
            var assembly = Application.Current.GetType().Assembly;
            var xaml = Application.ReadXaml(assembly, source.OriginalString.TrimStart('/'));
            if (xaml == null)
            {
                var failed = new NavigationFailedEventArgs(new InvalidOperationException("No page at " + source.OriginalString));
                NavigationFailed?.Invoke(this, failed);
                if (!failed.Handled)
                    throw failed.Exception;
                return false;
            }
            var page = Activator.CreateInstance(assembly.GetType((string)xaml.Attribute(Application.Xaml + "Class"), true));
            if (Content != null)
                backStack.Push(new JournalEntry(this.source, Content));
            Show(source, page);
            return true;
        }

        public void GoBack()
        {
            if (!CanGoBack)
                throw new InvalidOperationException("Nothing to go back to.");
            var entry = backStack.Pop();
            Show(entry.Source, entry.Page);
        }

        internal JournalEntry RemoveBackEntry() => backStack.Pop();

        void Show(Uri source, object page)
        {
            this.source = source;
            Content = page;
            if (page is Page shown)
                shown.NavigationService = new NavigationService(this);
            Navigated?.Invoke(this, new NavigationEventArgs());
            (page as Page)?.OnNavigatedTo(new NavigationEventArgs());
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        readonly Frame frame;

        internal NavigationService(Frame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source) => frame.Navigate(source);

        public void GoBack() => frame.GoBack();

        /// <summary>The pages behind the current one, the most recent first.</summary>
        public IEnumerable<JournalEntry> BackStack => frame.BackStack;

        public JournalEntry RemoveBackEntry() => frame.RemoveBackEntry();
    }

    public class JournalEntry
    {
        internal JournalEntry(Uri source, object page)
        {
            Source = source;
            Page = page;
        }

        public Uri Source { get; }

        internal object Page { get; }
    }

    /// <summary>
    /// These arguments carry nothing here, unlike Silverlight's, which give the Uri and the Content
    /// navigated to.
    /// </summary>
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public bool Handled { get; set; }
    }
}
