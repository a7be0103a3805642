// Stand-in for the phone: starts the app from its Start tiles and taps its pages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.BackgroundAudio;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Phone
{
    public static class Program
    {
        public static void Main()
        {
            Start("/");
            Show();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.StartsWith("tap "))
                {
                    Tap(line.Substring(4));
                }
                else if (!line.StartsWith("tile "))
                {
                    Console.WriteLine("commands: tap TEXT, tile URI");
                }
                else if (!Start(line.Substring(5)))
                {
                    Console.WriteLine("no tile on Start opens " + line.Substring(5));
                }

                Show();
            }
        }

        public static bool Start(string uri)
        {
            if (!ShellTile.ActiveTiles.Any(x => x.NavigationUri.OriginalString == uri))
            {
                return false;
            }

            var page = uri == "/" ? (string)Application.Manifest().Descendants("DefaultTask").Single().Attribute("NavigationPage") : uri;
            new StopMusic.App().RootFrame.Navigate(new Uri(page, UriKind.Relative));
            return true;
        }

        public static IEnumerable<string> Texts() => TextBlocks().Select(x => x.Text);

        /// <summary>
        /// Only the first TextBlock with exactly this text, then its Parent chain, gets Tap. A real
        /// touch picks the element under the finger, while here text that is not on the page does
        /// nothing.
        /// </summary>
        public static void Tap(string text) => TextBlocks().FirstOrDefault(x => x.Text == text)?.RaiseTap();

        private static IEnumerable<TextBlock> TextBlocks() => Elements(((PhoneApplicationFrame)Application.Current.RootVisual).Content).OfType<TextBlock>();

        private static IEnumerable<UIElement> Elements(UIElement element) => element.Children.SelectMany(Elements).Prepend(element);

        private static void Show()
        {
            var player = BackgroundAudioPlayer.Instance;
            Console.WriteLine("page: " + string.Join(" | ", Texts()));
            Console.WriteLine("tiles: " + string.Join(" ", ShellTile.ActiveTiles.Select(x => x.NavigationUri)));
            Console.WriteLine("audio: " + player.PlayerState + " " + player.Track?.Source);
        }
    }
}
