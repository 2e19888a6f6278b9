using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the specified level on click.
/// </summary>

[AddComponentMenu("NGUI/Examples/Load Level On Click")]
public class LoadLevelOnClick : MonoBehaviour
{
	public string levelName;

	void OnClick ()
	{
		// An empty name leaves the click doing nothing rather than calling LoadScene.
		if (!string.IsNullOrEmpty(levelName))
		{
			SceneManager.LoadScene(levelName);
		}
	}
}
