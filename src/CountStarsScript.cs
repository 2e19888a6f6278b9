/*
 * Refresh reads the saved star count from ObscuredPrefs key "star" into label_nbr. It hides this
 * script's own GameObject when the count is zero or less.
 */
using UnityEngine;



public class CountStarsScript : MonoBehaviour
{


    public UILabel label_nbr;

    int nbr_star;

    GameObject go;
    void Awake()
    {



        // go is the object this component sits on, so hiding it also hides this script.
        go = GetComponent<Transform>().gameObject;


    }
    // Use this for initialization
    void Start()
    {



    }

    public void Refresh()
    {
        nbr_star = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("star", 0);
        if (nbr_star > 0)
        {
            go.SetActive(true);
            label_nbr.text = nbr_star + "";
        }
        else
        {
            go.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {



    }
}
