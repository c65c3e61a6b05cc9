using UnityEngine;

public class TaskHandler : MonoBehaviour {

	private bool isThisTaskIsFinished;
	//Task Type...
	public LevelMeta.TypeOfTask taskType;

	private bool IsCompleteThisTask;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Once the flag is set, TaskCompleted runs every frame, but the guard below reports only
		// once.
		if (IsCompleteThisTask) {
			TaskCompleted ();
		}
	}
	public void TaskCompleted()
	{
		if (isThisTaskIsFinished) {
			return;
		}

		// Without a GameController, the task stays unfinished and is tried again on the next call.
		if (GameController.instance) {
			GameController.instance.TaskAccomplished (taskType,1);
			isThisTaskIsFinished = true;
		}
	}
}
