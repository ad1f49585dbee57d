// Stand-in for the SocialConnector share plug-in: prints what it is asked to share.
using System;

public static class SocialConnector
{
    public static void Share(string text, string url, string textureUrl)
    {
        Console.WriteLine("SocialConnector.Share text=" + text + " url=" + url + " image=" + textureUrl);
    }
}
