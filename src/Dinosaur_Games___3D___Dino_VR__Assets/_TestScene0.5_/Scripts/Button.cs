/*
 * Turns a sprite into a screen-space button that is tested against the mouse pointer. Start fixes
 * landscape orientation and records the base scale. Each active frame, Update checks the pointer
 * against a rectangle built from the sprite's projected position and size. A press inside enlarges
 * the sprite by 0.05 and can swap its sprite. Releasing inside, after a press that began inside,
 * raises TouchDown_Click_Event.
 */
using UnityEngine;
using System;


/**
 * @file Button.cs
 * @brief Simple button class which subscribe to touchdown event
 * 
 */
public class Button : MonoBehaviour {
    /// <summary>
    /// Raised on release only when the press also started on this button.
    /// </summary>
    public event Action TouchDown_Click_Event;

	public bool hasTexture;
	public  Sprite texture1;
	public  Sprite texture2;

	bool isActive = true;
    bool isTouchDown = false;

	SpriteRenderer render;

	/// <summary>
	/// Base local scale captured in Start; the press animation adds 0.05 to it and release animates
	/// back to it.
	/// </summary>
	float px;
	float py;

	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Utils.makeMultiresObject(transform);
		px = transform.localScale.x;
		py = transform.localScale.y;
		render = gameObject.GetComponent<SpriteRenderer>();
	}

	public void SetActive(bool s){
		isActive = s;
	}

	public bool GetActive(){
		return isActive;
	}

	void Update () {
		if (isActive) {
			// Input.mousePosition has its origin at the bottom-left, so y is flipped to match the
			// top-left rectangle from createRect.
			Vector2 pos = new Vector2 (Input.mousePosition.x, (Screen.height - Input.mousePosition.y));
			if (Input.GetMouseButtonDown (0)) {
				if (createRect ().Contains (pos)) {
                    // Marks that the press began on this button, so dragging onto it from
                    // elsewhere neither enlarges it nor clicks.
                    isTouchDown = true;
					if (hasTexture) {
						render.sprite = texture2;
					}
					iTween.ScaleTo (gameObject, iTween.Hash ("x", (px + 0.05f), "y", (py + 0.05f), "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
				}
			}

			// GetMouseButton is also true on the frame of GetMouseButtonDown, so this branch runs
			// on the press frame too.
			if (Input.GetMouseButton (0)) {
				if (createRect ().Contains (pos) && isTouchDown) {
					if (hasTexture) {
						render.sprite = texture2;
					}
					iTween.ScaleTo (gameObject, iTween.Hash ("x", (px + 0.05f), "y", (py + 0.05f), "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
				} else {
					iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
				}
			} else if (Input.GetMouseButtonUp (0)) {
				// The sprite resets on every release, even when the press began elsewhere.
				if (hasTexture) {
					render.sprite = texture1;
				}
                if (isTouchDown) {
                    isTouchDown = false;
                    iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                    if (createRect().Contains(pos) && (TouchDown_Click_Event != null)) {
                        TouchDown_Click_Event ();
                    }
                }
			}
		}
	}

	Rect createRect(){
		// The rectangle is centred on the projected transform position. For example, a centre at
		// x=400 with a scaled width of 100 gives left = 350.
		Rect r = new Rect (Camera.main.WorldToScreenPoint (transform.position).x - Utils.getX(render.sprite.rect.width) / 2,
						  Screen.height - Camera.main.WorldToScreenPoint (transform.position).y - Utils.getY(render.sprite.rect.height) / 2, 
						  Utils.getX(render.sprite.rect.width), Utils.getY(render.sprite.rect.height));
		return r;
	}
}
