using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using Microsoft.Phone.Shell;
using Phone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StopMusic.Tests
{
    public class AppTests
    {
        [Fact]
        public void LaunchOpensStartPageAndCopiesSilenceOnce()
        {
            using var storage = IsolatedStorageFile.GetUserStoreForApplication();
            storage.DeleteFile("silence.mp3");
            Program.Start("/");
            Assert.Equal(new[] { "stop music", "Stop Music!", "Pin" }, Program.Texts());
            Assert.Same(((App)Application.Current).RootFrame, Application.Current.RootVisual);
            var copy = new MemoryStream();
            using (var file = storage.OpenFile("silence.mp3", FileMode.Open))
            {
                file.CopyTo(copy);
            }

            Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "silence.mp3")), copy.ToArray());
            var written = storage.GetLastWriteTime("silence.mp3");
            Program.Start("/");
            Assert.Equal(written, storage.GetLastWriteTime("silence.mp3"));
        }

        [Fact]
        public void PinAddsStopPageTileAndUnpinRemovesIt()
        {
            Program.Start("/");
            Program.Tap("Pin");
            var data = (StandardTileData)ShellTile.ActiveTiles.Single(x => x.NavigationUri.OriginalString == "/StopPage.xaml").Data;
            Assert.Equal("Stop Music!", data.Title);
            Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, data.BackgroundImage.OriginalString)));
            Assert.Equal("Unpin", Program.Texts().Last());
            Program.Start("/");
            Assert.Equal("Unpin", Program.Texts().Last());
            Program.Tap("Unpin");
            Assert.Equal("/", ShellTile.ActiveTiles.Single().NavigationUri.OriginalString);
            Assert.Equal("Pin", Program.Texts().Last());
        }
    }
}
