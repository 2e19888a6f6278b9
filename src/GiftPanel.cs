/*
 * BuyClick registers GetDiamonds as the VideoClick callback, requests a video ad and hides the
 * panel at once. When that callback later fires, it adds 200 emerald.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPanel : MonoBehaviour
{
    public GameSettingsScript settings;

    void Start()
    {
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();

    }

    public void BuyClick()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GetDiamonds);
        gameObject.SetActive(false);
    }

    public void GetDiamonds()
    {
        settings.emerald += 200;
    }

    public void CloseClick()
    {
        gameObject.SetActive(false);
    }

}
