/*
 * Trigger zones along a tutorial run react when an object tagged "kitten" enters. A zone either
 * slows time to a tenth and shows its arrow, or restores normal speed and hides it. The zone
 * flagged last_one also records completion in settings and switches off the tutorial decor and
 * ground area.
 */
using UnityEngine;

public class TutorialRunScript : MonoBehaviour
{    
    public GameObject arrow;
    public bool activate;
    
    public bool last_one;
    public GameObject tutorial_decor_tuto;
    public RunGroundScript groundTutorial;

    GameSettingsScript settings;
    void Awake()
    {
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
        // On load, a last zone hides the decor at once if settings already shows tuto_run as 1.
        if(last_one && settings.tuto_run==1)
            {
                tutorial_decor_tuto.SetActive(false);
            }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "kitten")
        {
            if(last_one)
            {
                settings.tuto_run = 1;
                groundTutorial.tutorial_area = false;
                tutorial_decor_tuto.SetActive(false);
            }
            if (activate)
            {
                Time.timeScale = 0.1f;
                NGUITools.SetActive(arrow, true);
            }
            else
            {
                Time.timeScale = 1.0f;
                NGUITools.SetActive(arrow, false);
            }
        }
    }
 

}
