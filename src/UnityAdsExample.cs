/*
 * Starts Unity Ads with the configured game id, only when the platform supports ads and they
 * aren't yet initialized.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsExample : MonoBehaviour
{
    public string gameId;

    void Start()
    {
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            // Initialize the Ads service:
            Advertisement.Initialize(gameId);
        }
    }
}
