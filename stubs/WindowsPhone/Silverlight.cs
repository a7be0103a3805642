// Stand-in for the phone's Silverlight runtime: builds each page from its XAML, in a tree of elements; nothing is drawn.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using System.Xml.Linq;

[assembly: InternalsVisibleTo("Phone")]
[assembly: InternalsVisibleTo("StopMusic.Tests")]

namespace System.Windows
{
    public class Application
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public Application() => Current = this;

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            var path = ContentPath(uriResource.OriginalString);
            return File.Exists(path) ? new StreamResourceInfo(File.OpenRead(path)) : null;
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            foreach (var xaml in XElement.Load(ContentPath(resourceLocator.OriginalString)).Elements())
            {
                Build(component, xaml, component as UIElement);
            }
        }

        internal static string ContentPath(string path) => Path.Combine(AppContext.BaseDirectory, path.TrimStart('/'));

        internal static XElement Manifest() => XElement.Load(ContentPath("Properties/WMAppManifest.xml"));

        private static void Build(object component, XElement xaml, UIElement parent)
        {
            var type = typeof(UIElement).Assembly.GetType("System.Windows.Controls." + xaml.Name.LocalName);
            if (type != null)
            {
                var element = (UIElement)Activator.CreateInstance(type);
                element.Parent = parent;
                parent.Children.Add(element);
                parent = element;
                var name = (string)xaml.Attribute(X + "Name");
                var tap = (string)xaml.Attribute("Tap");
                if (name != null)
                {
                    component.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, element);
                }

                if (tap != null)
                {
                    element.Tap += (EventHandler<GestureEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<GestureEventArgs>), component, tap);
                }

                if (element is TextBlock text)
                {
                    text.Text = (string)xaml.Attribute("Text");
                }
            }

            foreach (var child in xaml.Elements())
            {
                Build(component, child, parent);
            }
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public class UIElement
    {
        internal UIElement Parent;
        internal readonly List<UIElement> Children = new List<UIElement>();

        public event EventHandler<GestureEventArgs> Tap;

        internal void RaiseTap()
        {
            var e = new GestureEventArgs();
            for (var element = this; element != null; element = element.Parent)
            {
                element.Tap?.Invoke(element, e);
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class Grid : UIElement
    {
    }

    public class StackPanel : UIElement
    {
    }

    public class Border : UIElement
    {
    }

    public class TextBlock : UIElement
    {
        public string Text { get; set; }
    }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream) => Stream = stream;

        public Stream Stream { get; private set; }
    }
}
