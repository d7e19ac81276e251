// Stand-ins for the Unity plug-ins the scripts talk to, none of which a registry serves: the
// tween library (DG.Tweening, iTween), the car controller (RCC), the spline mover (SWS), the
// particle package (DigitalRuby.PyroParticles), the Google Play Games service and the MoPub ad
// network. The two services only print what they would send.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening { }

namespace DigitalRuby.PyroParticles
{
    public class FireProjectileScript : MonoBehaviour { }
    public class MeteorSwarmScript : MonoBehaviour { }
}

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        /// <summary>True while the mover is stopped.</summary>
        public bool st;
    }
}

/// <summary>Shakes an object's scale around its resting scale for a while, then settles it back.</summary>
public class iTween : MonoBehaviour
{
    Vector3 rest, amount;
    float left;

    public static void ShakeScale(GameObject target, Vector3 amount, float time)
    {
        iTween tween = target.GetComponent<iTween>();
        if (tween == null)
        {
            tween = target.AddComponent<iTween>();
            tween.rest = target.transform.localScale;
        }
        tween.amount = amount;
        tween.left = time;
    }

    void Update()
    {
        left -= Time.deltaTime;
        float swing = left > 0 ? (float)System.Math.Sin(Time.time * 60) : 0;
        transform.localScale = rest + amount * swing;
    }
}

/// <summary>Speed in km/h of the object it sits on, measured from its movement each frame.</summary>
public class RCC_DashboardInputs : MonoBehaviour
{
    public float KMH;
    Vector3 last;

    void Start() { last = transform.position; }

    void Update()
    {
        KMH = Time.deltaTime > 0 ? Vector3.Distance(transform.position, last) / Time.deltaTime * 3.6f : 0;
        last = transform.position;
    }
}

public class RCC_UIDashboardDisplay : MonoBehaviour
{
    public Text KMHLabel;
}

/// <summary>Follows playerCar each frame at a fixed offset; null stops it.</summary>
public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;

    void Update()
    {
        if (playerCar != null) transform.position = playerCar.position + new Vector3(0, 3, -8);
    }
}

public class GooglePlugin
{
    public static readonly GooglePlugin Instance = new GooglePlugin();

    void Send(string what) { Debug.Log("Google Play Games: " + what); }
    public void SubmitScore(int score) { Send("submit score " + score); }
    public void unlockAchievement1() { Send("unlock achievement 1"); }
    public void unlockAchievement2() { Send("unlock achievement 2"); }
    public void unlockAchievement3() { Send("unlock achievement 3"); }
    public void unlockAchievement4() { Send("unlock achievement 4"); }
    public void unlockAchievement5() { Send("unlock achievement 5"); }
    public void unlockAchievement6() { Send("unlock achievement 6"); }
    public void unlockAchievement7() { Send("unlock achievement 7"); }
    public void unlockAchievement8() { Send("unlock achievement 8"); }
    public void unlockAchievement9() { Send("unlock achievement 9"); }
    public void unlockAchievement10() { Send("unlock achievement 10"); }
}

public static class MoPubAds
{
    public static string _interstitialOnPause = "interstitial-on-pause";
    public static string _interstitialOnGpEndId = "interstitial-on-game-end";

    public static void hideBanner() { Debug.Log("MoPub: hide banner"); }
    public static void loadAd(string adUnitId) { Debug.Log("MoPub: load " + adUnitId); }
    public static void showAd(string adUnitId) { Debug.Log("MoPub: show " + adUnitId); }
}
