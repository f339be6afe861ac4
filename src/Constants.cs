using UnityEngine;
// Constants to be used throughout the game project
public static class Constants {
    public const string PlayStoreURL = ""; // Play Store URL
    public const string AmazonStoreURL = ""; // Amazon Store URL
    public const string AppStoreURL = ""; // App Store URL
    /// <summary>
    /// Being const, any branch on this flag is fixed at compile time.
    /// </summary>
    public const bool isAmazon = false; // is Amazon or Not
}
