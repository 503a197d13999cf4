using UnityEngine;

public static class IAPExtention
{
    /// <summary>
    /// The remove-ads purchase, as a purchase stores it.
    /// </summary>
    public static bool GetRemoveAdsFlug()
    {
        return PlayerPrefs.GetInt("remove_ads", 0) == 1;
    }
}
