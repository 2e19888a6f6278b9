/*
 * Draws a title bar, a caption and a button that loads the StartMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GuiLayer : MonoBehaviour {

  void OnGUI() {
    // Scales a layout authored at 1024 by 768 to the current screen.
    GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / 1024.0f, Screen.height / 768.0f, 1));
    GUI.Box(new Rect(0,-4,1024,30), string.Empty);
    GUILayout.Label("Multi layers/camera example and reserved area");
    if (GUI.Button(new Rect(412, 700, 200, 50), "Main menu")) {
      SceneManager.LoadScene("StartMenu");
    }
  }
}
