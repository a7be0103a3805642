// Stand-in for the phone's Silverlight runtime and Microsoft.Phone library: nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Resources;
using System.Xml.Linq;

[assembly: InternalsVisibleTo("Phone")]
[assembly: InternalsVisibleTo("StopMusic.Tests")]

namespace System.Windows
{
    public class Application
    {
        public Application() => Current = this;

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Reads a loose file beside the program instead of a packaged resource, and gives null
        /// when it is absent.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            var path = ContentPath(uriResource.OriginalString);
            return File.Exists(path) ? new StreamResourceInfo(File.OpenRead(path)) : null;
        }

        internal static string ContentPath(string path) => Path.Combine(AppContext.BaseDirectory, path.TrimStart('/'));

        internal static XElement Manifest() => XElement.Load(ContentPath("Properties/WMAppManifest.xml"));
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public class UIElement
    {
        public UIElement Parent;
        public readonly List<UIElement> Children = new List<UIElement>();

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

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : UIElement
    {
        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }
    }

    public class PhoneApplicationFrame : UIElement
    {
        internal PhoneApplicationPage Content;

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Navigation is synchronous here: the page XAML only names the x:Class to create, no back
        /// stack is kept and NavigationFailed is never raised, so errors throw out of Navigate.
        /// </summary>
        public void Navigate(Uri source)
        {
            var xaml = XElement.Load(Application.ContentPath(source.OriginalString));
            var type = (string)xaml.Attribute((XNamespace)"http://schemas.microsoft.com/winfx/2006/xaml" + "Class");
            Content = (PhoneApplicationPage)Activator.CreateInstance(Application.Current.GetType().Assembly.GetType(type));
            Content.OnNavigatedTo(new NavigationEventArgs());
            Navigated?.Invoke(this, new NavigationEventArgs());
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class ShellTile
    {
        private static readonly List<ShellTile> Tiles = new List<ShellTile> { new ShellTile { NavigationUri = new Uri("/", UriKind.Relative) } };

        public static IEnumerable<ShellTile> ActiveTiles => Tiles;

        public Uri NavigationUri { get; private set; }

        internal ShellTileData Data { get; private set; }

        /// <summary>
        /// Duplicates are allowed here, whereas the phone throws when a tile with that URI already
        /// exists.
        /// </summary>
        public static void Create(Uri navigationUri, ShellTileData initialData) => Tiles.Add(new ShellTile { NavigationUri = navigationUri, Data = initialData });

        public void Delete() => Tiles.Remove(this);
    }

    public abstract class ShellTileData
    {
        public string Title { get; set; }
    }

    public class StandardTileData : ShellTileData
    {
        public Uri BackgroundImage { get; set; }
    }
}

namespace Microsoft.Phone.BackgroundAudio
{
    public enum PlayState
    {
        Unknown,
        Stopped,
        Playing
    }

    public enum UserAction
    {
        Play
    }

    public class AudioTrack
    {
        public AudioTrack(Uri source, string title, string artist, string album, Uri albumArt) => Source = source;

        public Uri Source { get; private set; }
    }

    public abstract class AudioPlayerAgent
    {
        protected internal virtual void OnUserAction(BackgroundAudioPlayer player, AudioTrack track, UserAction action, object param)
        {
        }

        protected void NotifyComplete()
        {
        }
    }

    public sealed class BackgroundAudioPlayer
    {
        public static BackgroundAudioPlayer Instance { get; } = new BackgroundAudioPlayer();

        public AudioTrack Track { get; set; }

        public PlayState PlayerState { get; private set; }

        public void Play()
        {
            // Without a track, the manifest's agent runs at once in this process rather than as a
            // separate background process. With a track, only the file's presence in isolated
            // storage is checked and nothing plays.
            if (Track == null)
            {
                var agent = Application.Manifest().Descendants("BackgroundServiceAgent").Single(x => (string)x.Attribute("Specifier") == "AudioPlayerAgent");
                var type = Assembly.Load((string)agent.Attribute("Source")).GetType((string)agent.Attribute("Type"));
                ((AudioPlayerAgent)Activator.CreateInstance(type)).OnUserAction(this, Track, UserAction.Play, null);
                return;
            }

            using (var storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                storage.OpenFile(Track.Source.OriginalString, FileMode.Open).Dispose();
            }

            PlayerState = PlayState.Playing;
        }

        public void Stop() => PlayerState = PlayState.Stopped;
    }
}
