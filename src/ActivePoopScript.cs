/*
 * Sets the litter material from the saved poop choice: Awake finds the "_GameSettings" object and
 * caches its GameSettingsScript, so Start, which runs later, can read the poop id and give
 * litiere_renderer the matching material from all_items.
 */
using UnityEngine;

public class ActivePoopScript : MonoBehaviour
{
    //list of all poop items
    public Material[] all_items;

    //access to GameSettingsScript
    GameSettingsScript settings;

    public Renderer litiere_renderer;
    void Awake()
    {
        //get GameSettingsScript
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
    }

    void Start()
    {
        // Ids 20 to 23 map to indices 0 to 3; any other id leaves the renderer's material as it
        // was.
        if( settings.get_item_active(GameSettingsScript.items.poop) == 20) //purple-swirl
        {
            litiere_renderer.material = all_items[0];
        }
        else if (settings.get_item_active(GameSettingsScript.items.poop) == 21) //blue light
        {
            litiere_renderer.material = all_items[1];
        }
        else if (settings.get_item_active(GameSettingsScript.items.poop) == 22) //brown
        {
            litiere_renderer.material = all_items[2];
        }
        else if(settings.get_item_active(GameSettingsScript.items.poop) == 23) //green-light
        {
            litiere_renderer.material = all_items[3];
        }
    }
}
