// Stand-in for NativeShare (a device's share sheet, not rebuilt): prints the text it would hand on.
public static class NativeShare
{
    public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText) =>
        System.Console.WriteLine("Share: " + body);
}
