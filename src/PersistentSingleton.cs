/*
 * Keeps the first instance alive across scene loads, and any later copy destroys itself in Awake.
 */
using UnityEngine;
public class PersistentSingleton : MonoBehaviour
{
    public static PersistentSingleton Instance;
    void Awake()
    {


        if (Instance)
        {
            DestroyImmediate(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        Instance = this;

    }

    void Update()
    {


    }
}
