/*
 * Keeps one persistent object across scene loads that turns purchase identifiers into emerald
 * credits on the shared game settings. Awake decides which copy survives and looks up the settings
 * object, which Add_item then writes to. DebugLOL only echoes received JSON text onto a label.
 */
using System;
using UnityEngine;

public class ValidInAppScript : MonoBehaviour
{
    public UILabel labeldebug;

    private static bool buy;

    private static bool exist;

    private GameSettingsScript settings;

    /// <summary>
    /// The static flag makes the first instance persist across scenes and destroys any later copy
    /// immediately.
    /// </summary>
    private void Awake()
    {
        if (!exist)
        {
            exist = true;
            UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
        }
        else
        {
            UnityEngine.Object.DestroyImmediate(base.gameObject);
        }
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
    }

    private void Start()
    {
    }

    /// <summary>
    /// Each pack has two accepted identifiers, and some credit more than the pack name suggests:
    /// the 100 pack adds 120 and the 500 pack adds 650. An unmatched value adds nothing.
    /// </summary>
    public void Add_item(string value)
    {
        if (value == "50_emeralds" || value == "com.fenrevio.dailykitten.50")
        {
            this.settings.emerald += 50;
        }
        else if (value == "100_emerald" || value == "com.fenrevio.dailykitten.100")
        {
            this.settings.emerald += 120;
        }
        else if (value == "200_emerald" || value == "com.fenrevio.dailykitten.200")
        {
            this.settings.emerald += 250;
        }
        else if (value == "500_emerald" || value == "com.fenrevio.dailykitten.500")
        {
            this.settings.emerald += 650;
        }
        else if (value == "1000_emerald" || value == "com.fenrevio.dailykitten.1000")
        {
            this.settings.emerald += 1400;
        }
        else if (value == "2000_emerald" || value == "com.fenrevio.dailykitten.2000")
        {
            this.settings.emerald += 2000;
        }
    }

    public void DebugLOL(string txtjson)
    {
        this.labeldebug.text = "json : " + txtjson;
    }
}
