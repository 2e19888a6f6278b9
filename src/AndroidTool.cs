/*
 * Bridges Unity to the current Android activity: each public method logs and calls a Java method
 * on it, named by one of the static strings. One instance lives on a GameObject that is created on
 * first access and kept across scenes. Video ad requests store a callback in a dictionary keyed by
 * the AndroidToolEnum value and send that value as text. AdSuccessCallBack parses the text back
 * and runs the stored callback. A stored version string decides which buttons UpdateVersion turns
 * on.
 */
using UnityEngine;

public class AndroidTool : MonoBehaviour
{
    /// <summary>
    /// 广告回调
    /// </summary>
    public delegate void AdCallBack();

    /// <summary>
    /// 物体名字
    /// </summary>
    static string objName = "AndroidObj";

    /// <summary>
    /// 视屏广告
    /// </summary>
    static string gameVideo1 = "GameVideo1";

    /// <summary>
    /// 插屏广告
    /// </summary>
    static string interstitialCall = "ChaPing";

    /// <summary>
    /// 插入按钮广告
    /// </summary>
    static string buttonInterstitialCall = "BtnChaPing";

    /// <summary>
    /// 联系客服
    /// </summary>
    static string contactSupportCall = "KeFu";

    /// <summary>
    /// 更多精彩
    /// </summary>
    static string moreGameCall = "MoreGame";

    /// <summary>
    /// 退出广告
    /// </summary>
    static string exitCall = "U3DToAndroidExit";

    /// <summary>
    /// 计时
    /// </summary>
    static string timerAdCall = "NotEnough";

    /// <summary>
    /// 隐私协议
    /// </summary>
    static string privacyCall = "YinSiXieYi";
    /// <summary>
    /// 构建版本判断
    /// </summary>
    static string Version = "Version";


    string evaluating = "EVALUATING"; 

    private static AndroidTool _single;
    /// <summary>
    /// android 实例
    /// </summary>
    public static AndroidTool single
    {

        get
        {
            // AddComponent runs Awake immediately, so the dictionary and the activity handle exist
            // before the instance is returned.
            if (_single == null)
            {
                GameObject obj = new GameObject(objName);
                _single = obj.AddComponent<AndroidTool>();
                DontDestroyOnLoad(obj);
            }
            return _single;
        }
    }
    AndroidJavaClass jc;
    AndroidJavaObject jo;
    System.Collections.Generic.Dictionary<int, System.Delegate> actions;
    void Awake()
    {
        // Adds one null entry for each AndroidToolEnum value, so indexing by any enum value later
        // finds a key instead of throwing.
        actions = new System.Collections.Generic.Dictionary<int, System.Delegate>();
        foreach (int i in System.Enum.GetValues(typeof(AndroidToolEnum)))
        {
            actions.Add(i, null);
        }
        // Every jo.Call below invokes a method by name on this activity object, so Awake must have
        // run first.
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    /// <summary>
    /// 初始化方法版本
    /// </summary>
    public void IniVersion()
    {

        Debug.Log(string.Format("选择版本"));
        jo.Call(Version);

    }
    /// <summary>
    /// 方法
    /// </summary>
    public void CallAdEvent(AndroidToolEnum type, AdCallBack callBack)
    {
     
        // Plain assignment replaces any callback already stored for this type rather than adding
        // to it.
        actions[(int)type] = callBack;
        VideoAd(type);
    }

    /// <summary>
    /// 视频按钮广告
    /// </summary>
    void VideoAd(AndroidToolEnum i = AndroidToolEnum.None)
    {
        int type = (int)i;
        Debug.Log(string.Format("视频广告{0}", i));
        // The enum goes out as its integer text, so a value of 2 is sent as "2", which
        // AdSuccessCallBack parses back into the dictionary key.
        jo.Call(gameVideo1, type.ToString());

    }
    /// <summary>
    /// 插屏广告
    /// </summary>
    public void InterstitialAd()
    {
        Debug.Log(string.Format("插屏广告"));
        jo.Call(interstitialCall);

    }
    /// <summary>
    /// 按钮插屏
    /// </summary>
    public void ButtonInterstitialAd()
    {
        Debug.Log(string.Format("按钮插屏广告"));
        jo.Call(buttonInterstitialCall);

    }
    /// <summary>
    /// 联系客服
    /// </summary>
    public void ContactSupport()
    {
        Debug.Log("联系客服");
        jo.Call(contactSupportCall);
    }

    /// <summary>
    /// 更多精彩页面
    /// </summary>
    public void MoreGame()
    {
        Debug.Log("更多精彩");
        jo.Call(moreGameCall);
    }

    /// <summary>
    /// 退出广告
    /// </summary>
    public void ExitCallBack()
    {
        Debug.Log(string.Format("退出广告"));
        jo.Call(exitCall);

    }
    /// <summary>
    /// 计时广告
    /// </summary>
    public void TimerAD()
    {
        Debug.Log(string.Format("计时广告"));
        jo.Call(timerAdCall);
    }

    /// <summary>
    /// 隐私协议
    /// </summary>
    public void PrivacyAgreement()
    {
        Debug.Log(string.Format("隐私协议"));
        jo.Call(privacyCall);
    }

    /// <summary>
    /// 成功调用
    /// </summary>
    void AdSuccessCallBack(string iStr="0")
    {
        // int.Parse throws on non-numeric text, and a number with no matching enum value has no
        // key, so the lookup throws as well. With no argument the key is 0.
        int i = int.Parse(iStr);
        // A null entry means nothing was registered, or RemoveEvent removed the last callback, so
        // this throws instead of invoking.
        if (actions[i] == null)
        {
            throw new System.Exception( string.Format("此委托没有数据{0}", (AndroidToolEnum)i));
        }
        ((AdCallBack)actions[i])();
    }


    /// <summary>
    /// 不绑定的时候进行移除
    /// </summary>
    public void RemoveEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Delegate.Remove drops the last matching occurrence. Removing the only callback leaves
        // null, which makes a later AdSuccessCallBack for this type throw.
        actions[(int)type] = (AdCallBack)System.Delegate.Remove((AdCallBack)actions[(int)type], callBack);
    }

    /// <summary>
    /// 设置版本
    /// </summary>
    public void SetVersion(string version) {
        // PlayerPrefs keeps the value under VersionNum across restarts, and GetVersion returns an
        // empty string until this has been called.
        PlayerPrefs.SetString("VersionNum", version);
    }

    /// <summary>
    /// 获得版本
    /// </summary>
    public string GetVersion() {
        return PlayerPrefs.GetString("VersionNum", "");
    }
    /// <summary>
    /// 更新版本
    /// </summary>
    public void UpdateVersion(GameObject kefu , GameObject moregame, GameObject yinsi)
    {

        Debug.Log("zzz更新版本配置");
        string versonNum = GetVersion();
        // Only turns objects on, never off. "Oppo" shows all three, "Vivo" shows kefu and yinsi
        // but not moregame, and "Other", empty or any other text leaves them as they are.
        switch (versonNum)
        {
            case "Oppo":
                moregame.SetActive(true);
                kefu.SetActive(true);
                yinsi.SetActive(true);
                break;
            case "Vivo":
                kefu.SetActive(true);
                yinsi.SetActive(true);
                break;
            case "Other":
                break;
        } 
    }
}
