/*
 * getX and getY scale layout coordinates by the real screen size: getX(480) on a 1920-wide screen
 * gives 960. getMultiObjectValueX multiplies by the screen's aspect over the layout's 1.5, so a
 * 1136x640 screen scales by about 1.18. makeMultiresObject applies that factor to the x of local
 * scale and position only.
 */
using UnityEngine;

/**
 * Multi-resolution helpers on the 960x640 layout.
 */
public static class Utils {

	public const float DefaultScreenWidth = 960f;
	public const float DefaultScreenHeight = 640f;

	public static float getX(float x){
		return x * Screen.width / DefaultScreenWidth;
	}

	public static float getY(float y){
		return y * Screen.height / DefaultScreenHeight;
	}

	// scales a value by the screen's aspect against the layout's
	public static float getMultiObjectValueX(float v){
		return v * DefaultScreenHeight / DefaultScreenWidth * Screen.width / Screen.height;
	}

	public static float getMultiObjPosX(float x){
		return getMultiObjectValueX(x);
	}

	// as DialogButton.makeMultiresolution(true, true)
	public static void makeMultiresObject(Transform t){
		t.localScale = new Vector3(getMultiObjectValueX(t.localScale.x), t.localScale.y, t.localScale.z);
		t.localPosition = new Vector3(getMultiObjectValueX(t.localPosition.x), t.localPosition.y, t.localPosition.z);
	}

	public static bool isInternetConnected(){
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
