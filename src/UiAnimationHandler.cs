/*
 * Animates a UI element with LeanTween every time the component becomes enabled. It either scales
 * the element from zero to full size or moves it from startPosition to endPosition, optionally
 * ping-ponging or repeating. PlayReverseAnim moves it back to startPosition. LevelUiHandler and
 * UiController trigger the animation by setting enabled to true.
 */
using UnityEngine;
using System.Collections;

public class UiAnimationHandler : MonoBehaviour {

	//Start Ui Position..
	public Vector3 startPosition;
	//end Ui position..
	public Vector3 endPosition = Vector3.zero;

	//Movement type...used LeanTween..
	public LeanTweenType movementType;


	//boolean to check wy to enable or disable panel...
	public bool isScaleObj;
	/// <summary>
	/// When false, the object deactivates one second after the scale starts, so enabling it again
	/// replays the animation.
	/// </summary>
	public bool enableAfterScale;

	public bool isPingPong;
	public bool isInLoop;

	/// <summary>
	/// Delay before the tween starts; speed is the tween duration in seconds.
	/// </summary>
	public float waitTime = 0.5f;
	public float speed = 1.0f;

	void OnEnable()
	{
		if (isScaleObj) {
			// The element is reset to zero scale or to startPosition before the delay, so it never
			// flashes at its final state.
			GetComponent<RectTransform> ().localScale = Vector3.zero;
			StartCoroutine(StartAnim(waitTime));

		} else 
		{
			transform.GetComponent<RectTransform> ().localPosition = startPosition;
			StartCoroutine(StartAnim(waitTime));

		}
	}
	public IEnumerator StartAnim(float time)
	{
		yield return new WaitForSeconds (waitTime);
		if (isScaleObj) {

			LeanTween.scale (GetComponent<RectTransform> (), new Vector3 (1, 1, 1), speed).setEase (movementType);
			yield return new WaitForSeconds (1);
			if (!enableAfterScale) {
				gameObject.SetActive (false);
			}
		} else {
			// isPingPong wins when both loop flags are set; isInLoop repeats the move ten times.
			if (isPingPong) {
				LeanTween.move (GetComponent<RectTransform> (), endPosition, speed).setEase (movementType).setLoopPingPong();
			}
			else if (isInLoop) {
				LeanTween.move (GetComponent<RectTransform> (), endPosition, speed).setEase (movementType).setLoopCount(10);
			}
			else {
				LeanTween.move(GetComponent<RectTransform>(), endPosition, speed).setEase(movementType);

			}
		
		}

	}
	public IEnumerator PlayReverseAnim(float timeToWait)
	{
		yield return new WaitForSeconds (timeToWait);
		LeanTween.move(GetComponent<RectTransform>(), startPosition, speed).setEase(movementType);
	}
}
