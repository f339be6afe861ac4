public class Obderex_URLs
{

    //////////
    /// Update end only for iOS and Android Links when publishing.
    /// Update with iOS/Android Store IDs
    
    public static readonly string ObderexFacebook = "https://www.facebook.com/ExampleStudio/";
    public static readonly string StorePage_iOS = "http://itunes.apple.com/app/id0000000000";
    public static readonly string StorePage_Android = "https://play.google.com/store/apps/details?id=com.example.bloxy";

    /// <summary>
    /// Returns the Android store link on every platform.
    /// </summary>
    public static string StorePage
    {
        get
        {
            return StorePage_Android;
        }
    }
}
