using PririVan;
using UnityEngine;

/// <summary>
/// Reads the device's display and system info once per process in the static constructor and caches
/// it in PlayerPrefs.
/// </summary>
public class DeviceInfo
{
    private const string JP_PACKAGE_NAME = "jp.dorlero.androidextension.lib.AndroidExtension";
    private static AndroidJavaObject androidJavaObject;

    static DeviceInfo()
    {
        // If anything in this static constructor throws, every later access to DeviceInfo throws
        // TypeInitializationException.
#if UNITY_ANDROID && !UNITY_EDITOR
        androidJavaObject = new AndroidJavaObject(JP_PACKAGE_NAME);
#endif
        GetAndroidAPILevel = 0;
        GetiPhoneType = "iPhone4S";
        GetSystemInfo();
        // DpiRatio is still 0 at this point, so GetDispInfo always queries the plugin and writes
        // PlayerPrefs here. The reads below then pick up those fresh values, so this call must
        // stay before them.
        GetDispInfo();
        if (PlayerPrefs.HasKey("Dpi"))
        {
            Dpi = PlayerPrefs.GetInt("Dpi");
        }

        // The 0.5 defaults apply only when the keys are missing. After GetDispInfo they are always
        // present.
        DpiRatio = PlayerPrefs.GetFloat("DpiRatio", 0.5f);
        WebDpiRatio = PlayerPrefs.GetFloat("WebDpiRatio", 0.5f);
        IsTablet = PlayerPrefs.GetString("istablet", "false") == "true";
        Debug.Log("Dpi->" + Dpi + "/DpiRatio->" + DpiRatio + "/WebDpiRatio->" + WebDpiRatio);
    }

    /// <summary>
    /// 解像度
    /// </summary>
    public static int Dpi { get; private set; }

    /// <summary>
    /// DPI比率
    /// </summary>
    public static float DpiRatio { get; private set; }

    /// <summary>
    /// WebDPI比率
    /// </summary>
    public static float WebDpiRatio { get; private set; }

    public static bool IsTablet { get; private set; }

    public static int GetAndroidAPILevel { get; private set; }

    public static string GetAndroidType { get; private set; }

    public static string GetiPhoneType { get; private set; }

    private static void GetSystemInfo()
    {
        GetAndroidType = SystemInfo.deviceModel;
        GetAndroidAPILevel = 0;
        if (androidJavaObject != null)
        {
            // The API level stays 0 when the plugin object is null.
            GetAndroidAPILevel = androidJavaObject.CallStatic<int>("GetAPILevel");
        }
    }

