/*
 * Makes an object act as a button driven by touch on Android, by mouse elsewhere, or by gaze in VR
 * mode. Touch and mouse cast a physics ray from cam and click only when press and release both hit
 * this object's own collider. VR mode casts from the viewport centre, pushes the button forward
 * and fills VRLoadingImage, then clicks once when the timer created in Awake signals. Start first
 * adapts local scale and x position to the screen aspect ratio, then records the base scale and
 * rest position that every animation returns to.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/**
 * @file DialogButton.cs
 * @brief Dialog button which subscribe to touchdown and touchup events
 * 
 */
public class DialogButton : MonoBehaviour
{
    /// <summary>
    /// Passes the gameObject, so one handler can tell several buttons apart.
    /// </summary>
    public event Action<GameObject> TouchDown_Click_Event;
    public Sprite texture1;
    public Sprite texture2;
    public int Tagging;
    public bool isVR_Button = false;

    /// <summary>
    /// Seconds of gaze before a VR click; it also sets the fill rate of VRLoadingImage.
    /// </summary>
    public float VRButtonClickDelay = 1.0f;
    public bool maintainAspectRation = false;
    public float buttonPushOffset = 0.02f;

    public bool isActive = true;
    private bool isTouchDown = false;

    public bool hasTexture = false;
    public bool disabled = false;

    /// <summary>
    /// Subtracted from the base scale while pressed. With px=1 and offsetX=0.5, the pressed x scale
    /// is 0.5.
    /// </summary>
    public float offsetX = 0.5f;
    public float offsetY = 0.5f;

    public Image VRLoadingImage;
    private float fillAmountEventOverTime;
    private Timer vrClickDelayTimer;

    public bool MultiresPosition = true;
    public bool MultiresScale = true;
    public int DefaultScreenHeight = 640;
    public int DefaultScreenWidth = 960;

    /// <summary>
    /// Clones the scene object named Timer, which must exist because GameObject.Find returns null
    /// otherwise. The clone's duration is fixed here at delay_.
    /// </summary>
    Timer CreateTimer(float delay_)
    {
        //If in the future we use multiple timers for one eg. 2 timers for different timeouts, then we need
        //to load the prefab and create timer objects dynamically.
        GameObject timerObj = (GameObject)Instantiate(GameObject.Find("Timer"), Vector3.zero, Quaternion.identity);
        timerObj.tag = "Untagged"; // it's prefab tag "Timer" is messing up with the Find() method from GameObject class....
        Timer ft = (Timer)timerObj.GetComponent("Timer");
        ft.SetTimeDuration(delay_);
        return ft;
    }


    SpriteRenderer render;
	public Camera cam;

	/// <summary>
	/// The transform pressed or gazed at, or null when there is none. Touch and mouse input set it
	/// only on this button's own transform.
	/// </summary>
	Transform selected;

	float px;
	float py;
	float pz;

	/// <summary>
	/// Rest position, captured after the multi-resolution adjustment. VR push and release moves are
	/// measured from it.
	/// </summary>
	Vector3 oldLocalPosition;

	RaycastHit hit;

	/// <summary>
	/// VR setup happens in Awake, so the timer duration is the VRButtonClickDelay value at load
	/// time.
	/// </summary>
	void Awake ()
	{
        if (isVR_Button)
        {
            VRLoadingImage = GameObject.Find("LoadingCircleImage").GetComponent<Image>();
            vrClickDelayTimer = CreateTimer(VRButtonClickDelay);
        }
    }

    void Start ()
	{
		// Update uses cam on every active frame, so it must come from the inspector or from an
		// object tagged HUDCamera.
		if (cam == null)
        {
            if (GameObject.FindGameObjectWithTag("HUDCamera"))
            {
                cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
            }
        }

        // With both flags false, no adjustment is made.
        if (MultiresScale && MultiresPosition) {
			makeMultiresolution(true, true);
		} else if(MultiresPosition){
			makeMultiresolution(false, true);
		} else if(MultiresScale) {
			makeMultiresolution(true, false);
		}

        // The base scale is read after makeMultiresolution, so press and release animations return
        // to the adjusted scale.
        px = transform.localScale.x;
		py = transform.localScale.y;
		pz = transform.localPosition.z;

        oldLocalPosition = transform.localPosition;

        // render stays null without a SpriteRenderer, so hasTexture is only usable together with
        // one.
        if (gameObject.GetComponent<SpriteRenderer>())
        {
            render = gameObject.GetComponent<SpriteRenderer>();
        }
    }
	
	public void SetActive(bool s){
		isActive = s;
        Debug.Log("Dialog button "+this.transform.name+" SetActive ("+isActive+")");
    }

	public bool GetActive(){
		return isActive;
	}

	public void SetDisable(bool s){
		disabled = s;
	}

	public bool isDisabled(){
		return (disabled);
	}

