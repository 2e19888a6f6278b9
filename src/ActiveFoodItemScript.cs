using UnityEngine;

public class ActiveFoodItemScript : MonoBehaviour
{
    //list of all food items
    public GameObject[] all_items;

    //access to GameSettingsScript
    GameSettingsScript settings;

    /// <summary>
    /// GameObject.Find returns null when no object named "_GameSettings" exists, and GetComponent
    /// then throws.
    /// </summary>
    void Awake()
    {
        //get GameSettingsScript
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
    }

    /// <summary>
    /// Store ids 6, 7, 8, 17, 18 and 19 show slots 0 to 5 of all_items, so the inspector order must
    /// follow that list. Any other id leaves every item hidden.
    /// </summary>
    void Start()
    {

        //see which item to setActive
        if( settings.get_item_active(GameSettingsScript.items.food) == 6) //kitty cat
        {
            all_items[0].SetActive(true);
        }
        else if (settings.get_item_active(GameSettingsScript.items.food) == 7) //all items
        {
            all_items[1].SetActive(true);
        }
        else if (settings.get_item_active(GameSettingsScript.items.food) == 8) //axolotl
        {
            all_items[2].SetActive(true);
        }

        else if (settings.get_item_active(GameSettingsScript.items.food) == 17) //hot cat
        {
            all_items[3].SetActive(true);
        }
        else if(settings.get_item_active(GameSettingsScript.items.food) == 18)//hand cat
        {
            all_items[4].SetActive(true);
        }
        else if (settings.get_item_active(GameSettingsScript.items.food) == 19) //panda cat
        {
            all_items[5].SetActive(true);
        }
    }
}
