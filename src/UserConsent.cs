/*
 * Shows the consent panel until the player accepts, then initializes the ad SDK. Later enables
 * skip the panel and initialize right away.
 */
using UnityEngine;

public class UserConsent : MonoBehaviour
{
    public string policy = "http://www.gamestudio.example/privacypolicy.html";

    void OnEnable()
    {
        // GetInt defaults to 0, so a missing key keeps the panel visible.
        if (PlayerPrefs.GetInt("UserConsent") == 0)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            ConsoliAds.Instance.initialize(true);
        }
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL(policy);
    }
    public void Ok()
    {
        PluginsInitialization.isConsent = true;
        ConsoliAds.Instance.initialize(true);
        gameObject.SetActive(false);
        // Saving 1 here sends later enables into the else branch.
        PlayerPrefs.SetInt("UserConsent", 1);
    }
}
