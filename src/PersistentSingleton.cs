using UnityEngine;
public class PersistentSingleton : MonoBehaviour
{
    public static PersistentSingleton Instante;
    void Awake()
    {


        // The first instance survives scene loads; later copies destroy themselves.
        if (Instante)
        {
            DestroyImmediate(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        Instante = this;

    }

    void Update()
    {


    }
}
