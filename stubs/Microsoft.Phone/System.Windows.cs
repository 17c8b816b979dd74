// Stand-in for Silverlight's System.Windows on the phone: the application object, the element
// base classes and the message box, with only the members that MemoMosaic and its XAML use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        internal static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>The phone's part: an exception that left the app's code.</summary>
        public void RaiseUnhandledException(Exception exception)
        {
            UnhandledException?.Invoke(this, new ApplicationUnhandledExceptionEventArgs(exception));
        }

        /// <summary>
        /// Builds the XAML embedded at "/Assembly;component/File.xaml" onto the component: the root
        /// element's attributes apply to the component, its child elements become new objects.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            Build(ReadXaml(Assembly.Load(parts[0]), parts[1]), component, component);
        }

        internal static XElement ReadXaml(Assembly assembly, string file)
        {
            using (var stream = assembly.GetManifestResourceStream(file))
                return stream == null ? null : XDocument.Load(stream).Root;
        }

        static void Build(XElement element, object target, object root)
        {
            foreach (var attribute in element.Attributes())
            {
                // Namespaces, x:Class and attached properties (Grid.Row, shell:SystemTray.IsVisible)
                if (attribute.IsNamespaceDeclaration || attribute.Name == Xaml + "Class" || attribute.Name.LocalName.Contains('.'))
                    continue;
                string name = attribute.Name == Xaml + "Name" ? "Name" : attribute.Name.LocalName;
                var handled = target.GetType().GetEvent(name);
                if (handled != null)
                {
                    var method = root.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, root, method));
                    continue;
                }
                // Layout attributes that nothing here draws have no property and are skipped.
                var property = target.GetType().GetProperty(name);
                property?.SetValue(target, Convert(attribute.Value, property.PropertyType));
            }
            foreach (var child in element.Elements())
            {
                if (!child.Name.LocalName.Contains('.'))
                    AddChild(target, Create(child, root));
                // Property elements: only lists (ApplicationLifetimeObjects) are filled; Resources
                // and RowDefinitions are read by no code.
                else if (target.GetType().GetProperty(child.Name.LocalName.Split('.')[1])?.GetValue(target) is IList list)
                    foreach (var item in child.Elements())
                        list.Add(Create(item, root));
            }
        }

        static object Create(XElement element, object root)
        {
            string space = element.Name.NamespaceName;
            Type type;
            if (space.StartsWith("clr-namespace:"))
            {
                string[] parts = space.Substring("clr-namespace:".Length).Split(";assembly=");
                type = Assembly.Load(parts[1]).GetType(parts[0] + "." + element.Name.LocalName, true);
            }
            else
            {
                var assembly = typeof(Application).Assembly;
                type = assembly.GetType("System.Windows.Controls." + element.Name.LocalName)
                    ?? assembly.GetType("System.Windows." + element.Name.LocalName, true);
            }
            object created = Activator.CreateInstance(type);
            Build(element, created, root);
            return created;
        }

        static void AddChild(object parent, object child)
        {
            if (parent is Panel panel)
                panel.Children.Add((UIElement)child);
            else if (parent is Border border)
                border.Child = (UIElement)child;
            else if (parent is UserControl control)
                control.Content = (UIElement)child;
            else
                ((ContentControl)parent).Content = child;
        }

        static object Convert(string value, Type type)
        {
            if (type == typeof(Thickness))
            {
                double[] sides = value.Split(',').Select(side => double.Parse(side, CultureInfo.InvariantCulture)).ToArray();
                return sides.Length == 1 ? new Thickness(sides[0]) : new Thickness(sides[0], sides[1], sides[2], sides[3]);
            }
            if (type.IsEnum)
                return Enum.Parse(type, value);
            return type == typeof(object) ? value : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// There is no Handled property here, unlike Silverlight's arguments, where a handler sets
    /// Handled to keep the app running.
    /// </summary>
    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            ExceptionObject = exception;
        }

        public Exception ExceptionObject { get; }
    }

    public class UIElement
    {
        public double Opacity { get; set; } = 1;

        /// <summary>The elements inside this one, for FindName and for the phone's display.</summary>
        public virtual IEnumerable<UIElement> VisualChildren => Enumerable.Empty<UIElement>();
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// Width and Height start at 0 here; Silverlight's start at NaN, which means the element
        /// sizes to its content.
        /// </summary>
        public double Width { get; set; }

        public double Height { get; set; }

        public Thickness Margin { get; set; }

        public object FindName(string name)
        {
            if (Name == name)
                return this;
            return VisualChildren.OfType<FrameworkElement>().Select(child => child.FindName(name)).FirstOrDefault(found => found != null);
        }
    }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; }

        public double Top { get; }

        public double Right { get; }

        public double Bottom { get; }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public enum MessageBoxResult
    {
        OK = 1,
        Cancel = 2
    }

    /// <summary>The phone's message box, on the console: the user answers on standard input.</summary>
    public static class MessageBox
    {
        /// <summary>
        /// Returns OK at once without reading any input, while the phone's box waits until the user
        /// dismisses it.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.WriteLine("[message] " + messageBoxText);
            return MessageBoxResult.OK;
        }

        /// <summary>
        /// The button argument is ignored: ok and cancel are always both offered, and any reply but
        /// ok, including the end of input, gives Cancel, whereas MessageBoxButton.OK on the phone
        /// shows a box with only OK.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("[" + caption + "] " + messageBoxText + " (ok/cancel)");
            string answer = Console.ReadLine();
            return string.Equals(answer?.Trim(), "ok", StringComparison.OrdinalIgnoreCase) ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}