	/// <summary>
	/// Lets other code show the normal or highlighted sprite without any input.
	/// </summary>
	public void Normal(){
		if(hasTexture){
			render.sprite = texture1;
		}
	}

	public void Selected(){
		if(hasTexture){
			render.sprite = texture2;
		}
	}
	
	void Update ()
	{
        if (isActive) {
			if (!isVR_Button) {
				Ray ray = cam.ScreenPointToRay (Input.mousePosition);
				Vector2 pos = new Vector2 (Input.mousePosition.x, (Screen.height - Input.mousePosition.y));


                // Each touch is handled in turn. The Began check is separate from the Moved/Ended
                // chain.
                if (Application.platform == RuntimePlatform.Android)
                {
                    for (int i = 0; i < Input.touchCount; ++i)
                    {
                        Touch touch = Input.GetTouch(i);
                        ray = cam.ScreenPointToRay(touch.position);
                        if (touch.phase == TouchPhase.Began)
                        {
                            // Hits are limited to 100 units and must be on this transform's
                            // collider itself, not on a child's.
                            if (Physics.Raycast(ray, out hit, 100) && hit.collider.transform == transform)
                            {
                                selected = transform;

                                isTouchDown = true;
                                // disabled only suppresses the scale and sprite feedback. The
                                // click test at release does not read it.
                                if (!disabled)
                                {
                                    if (hasTexture)
                                    {
                                        render.sprite = texture2;
                                    }
                                    iTween.ScaleTo(gameObject, iTween.Hash("x", (px - offsetX), "y", (py - offsetY), "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                }
                            }
                        }


                        // If the finger drifts off the collider, no branch runs and the pressed
                        // scale stays until release.
                        if (touch.phase == TouchPhase.Moved)
                        {
                            if (selected && !disabled)
                            {
                                if (Physics.Raycast(ray, out hit, 100) && selected == hit.collider.transform)
                                {
                                    if (isTouchDown)
                                    {
                                        if (hasTexture)
                                        {
                                            render.sprite = texture2;
                                        }
                                        iTween.ScaleTo(gameObject, iTween.Hash("x", (px - offsetX), "y", (py - offsetY), "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                    }
                                    else
                                    {
                                        iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                    }
                                }
                            }
                        }
                        else if (touch.phase == TouchPhase.Ended)
                        {
                            if (selected)
                            {
                                if (isTouchDown)
                                {
                                    isTouchDown = false;
                                    if (!disabled)
                                    {
                                        iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                        if (hasTexture)
                                        {
                                            render.sprite = texture1;
                                        }
                                    }
                                }
                                // The release ray must hit the same transform that was pressed.
                                // selected is cleared whether or not the event fires.
                                if (Physics.Raycast(ray, out hit, 100) && TouchDown_Click_Event != null && selected == hit.collider.transform)
                                {
                                    TouchDown_Click_Event(gameObject);
                                }
                                selected = null;
                            }
                        }
                    }
                }
                else
                {


                    // The mouse path mirrors the touch path, with button 0 in place of the touch
                    // phases.
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (Physics.Raycast(ray, out hit, 100))
                        {
                            if (hit.collider.transform == transform)
                            {
                                selected = transform;

                                isTouchDown = true;
                                if (!disabled)
                                {
                                    if (hasTexture)
                                    {
                                        render.sprite = texture2;
                                    }
                                    iTween.ScaleTo(gameObject, iTween.Hash("x", (px - offsetX), "y", (py - offsetY), "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                }
                            }
                        }

                    }

                    // Also true on the press frame, so the pressed scale is requested twice that
                    // frame.
                    if (Input.GetMouseButton(0))
                    {
                        if (selected && !disabled)
                        {
                            if (Physics.Raycast(ray, out hit, 100))
                            {
                                if (selected == hit.collider.transform)
                                {
                                    if (isTouchDown)
                                    {
                                        if (hasTexture)
                                        {
                                            render.sprite = texture2;
                                        }
                                        iTween.ScaleTo(gameObject, iTween.Hash("x", (px - offsetX), "y", (py - offsetY), "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                    }
                                    else
                                    {
                                        iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                    }
                                }
                            }
                        }
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        if (selected)
                        {
                            if (isTouchDown)
                            {
                                isTouchDown = false;
                                if (!disabled)
                                {
                                    iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                    if (hasTexture)
                                    {
                                        render.sprite = texture1;
                                    }
                                }
                            }
                            if (Physics.Raycast(ray, out hit, 100))
                            {
                                if (TouchDown_Click_Event != null && selected == hit.collider.transform)
                                {
                                    TouchDown_Click_Event(gameObject);
                                }
                            }
                            selected = null;
                        }
                    }
                }
			} else {
				// The gaze ray starts at the viewport centre and has no distance limit.
				Ray ray = cam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
				
				if (Physics.Raycast(ray, out hit))
				{
					if (hit.collider.transform == transform)
					{
						// Only the first gaze frame starts the push, fill and timer. Later frames
						// fall through to the fill step.
						if (!selected)
						{
							selected = transform;

							// Target is the rest position moved buttonPushOffset (0.02 by default)
							// along the transform's forward direction.
							Vector3 buttonPushOffsetPosition = oldLocalPosition + transform.TransformDirection(Vector3.forward) * buttonPushOffset;

                            VRLoadingImage.fillAmount = 0;
                            // Fill per second is 1/delay: a delay of 2 gives 0.5 per second, so
                            // the circle fills over the delay.
                            fillAmountEventOverTime =  1.0f / VRButtonClickDelay;
							vrClickDelayTimer.StartTimer ();

                            iTween.MoveTo(gameObject, iTween.Hash("position", buttonPushOffsetPosition, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.easeOutBack));
                        }
                    }
                    else
                    {
                        // Gaze moved to another collider: undo the push, clear the fill, stop the
                        // timer and re-arm the click.
                        if (selected == transform)
                        {
                            iTween.MoveTo(gameObject, iTween.Hash("position", oldLocalPosition, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.easeOutBack));
                            isTouchDown = false;
                            VRLoadingImage.fillAmount = 0;
                            vrClickDelayTimer.Stop();
                            selected = null;
                        }
                    }
                }
                else
                {
                    // Nothing hit: reset runs every such frame, requesting a move back to the rest
                    // position each time.
                    isTouchDown = false;
                    selected = null;
                    VRLoadingImage.fillAmount = 0;
                    iTween.MoveTo(gameObject, iTween.Hash("position", oldLocalPosition, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.easeOutBack));
                    vrClickDelayTimer.Stop();
                }
                // The fill grows each frame while gazed. A true result from Toggle triggers the
                // click attempt.
                if (selected == transform)
                {
                    VRLoadingImage.fillAmount = VRLoadingImage.fillAmount+ (fillAmountEventOverTime * Time.deltaTime);
                    if (vrClickDelayTimer.Toggle())
                    {
                        onVRClickStayEvent();
                    }
                }
            }

        } else if (!isActive && isVR_Button && selected)
        {
            VRLoadingImage.fillAmount = 0;
            selected = null;
        }
    }

    /// <summary>
    /// isTouchDown acts as a latch, so the event fires once per gaze; it is re-armed when the gaze
    /// leaves or hits nothing.
    /// </summary>
    void onVRClickStayEvent()
    {    
        if (TouchDown_Click_Event != null && selected == transform && isTouchDown == false)
        {
            isTouchDown = true;
            TouchDown_Click_Event(gameObject);
        }
    }

    /// <summary>
    /// Builds a top-left-origin screen rectangle centred on the projected position. Offsets use
    /// sprite.rect, while the size uses sprite.textureRect.
    /// </summary>
    Rect createRect ()
	{
		Rect r = new Rect (cam.WorldToScreenPoint (transform.position).x - Utils.getX(render.sprite.rect.width) / 2,
			Screen.height - cam.WorldToScreenPoint (transform.position).y - Utils.getY(render.sprite.rect.height) / 2,
			Utils.getX(render.sprite.textureRect.width), Utils.getY(render.sprite.textureRect.height));
		return r;
	}

	/// <summary>
	/// Factor = DefaultScreenHeight/DefaultScreenWidth × width/height. With 960×640 defaults on a
	/// 1920×1080 screen, 0.667 × 1.778 ≈ 1.185, so x scale 1 becomes 1.185; on 1024×768 the factor
	/// is 0.889.
	/// </summary>
	public void makeMultiresolution(bool MultiresScale, bool MultiresPosition)
	{
		float _screenwidth = Screen.width;
		float _screenheight = Screen.height;
		
		float _scalex = transform.localScale.x;
		float _scaley = transform.localScale.y;
		
		float _scaleDefaultForSMScale = _scalex * DefaultScreenHeight/DefaultScreenWidth * _screenwidth/_screenheight;
		
		float _scaleDefaultForSMScaleAT = _scaley  * DefaultScreenHeight/DefaultScreenWidth * _screenwidth/_screenheight;
		
		if (MultiresScale)
		{
			// Without maintainAspectRation only x is scaled, which stretches the button
			// horizontally.
			if (!maintainAspectRation){
				transform.localScale = new Vector3(_scaleDefaultForSMScale, transform.localScale.y, transform.localScale.z);
			}else{
				transform.localScale = new Vector3(_scaleDefaultForSMScale, _scaleDefaultForSMScaleAT, transform.localScale.z);
			}
		}
		
		if (MultiresPosition)
		{
			// The local x position is scaled by the same factor, spreading buttons outward on
			// wider screens.
			float _LocalPosX = transform.localPosition.x * DefaultScreenHeight/DefaultScreenWidth * _screenwidth/_screenheight;
			transform.localPosition = new Vector3(_LocalPosX, transform.localPosition.y, transform.localPosition.z);
		}
	}
}
