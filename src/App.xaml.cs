using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Resources;
using System.Windows;
using System.Windows.Navigation;
using System.Windows.Resources;
using Microsoft.Phone.Controls;
using Microsoft.Phone.BackgroundAudio;

namespace StopMusic
{
    public partial class App : Application
    {
        /// <summary>
        /// Used both as the resource path and the isolated storage name, so the two must match.
        /// </summary>
        private const string FileName = "silence.mp3";

        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// A ctor which initializes the app.
        /// </summary>
        public App()
        {
            // Hooked before InitializeComponent so failures during start-up also reach the
            // handler.
            UnhandledException += Application_UnhandledException;

            InitializeComponent();
            InitializePhoneApplication();

            CopyToIsolatedStorage();
        }

        public static void StopMusic()
        {
            var playerSingleton = BackgroundAudioPlayer.Instance;
            // Play comes before Stop so this app holds the background audio player when Stop runs.
            playerSingleton.Play();
            playerSingleton.Stop();
        }

        private static void CopyToIsolatedStorage()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // An existing copy is kept as is, so the resource is copied only on a launch that
                // lacks it.
                if (storage.FileExists(FileName))
                {
                    return;
                }

                StreamResourceInfo resource = Application.GetResourceStream(new Uri(FileName, UriKind.Relative));

                using (IsolatedStorageFileStream file = storage.CreateFile(FileName))
                {
                    int chunkSize = 4096;
                    byte[] bytes = new byte[chunkSize];
                    int byteCount;

                    // Read may return fewer bytes than asked, so only byteCount is written; a
                    // 10000-byte file goes as 4096, 4096 and 1808.
                    while ((byteCount = resource.Stream.Read(bytes, 0, chunkSize)) > 0)
                    {
                        file.Write(bytes, 0, byteCount);
                    }
                }
            }
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
        }

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // Guards against building a second frame if called again.
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        private bool phoneApplicationInitialized = false;
    }
}
