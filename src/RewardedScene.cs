/*
 * Draws a test screen with immediate-mode GUI for rewarded video ads through AdinCube. Fetch
 * requests an ad. Show stays greyed out until OnAdFetched sets showEnabled, and is greyed again
 * once OnAdShown fires. Every ad event is logged and shown as a native toast, and Escape loads the
 * AdinCubeExample scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RewardedScene : MonoBehaviour
{
    private GUIStyle buttonStyle;
    private GUIStyle labelStyle;
    private bool showEnabled;

    private void Start()
    {
        showEnabled = false;
    }

    public void OnGUI()
    {
        // Styles are rebuilt on every OnGUI pass from the current skin. Controls are inset 40
        // pixels on each side, hence the width Screen.width - 80.
        CreateStyles();
        GUI.Label(new Rect(40, 40, Screen.width - 80, 80), "Rewarded video", labelStyle);

        if (GUI.Button(new Rect(40, 180, Screen.width - 80, 120), "Fetch", buttonStyle))
        {
            AdinCube.Rewarded.Fetch();
        }

        // GUI.enabled greys out every control drawn after it, so it is switched back on once Show
        // is drawn.
        GUI.enabled = showEnabled;
        if (GUI.Button(new Rect(40, 340, Screen.width - 80, 120), "Show", buttonStyle))
        {
            AdinCube.Rewarded.Show();
        }

        GUI.enabled = true;
    }

    private void OnEnable()
    {
        // Handlers are added here and removed in OnDisable with the same methods, so a disabled
        // screen gets no callbacks and re-enabling does not add them twice.
        AdinCubeRewardedEventManager.OnAdCompleted += OnAdCompleted;
        AdinCubeRewardedEventManager.OnAdFetched += OnAdFetched;
        AdinCubeRewardedEventManager.OnFetchError += OnFetchError;
        AdinCubeRewardedEventManager.OnAdShown += OnAdShown;
        AdinCubeRewardedEventManager.OnError += OnError;
        AdinCubeRewardedEventManager.OnAdClicked += OnAdClicked;
        AdinCubeRewardedEventManager.OnAdHidden += OnAdHidden;
    }

    private void OnDisable()
    {
        AdinCubeRewardedEventManager.OnAdCompleted -= OnAdCompleted;
        AdinCubeRewardedEventManager.OnAdFetched -= OnAdFetched;
        AdinCubeRewardedEventManager.OnFetchError -= OnFetchError;
        AdinCubeRewardedEventManager.OnAdShown -= OnAdShown;
        AdinCubeRewardedEventManager.OnError -= OnError;
        AdinCubeRewardedEventManager.OnAdClicked -= OnAdClicked;
        AdinCubeRewardedEventManager.OnAdHidden -= OnAdHidden;
    }

    public void OnAdCompleted()
    {
       	AdinCube.NativeLog ("OnAdCompleted");
        AdinCube.NativeToast("OnAdCompleted");
    }

    private void OnAdFetched()
    {
        AdinCube.NativeLog("OnAdFetched");
        AdinCube.NativeToast("OnAdFetched");
        // Only a fetched ad can be shown, so this is what enables the Show button.
        showEnabled = true;
    }

    private void OnFetchError(string errorCode)
    {
        AdinCube.NativeLog("OnFetchError: " + errorCode);
        AdinCube.NativeToast("OnFetchError: " + errorCode);
    }

    private void OnAdShown()
    {
        AdinCube.NativeLog("OnAdShown");
        AdinCube.NativeToast("OnAdShown");
        // A shown ad is used up, so Show waits for the next fetch.
        showEnabled = false;
    }

    private void OnError(string errorCode)
    {
        AdinCube.NativeLog("OnError: " + errorCode);
        AdinCube.NativeToast("OnError: " + errorCode);
    }

    private void OnAdClicked()
    {
        AdinCube.NativeLog("OnAdClicked");
        AdinCube.NativeToast("OnAdClicked");
    }

    private void OnAdHidden()
    {
        AdinCube.NativeLog("OnAdHidden");
        AdinCube.NativeToast("OnAdHidden");
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("AdinCubeExample");
        }
    }

    public void CreateStyles()
    {
        // Copies the skin's styles so that changing the font size leaves the shared skin
        // untouched.
        buttonStyle = new GUIStyle(GUI.skin.button);
        buttonStyle.fontSize = 50;

        labelStyle = new GUIStyle(GUI.skin.label);
        labelStyle.fontSize = 50;
        labelStyle.normal.textColor = Color.black;
    }
}
