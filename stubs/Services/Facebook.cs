// Stand-in for the Facebook SDK (a social sign-in service, not rebuilt): initialises at once,
// calls back and prints the app events it would send. AppId comes from FACEBOOK_APP_ID.
using System;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; internal set; }

        public static string AppId => Environment.GetEnvironmentVariable("FACEBOOK_APP_ID") ?? "";

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            Console.WriteLine("FB: SDK initialised");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Console.WriteLine("FB: app event fb_mobile_activate_app");
    }
}