    /// <summary>
    /// Maps Apple hardware identifiers to model names. Any identifier not listed becomes
    /// "iPhone4(Unknown)".
    /// </summary>
    private static string AppleDeviceType(string type)
    {
        string str = string.Empty;
        if (type == "iPhone4,1")
        {
            str = "iPhone4S";
        }
        else if ((type == "iPhone5,1") || (type == "iPhone5,2"))
        {
            str = "iPhone5";
        }
        else if ((type == "iPhone5,3") || (type == "iPhone5,4"))
        {
            str = "iPhone5c";
        }
        else if ((type == "iPhone6,1") || (type == "iPhone6,2"))
        {
            str = "iPhone5s";
        }
        else if (type == "iPhone7,1")
        {
            str = "iPhone6 Plus";
        }
        else if (type == "iPhone7,2")
        {
            str = "iPhone6";
        }
        else if (type == "iPhone8,1")
        {
            str = "iPhone6s";
        }
        else if (type == "iPhone8,2")
        {
            str = "iPhone6s Plus";
        }
        else if (type == "iPhone8,4")
        {
            str = "iPhone SE";
        }
        else if ((type == "iPhone9,1") || (type == "iPhone9,3"))
        {
            str = "iPhone7";
        }
        else if ((type == "iPhone9,2") || (type == "iPhone9,4"))
        {
            str = "iPhone7 Plus";
        }
        else if ((type == "iPhone10,1") || (type == "iPhone10,4"))
        {
            str = "iPhone8";
        }
        else if ((type == "iPhone10,2") || (type == "iPhone10,5"))
        {
            str = "iPhone8 Plus";
        }
        else if ((type == "iPhone10,3") || (type == "iPhone10,6"))
        {
            str = "iPhoneX";
        }
        else if (type == "iPad1,1")
        {
            str = "iPad";
        }
        else if ((type == "iPad2,1") || ((type == "iPad2,2") || ((type == "iPad2,3") || (type == "iPad2,4"))))
        {
            str = "iPad2";
        }
        else if ((type == "iPad2,5") || ((type == "iPad2,6") || (type == "iPad2,7")))
        {
            str = "iPad mini";
        }
        else if ((type == "iPad3,1") || ((type == "iPad3,2") || (type == "iPad3,3")))
        {
            str = "iPad 3rd";
        }
        else if ((type == "iPad3,4") || ((type == "iPad3,5") || (type == "iPad3,6")))
        {
            str = "iPad 4th";
        }
        else if ((type == "iPad4,1") || ((type == "iPad4,2") || (type == "iPad4,3")))
        {
            str = "iPad Air";
        }
        else if ((type == "iPad4,4") || ((type == "iPad4,5") || (type == "iPad4,6")))
        {
            str = "iPad mini2";
        }
        else if ((type == "iPad4,7") || ((type == "iPad4,8") || (type == "iPad4,9")))
        {
            str = "iPad mini3";
        }
        else if ((type == "iPad5,1") || (type == "iPad5,2"))
        {
            str = "iPad mini4";
        }
        else if ((type == "iPad5,3") || (type == "iPad5,4"))
        {
            str = "iPad Air2";
        }
        else if ((type == "iPad6,7") || (type == "iPad6,8"))
        {
            str = "iPad Pro";
        }
        else
        {
            str = "iPhone4(Unknown)";
        }

        return str;
    }

    /// <summary>
    /// Skips everything when DpiRatio is already positive. With no plugin, densitydpi stays 0 and
    /// GetAndroidRatio sets both ratios to 1, replacing the 0.5/2 preset.
    /// </summary>
    private static void GetDispInfo()
    {
        if (DpiRatio > 0f)
        {
            return;
        }

        DpiRatio = 0.5f;
        WebDpiRatio = 2f;
        IsTablet = false;
        int densitydpi = 0;

        if (androidJavaObject != null)
        {
            densitydpi = androidJavaObject.CallStatic<int>("GetDPI");
        }
        PlayerPrefs.SetInt("Dpi", densitydpi);
        GetAndroidRatio(densitydpi);
        PlayerPrefs.SetFloat("DpiRatio", DpiRatio);
        PlayerPrefs.SetFloat("WebDpiRatio", WebDpiRatio);
        PlayerPrefs.SetString("istablet", IsTablet ? "true" : "false");
    }

    /// <summary>
    /// DpiRatio is 160 / dpi and WebDpiRatio is dpi / 160. For example, 480 dpi gives 0.333 and 3.
    /// Any unlisted density, including 0, gives 1 and 1.
    /// </summary>
    private static void GetAndroidRatio(int densitydpi)
    {
        switch (densitydpi)
        {
            case 120:
                DpiRatio = 1.333f;
                WebDpiRatio = 0.75f;
                return;

            case 160:
                DpiRatio = 1f;
                WebDpiRatio = 1f;
                return;

            case 240:
                DpiRatio = 0.666f;
                WebDpiRatio = 1.5f;
                return;

            case 320:
                DpiRatio = 0.5f;
                WebDpiRatio = 2f;
                return;

            case 480:
                DpiRatio = 0.333f;
                WebDpiRatio = 3f;
                return;

            case 640:
                DpiRatio = 0.25f;
                WebDpiRatio = 4f;
                return;
        }

        DpiRatio = 1f;
        WebDpiRatio = 1f;
    }
}
