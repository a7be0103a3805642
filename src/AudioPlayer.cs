/*
 * Background audio agent: a Play action sets the relative track silence.mp3 and plays it, and
 * every action, Play or not, ends with NotifyComplete.
 */
using System;
using Microsoft.Phone.BackgroundAudio;

namespace StopMusic
{
    public class AudioPlayer : AudioPlayerAgent
    {
        protected override void OnUserAction(BackgroundAudioPlayer player, AudioTrack track, UserAction action, object param)
        {
            if (action == UserAction.Play)
            {
                player.Track = new AudioTrack(new Uri("silence.mp3", UriKind.Relative), "Silence", null, null, null);
                player.Play();
            }

            NotifyComplete();
        }
    }
}
