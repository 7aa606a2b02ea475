using UnityEngine;
using UnityEngine.UI;


 public class LoadingCircleImageUpdateScript : MonoBehaviour {
 
	private Image ImageComponent;
	private Image ParenImageComponent;
	
	// Use this for initialization
	void Start () {
	   ImageComponent = transform.GetComponent<Image>();
	   // Needs a parent with an Image; on a root object this throws.
	   ParenImageComponent = transform.parent.GetComponent<Image>();
	}
 
	// Update is called once per frame
	void Update () {
		if(ImageComponent && ParenImageComponent){
        	// Mirrors the parent's fill so both images fill together; skipped if either Image is
        	// missing.
        	ImageComponent.fillAmount = ParenImageComponent.fillAmount;
		}
      }
 
}
