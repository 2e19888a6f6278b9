/*
 * Opens a panel when clicked and adds 10000 gold to the settings object whenever Buy_CallBack
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;
public class Gift : MonoBehaviour
{
    public GameSettingsScript settings;
    public GameObject panel;//设置面板

    void Start()
    {
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();

    }


    public void Click()
    {
        panel.SetActive(true);
    }

    public void Buy_CallBack()
    {
        settings.gold += 10000;
    }

}
