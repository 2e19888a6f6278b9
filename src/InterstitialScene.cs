/*
 * Test screen for interstitial ads. An immediate-mode GUI draws a title and a Show button that
 * asks the AdinCube SDK to display an interstitial. Each ad event is echoed to the native log and
 * shown as a toast. Handlers are attached in OnEnable and removed in OnDisable, so a disabled or
 * destroyed screen receives no events.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class InterstitialScene : MonoBehaviour
{
    GUIStyle buttonStyle;
    GUIStyle labelStyle;

    void Start()
    {
    }

    public void OnGUI()
    {
        // GUI.skin may only be used inside OnGUI, so the styles are rebuilt here on every call.
        CreateStyles();

        GUI.Label(new Rect(40, 40, Screen.width - 80, 80), "Interstitial", labelStyle);

        // Both rectangles keep a 40 pixel margin on each side of the screen.
        if (GUI.Button(new Rect(40, 180, Screen.width - 80, 120), "Show", buttonStyle))
        {
            AdinCube.Interstitial.Show();
        }
    }

    // 事件订阅
	void OnEnable()
    {
		AdinCubeInterstitialEventManager.OnAdCached += OnAdCached;
		AdinCubeInterstitialEventManager.OnAdShown += OnAdShown;
		AdinCubeInterstitialEventManager.OnError += OnError;
		AdinCubeInterstitialEventManager.OnAdClicked += OnAdClicked;
		AdinCubeInterstitialEventManager.OnAdHidden += OnAdHidden;
	}

	// 取消事件订阅
	void OnDisable()
    {
		AdinCubeInterstitialEventManager.OnAdCached -= OnAdCached;
		AdinCubeInterstitialEventManager.OnAdShown -= OnAdShown;
		AdinCubeInterstitialEventManager.OnError -= OnError;
		AdinCubeInterstitialEventManager.OnAdClicked -= OnAdClicked;
		AdinCubeInterstitialEventManager.OnAdHidden -= OnAdHidden;
	}

	void OnAdCached()
    {
        AdinCube.NativeLog("OnAdCached");
        AdinCube.NativeToast("OnAdCached");
	}
    
    void OnAdShown()
    {
		AdinCube.NativeLog("OnAdShown");
        AdinCube.NativeToast("OnAdShown");
	}

    /// <summary>
    /// errorCode comes from the SDK unchanged and is shown in both messages.
    /// </summary>
    void OnError(string errorCode)
    {
        AdinCube.NativeLog("OnError: " + errorCode);
        AdinCube.NativeToast("OnError: " + errorCode);
	}

	void OnAdClicked()
    {
        AdinCube.NativeLog("OnAdClicked");
        AdinCube.NativeToast("OnAdClicked");
	}
    
    void OnAdHidden()
    {
		AdinCube.NativeLog("OnAdHidden");
        AdinCube.NativeToast("OnAdHidden");
	}

    void Update()
    {
        // On Android the back button arrives as Escape, so it also leaves this screen.
        if (Input.GetKeyDown(KeyCode.Escape))
            SceneManager.LoadScene("AdinCubeExample");
    }

    public void  CreateStyles() {
        buttonStyle = new GUIStyle(GUI.skin.button);
        buttonStyle.fontSize = 50;
        
        labelStyle = new GUIStyle(GUI.skin.label);
        labelStyle.fontSize = 50;
        labelStyle.normal.textColor = Color.black;
    }
}
