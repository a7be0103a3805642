/*
 * Lets the user stop background audio by tapping a hub tile, and pin or unpin a start-screen tile
 * that opens the stop page. The pin button's action and label both depend on whether any active
 * tile's navigation URI contains the stop page path, and the label is recomputed after each toggle
 * and on every navigation to this page.
 */
using System;
using System.Linq;
using System.IO.IsolatedStorage;
using Microsoft.Phone.BackgroundAudio;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace StopMusic
{
    public partial class MainPage : PhoneApplicationPage
    {
        const string StopPageUri = "/StopPage.xaml";

        public MainPage()
        {
            InitializeComponent();
        }

        private void HubTileTap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            App.StopMusic();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            SetPinButtonText();
        }

        private void PinButtonTap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // A tile counts as pinned when its URI merely contains the path, so a URI with extra
            // query text still matches.
            var displayedTile = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString().Contains(StopPageUri));
            if (displayedTile == null)
            {
                var standardTile = new StandardTileData
                {
                    BackgroundImage = new Uri("Background.png", UriKind.Relative),
                    Title = "Stop Music!"
                };

                ShellTile.Create(new Uri(StopPageUri, UriKind.Relative), standardTile);
            }
            else
            {
                displayedTile.Delete();
            }

            SetPinButtonText();
        }

        private void SetPinButtonText()
        {
            var displayedTile = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.ToString().Contains(StopPageUri));
            PinButton.Text = displayedTile == null ? "Pin" : "Unpin";
        }
    }
}
