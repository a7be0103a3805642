// Stand-in for Microsoft.Phone: the page frame, the Start screen's tiles and the background audio player.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Navigation;
using System.Xml.Linq;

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

        public void Navigate(Uri source)
        {
            var xaml = XElement.Load(Application.ContentPath(source.OriginalString));
            var type = Application.Current.GetType().Assembly.GetType((string)xaml.Attribute(Application.X + "Class"));
            Content = (PhoneApplicationPage)Activator.CreateInstance(type);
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
        Unknown
    }

    public sealed class BackgroundAudioPlayer
    {
        public static BackgroundAudioPlayer Instance { get; } = new BackgroundAudioPlayer();

        public PlayState PlayerState { get; private set; }

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
