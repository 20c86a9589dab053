using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>Shows ads</summary>
public class AdsWrapper : MonoBehaviour
{
    public static void ShowAds()
    {
        Advertisement.Show();
    }
}
