using UnityEngine;
using UnityEngine.UI;

public class ButtonColorAtStart : MonoBehaviour {
	Image button;
	private Color color;
	public float speed = 1f;
	// Use this for initialization
	void Start () {
		button = GetComponent<Image> ();
		color = button.color;
		color.a = 0f;
		button.color = color;
	}
	
	// Update is called once per frame
	void Update () {
		// With speed 1 the fade takes one second; MoveTowards lands exactly on 1, so the check
		// below holds.
		color.a = Mathf.MoveTowards (color.a, 1f, Time.deltaTime*speed);
		button.color = color;
		if (color.a == 1f) {
			this.enabled = false;
		}
	}
}
