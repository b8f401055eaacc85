/*
 * Moves the main menu camera between fixed screen positions. Touch swipes drag it along x across
 * the bottom frames, and it snaps to the nearest one. GoToTopFrame overrides touch and glides it
 * to the top frame. While the store or feature panel opened by MainMenuAction is showing, all
 * camera movement stops. Frame positions are copied once in Start at the camera's own z.
 */
using UnityEngine;
using QualaVik;

[RequireComponent(typeof(Camera))]
public class MainMenuCameraLocked : MonoBehaviour {
	[System.Serializable]
	public class Frame
	{
		public Vector2 worldPosition;
	}

	[Header("Top Page")]
	public Frame topFrame;

	[Header("Bottom Page")]
	public Frame[] frame;

	private int currentFrameIndex;
	
	private Vector3 topFramePos;
	private Vector3[] framePos;

	private bool useTopFrame = false;

	[Range(1f, 50f)]
	public float snapSpeed = 5f;

	[Range (0f, 1f)]
	public float touchDeltaCompensate = 0.02f;

	private Vector2 drag;
	private bool released;

	public GameObject store;
	private bool storeShowing;

	public GameObject disabledFeature;
	public GameObject armour;
	public GameObject normal;
	public GameObject used;
	public GameObject none;
	private bool featureDisabledShowing;

	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		CloseStore();
		CloseFeatureDisabled();
		storeShowing = false;
		featureDisabledShowing = false;
		useTopFrame = false;
		released = true;
		drag = Vector2.zero;

		currentFrameIndex = 0;

		topFramePos = new Vector3(topFrame.worldPosition.x, topFrame.worldPosition.y, transform.position.z);
		framePos = new Vector3[frame.Length];
		for(int i=0; i<frame.Length; i++)
		{
			framePos[i] = new Vector3(frame[i].worldPosition.x, frame[i].worldPosition.y, transform.position.z);
		}
		// The camera begins on frame 0, so at least one bottom frame must be set.
		transform.position = framePos[currentFrameIndex];
	}

	// Update is called once per frame
	void Update () {
		if(storeShowing || featureDisabledShowing)
		{
			return;
		}

		if(!useTopFrame)
		{
			if(Input.touchCount > 0)
			{
				// A new touch first puts the camera exactly on its current frame and reopens
				// dragging.
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					transform.position = framePos[currentFrameIndex];
					released = false;
				}
			}
			
			if(!released && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				Vector2 touchDelta = Input.GetTouch(0).deltaPosition;
				// Inverted so the view follows the finger. A swipe of 100 pixels to the right
				// gives -100, which times 0.02 moves the camera 2 units left.
				touchDelta *= -1f;
				drag += touchDelta;
				// Stops dragging past the ends when frames increase in x with their index. On
				// frame 0 only rightward camera moves pass, and on the last frame only leftward
				// ones.
				if((currentFrameIndex != 0 || touchDelta.x >= 0) && (currentFrameIndex < framePos.Length-1 || touchDelta.x <= 0))
				{
					transform.position += new Vector3(touchDelta.x, 0f) * touchDeltaCompensate;
				}
				
				// When the camera gets closer to another frame than to the current one, that frame
				// becomes current and released is set. The camera then snaps there and ignores
				// further moves until the next touch begins.
				int nearestIndex = 0;
				float nearestDistance = Vector3.Distance(transform.position, framePos[0]);
				for(int i=1; i<framePos.Length; i++)
				{
					if(nearestDistance > Vector3.Distance(transform.position, framePos[i]))
					{
						nearestDistance = Vector3.Distance(transform.position, framePos[i]);
						nearestIndex = i;
					}
				}
				if(nearestIndex != currentFrameIndex)
				{
					released = true;
					currentFrameIndex = nearestIndex;
				}
			}
			// Lifting the finger before reaching another frame snaps back to the current one.
			if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				released = true;
			}
			
			if(released)
			{
				// snapSpeed is in world units per second, so 5 covers 10 units in 2 seconds.
				transform.position = Vector3.MoveTowards(transform.position, framePos[currentFrameIndex], snapSpeed * Time.deltaTime);
			}
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position, topFramePos, snapSpeed * Time.deltaTime);
		}
	}

	public void GoToTopFrame()
	{
		useTopFrame = true;
	}

	public void AwayFromTopFrame()
	{
		useTopFrame = false;
	}

	public void ShowStore()
	{
		store.SetActive(true);
		storeShowing = true;
	}

	public void CloseStore()
	{
		store.SetActive(false);
		storeShowing = false;
	}

	public void ShowFeatureDisabled()
	{
		// sharkCage 5, 4, 3 and 2 each turn on exactly one of armour, normal, used and none. Any
		// other value leaves those four as they were before the panel opens.
		switch(GameDataManager.instance.sharkCage)
		{
			case 5:
				armour.SetActive(true);
				normal.SetActive(false);
				used.SetActive(false);
				none.SetActive(false);
				break;
			case 4:
				armour.SetActive(false);
				normal.SetActive(true);
				used.SetActive(false);
				none.SetActive(false);
				break;
			case 3:
				armour.SetActive(false);
				normal.SetActive(false);
				used.SetActive(true);
				none.SetActive(false);
				break;
			case 2:
				armour.SetActive(false);
				normal.SetActive(false);
				used.SetActive(false);
				none.SetActive(true);
				break;
			default:
				break;
		}
		disabledFeature.SetActive(true);
		featureDisabledShowing = true;
	}

	public void CloseFeatureDisabled()
	{
		disabledFeature.SetActive(false);
		featureDisabledShowing = false;
	}

	void OnDrawGizmos () {
		// Draws each frame as a box the size of the orthographic view: height is twice
		// orthographicSize and width is that times aspect. Bottom frames are blue and the top
		// frame is green.
		Vector3 size = new Vector3(camera.orthographicSize*2f*camera.aspect, camera.orthographicSize*2f);
		
		Gizmos.color = Color.blue;
		for(int i=0; i<frame.Length; i++)
		{
			Gizmos.DrawWireCube(new Vector3(frame[i].worldPosition.x, frame[i].worldPosition.y), size);
		}
		
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(new Vector3(topFrame.worldPosition.x, topFrame.worldPosition.y), size);
	}
}
