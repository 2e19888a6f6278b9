/*
 * Shows the wool ball matching the saved wool choice and hands it the kitten. Awake caches each
 * item's BallScript at the same index and finds the settings object, so launch only works after
 * Awake has run. launch reads the wool id, maps it to one slot, activates that object and passes
 * the kitten to define_kitten; an id outside the listed ones activates nothing.
 */
using UnityEngine;

public class ActiveWoolScript : MonoBehaviour
{
    //list of all wool items
    public GameObject[] all_items;
    public BallScript[] all_scripts;

    //access to GameSettingsScript
    GameSettingsScript settings;

    void Awake()
    {
        // The array is rebuilt to the length of all_items, replacing any array set in the
        // inspector, so all_scripts[i] always belongs to all_items[i].
        all_scripts = new BallScript[all_items.Length];
        for(int i = 0; i < all_scripts.Length; i++){
            all_scripts[i] = all_items[i].GetComponent<BallScript>();
        }
        //get GameSettingsScript
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
    }

    void Start()
    {
    }

    public void launch(KittenControllerScript kitten)
    {

        //see which item to setActive
        if( settings.get_item_active(GameSettingsScript.items.wool) == 0) //brown-red
        {
            all_items[0].SetActive(true);
            all_scripts[0].define_kitten(kitten);
            
        }
        else if (settings.get_item_active(GameSettingsScript.items.wool) == 1) //blue-aqua
        {
            all_items[1].SetActive(true);
            all_scripts[1].define_kitten(kitten);
            
        }
        else if (settings.get_item_active(GameSettingsScript.items.wool) == 2) //blue-green
        {
            all_items[2].SetActive(true);
            all_scripts[2].define_kitten(kitten);
           
        }

        else if (settings.get_item_active(GameSettingsScript.items.wool) == 11) //red-yellow
        {
            // The ids jump from 2 to 11, so id 11 picks index 3; a saved id of 12 reaches index 4.
            all_items[3].SetActive(true);
            all_scripts[3].define_kitten(kitten);
            
        }
        else if(settings.get_item_active(GameSettingsScript.items.wool) == 12) //swirl
        {
            all_items[4].SetActive(true);
            all_scripts[4].define_kitten(kitten);
            
        }
        else if (settings.get_item_active(GameSettingsScript.items.wool) == 13) //pink-white
        {
            all_items[5].SetActive(true);
            all_scripts[5].define_kitten(kitten);
            
        }
        
    }
}
