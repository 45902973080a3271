// Stand-in for the game's ad service: it records whether the banner is shown; no ad network is
// rebuilt and no ad is fetched.
using UnityEngine;

[DisallowMultipleComponent]
public class AdController : MonoBehaviour
{
    public static AdController Instance;

    public bool BannerShown { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
        }
    }

    public void DisplayBanner()
    {
        BannerShown = true;
    }

    public void HideBanner()
    {
        BannerShown = false;
    }
}
