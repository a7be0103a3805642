/*
 * Stops background audio each time this page is navigated to, for example when it is opened from
 * the start tile that MainPage pins.
 */
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace StopMusic
{
    public partial class StopPage : PhoneApplicationPage
    {
        public StopPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            App.StopMusic();
        }
    }
}
