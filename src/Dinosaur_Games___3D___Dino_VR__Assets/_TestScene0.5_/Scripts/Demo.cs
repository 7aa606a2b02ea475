/*
 * Draws the background at the origin and the button texture at x=Utils.getX(80) on every OnGUI
 * pass, sized through Utils.getX/getY.
 */
using UnityEngine;

public class Demo : MonoBehaviour {
	public Texture2D background;
	public Texture2D button;

	void Start () {
	
	}
	void OnGUI(){
		GUI.DrawTexture (new Rect (0, 0, Utils.getX(background.width), Utils.getY(background.height)), background);
		GUI.DrawTexture (new Rect (Utils.getX(80), 0, Utils.getX(button.width), Utils.getY(button.height)), button);
	}
}
