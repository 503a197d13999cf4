using UnityEngine;

public static class DeviceInfo
{
    /// <summary>
    /// A screen under 1.5 times as high as it is wide, as an iPad's 4:3.
    /// </summary>
    public static bool IsTablet
    {
        get { return (float)Screen.height / Screen.width < 1.5f; }
    }
}
