/*
 * Scrolls the renderer's main texture sideways, moving scrollSpeed units per second of game time.
 */
using UnityEngine;

public class ANim : MonoBehaviour {


	public Renderer rend;
	public float scrollSpeed = 0.5f;

	void Start(){
		rend = GetComponent<Renderer>();
	}
	void Update() {
		float offset = Time.time * scrollSpeed;
		rend.material.mainTextureOffset = new Vector2(offset, 0);
	}

}
