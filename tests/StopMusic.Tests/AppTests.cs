/*
 * xUnit tests drive the app through the stub Program by starting it from tiles and tapping page
 * text, then check page texts, tiles, isolated storage and the audio player. The player and tile
 * list are static, so state carries from one test to the next.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using Microsoft.Phone.BackgroundAudio;
using Microsoft.Phone.Shell;
using Phone;
using Xunit;

namespace StopMusic.Tests
{
    public class AppTests
    {
        [Fact]
        public void LaunchOpensStartPageAndCopiesSilenceOnce()
        {
            using var storage = IsolatedStorageFile.GetUserStoreForApplication();
            // Removing the copy first lets the test see Start write it.
            storage.DeleteFile("silence.mp3");
            Program.Start("/");
            Assert.Equal(new[] { "stop music", "Stop Music!", "Pin" }, Program.Texts());
            Assert.Same(((App)Application.Current).RootFrame, Application.Current.RootVisual);
            using (var file = new BinaryReader(storage.OpenFile("silence.mp3", FileMode.Open)))
            {
                // ReadBytes(1 << 20) reads at most 1,048,576 bytes, so it covers the whole file as
                // long as the file is no larger.
                Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "silence.mp3")), file.ReadBytes(1 << 20));
            }

            // An unchanged write time after a second start shows the copy is skipped when the file
            // already exists.
            var written = storage.GetLastWriteTime("silence.mp3");
            Program.Start("/");
            Assert.Equal(written, storage.GetLastWriteTime("silence.mp3"));
        }

        [Fact]
        public void PinAddsStopPageTileAndUnpinRemovesIt()
        {
            Program.Start("/");
            Program.Tap("Pin");
            // Data is internal and can be read here through InternalsVisibleTo.
            var data = (StandardTileData)ShellTile.ActiveTiles.Single(x => x.NavigationUri.OriginalString == "/StopPage.xaml").Data;
            Assert.Equal("Stop Music!", data.Title);
            Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, data.BackgroundImage.OriginalString)));
            Assert.Equal("Unpin", Program.Texts().Last());
            Program.Tap("Unpin");
            Assert.Equal("/", ShellTile.ActiveTiles.Single().NavigationUri.OriginalString);
            Assert.Equal("Pin", Program.Texts().Last());
        }

        [Fact]
        public void StopMusicTileStopsTheSilenceTheAgentPlays()
        {
            var player = BackgroundAudioPlayer.Instance;
            // A null track makes the stub's Play call the agent, which then sets silence.mp3.
            player.Track = null;
            Program.Start("/");
            Program.Tap("Stop Music!");
            Assert.Equal(PlayState.Stopped, player.PlayerState);
            Assert.Equal("silence.mp3", player.Track.Source.OriginalString);
        }

        [Fact]
        public void StartFromPinnedTileStopsTheMusic()
        {
            var player = BackgroundAudioPlayer.Instance;
            Program.Start("/");
            Program.Tap("Pin");
            player.Play();
            Assert.Equal(PlayState.Playing, player.PlayerState);
            Program.Start("/StopPage.xaml");
            Assert.Equal(PlayState.Stopped, player.PlayerState);
            // The tile list is static, so the pinned tile is removed for later tests.
            ShellTile.ActiveTiles.Last().Delete();
        }
    }
}
