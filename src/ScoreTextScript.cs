/*
 * Drifts a label in a small random direction while fading it linearly from full alpha to zero over
 * fadeTime seconds, then destroys it; with fadeTime 1, alpha is 0.5 half a second after Start.
 */
using UnityEngine;

public class ScoreTextScript : MonoBehaviour {
	
	public float fadeTime = 1f;
	private float startTime;
	private Vector3 moveDirection;
	private UILabel label;
	// Use this for initialization
	void Start () {
		label = GetComponent<UILabel>();
		startTime = Time.time;
		moveDirection = new Vector3( Random.Range(-0.5f, 0.5f) * Time.deltaTime, Random.Range(0.1f, 0.4f) * Time.deltaTime, 0);
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(moveDirection);
		
		float alpha = 1f - ((Time.time - startTime)/fadeTime);
		
		label.alpha = alpha;

		
		if (alpha <= 0f)
			Destroy(gameObject);
	}
}
