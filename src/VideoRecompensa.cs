/*
 * Loads a rewarded video ad through the shared RewardBasedVideoAd instance and drives the UI from
 * its events. A successful load shows the watch button and a failed load shows the retry button. A
 * reward grants 5000 points per Billete level, shows a message, fires two animators and schedules
 * a new load after 300 seconds. Closing the ad starts a new load at once.
 */
using UnityEngine;
using UnityEngine.UI;
/* AdMob */
using GoogleMobileAds.Api;
public class VideoRecompensa : MonoBehaviour
{

    public string AdID;
    RewardBasedVideoAd Video;
    /// <summary>
    /// The handlers are attached to a shared instance, and CargarVideoRecompensa runs again on
    /// close and on retry. Without this flag, each call would add another subscription, so each
    /// event would run its handler several times.
    /// </summary>
    bool eventosRegistrados;

    public GameObject botonCargarVideo;
    public GameObject botonReCargarVideo;
    public Administrador administradoScript;
    public NivelBillete nivelBilleteScript;
    public Text recompensaFinalText;
    public Animator[] animadores;
    // Start is called before the first frame update
    void Start()
    {
        CargarVideoRecompensa();
    }

    public void CargarVideoRecompensa()
    {
        Video = RewardBasedVideoAd.Instance;

        AdRequest request = new AdRequest.Builder().Build();

        Video.LoadAd(request, AdID);

        if (!eventosRegistrados)
        {
            eventosRegistrados = true;
            Video.OnAdLoaded += HandleRewardBasedVideoLoaded;
            Video.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            Video.OnAdOpening += HandleRewardBasedVideoOpened;
            Video.OnAdStarted += HandleRewardBasedVideoStarted;
            Video.OnAdRewarded += HandleRewardBasedVideoRewarded;
            Video.OnAdClosed += HandleRewardBasedVideoClosed;
            Video.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        }

        // The retry button is hidden while a load is pending; the failure handler shows it again.
        botonReCargarVideo.SetActive(false);
    }

    public void MostrarVideo()
    {
        // If no ad has loaded yet, the tap does nothing.
        if (Video.IsLoaded())
        {
            Video.Show();
        }
    }
    #region Controladores

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {

        print("HandleRewardBasedVideoLoaded event received");
        botonCargarVideo.SetActive(true);

    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
        botonReCargarVideo.SetActive(true);
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {

        print("HandleRewardBasedVideoOpened event received");

    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
        // This loads the next ad right away so another video can be ready for the following tap.
        CargarVideoRecompensa();
        botonCargarVideo.SetActive(false);
    }

    public void HandleRewardBasedVideoRewarded(object sender, System.EventArgs args)
    {
        // The delay is in seconds, so this reload runs five minutes later. The method is found by
        // name.
        Invoke("CargarVideoRecompensa", 300);
        print("Recompensado!");
        // At Billete level 3, the reward is 5000 × 3 = 15000.
        int Calculo = 5000 * nivelBilleteScript.Nivel;
        administradoScript.Punto(Calculo);
        botonCargarVideo.SetActive(false);
        recompensaFinalText.text = "Has Obtenido " + Calculo + "Bs, Por Visualizar un Video!";
        // Only animadores[0] and animadores[1] get the trigger, so the array needs at least two
        // entries.
        for (var i = 0; i < 2; i++)
        {
            animadores[i].SetTrigger("Menu");
        }

    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
}
