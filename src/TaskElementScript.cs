/*
 * Holds one task row's labels and objects; collect_task passes the row's slot reference, which
 * TaskScript sets when it creates the row, to the TaskScript on _Task.
 */
using UnityEngine;

public class TaskElementScript : MonoBehaviour {

	public UILabel description;
	public UILabel gold;
	public GameObject button;
	public GameObject go;
	public int reference;

	private TaskScript taskScript;

	void Awake() {
		taskScript = GameObject.Find("_Task").GetComponent<TaskScript>();
	}

	void Start () {
	
	}

	public void collect_task() {
		taskScript.collect(reference);
	}
}
