/*
 * Game panel that returns to the "level" scene. It does so while Escape is held, or when
 * get_back_home is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WollPanelGameScript : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            this.get_back_home();
        }
    }

    public void get_back_home()
    {
        SceneManager.LoadScene("level");
    }
}
