/*
 * Keeps both fighters framed. Every frame it works out horizontal bounds around the players,
 * widened by margin, and the heights of their Body children. It centres the camera between them
 * and pulls it back along z as they move apart. Start records the opening width wScene and the z
 * offset zCam as the baseline for that zoom. While cutscene is set, the camera instead follows
 * movePath with iTween as percentage rises, then slides back and restores the pose saved just
 * before the cutscene. Outside cutscenes, the first points of both paths follow the fighters'
 * midpoint.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour {
	private float xL,xR,yL,yR,z0;
	private Vector3 CutsceneStartPos;
	private Quaternion CutsceneStartRot;
	private float zCam,wScene;
	public Transform f1,f2;
    public float maxDistance = 12f;
    public float margin = 1.5f;
	public string KAMERAFAHRT = "============";
	public bool cutscene = false;
	public Transform[] movePath;
	public Transform[] lookPath;
	public Transform lookTarget;
	public float percentage;
	public bool reset;
		
	// Use this for initialization
	void Start () {
		camera.depthTextureMode = DepthTextureMode.DepthNormals;
		f1 = GameObject.FindGameObjectWithTag ("Player 1").transform;
		f2 = GameObject.FindGameObjectWithTag ("Player 2").transform;
		calcScreen(f1,f2);
		// wScene comes from the very first frame's spread, so the camera only zooms out beyond
		// that spread.
		wScene = xR-xL;
		zCam = transform.position.z-z0;
	}
	
	// Update is called once per frame
	void Update () {
		updateScreen();
		
		if (cutscene == true)
		{
			CameraMovement();
		}
		else
		{
			UpdateStartingPoint();
		}
	}

	void calcScreen(Transform p1,Transform p2) {
		if(p1.position.x < p2.position.x) {
            xL = p1.position.x -margin;
			xR = p2.position.x +margin;
		} else {
            xL = p2.position.x -margin;
			xR = p1.position.x +margin;
		}

        yL = p1.transform.FindChild("Body").position.y;
        yR = p2.transform.FindChild("Body").position.y;
	}

	void updateScreen() {
		calcScreen(f1,f2);
		float w = xR-xL;
        if (w > wScene && w < maxDistance)
        {
			// z grows in proportion to the spread. With zCam -10, wScene 6 and w 9, z becomes -15
			// plus z0. Outside the range from wScene to maxDistance, z keeps its last value.
			Vector3 pos = new Vector3(transform.position.x,transform.position.y,zCam*w/wScene+z0);
			transform.position = pos;
		}

        // Height is the average Body height plus 1.8.
        Vector3 pos2 = new Vector3((xR + xL) / 2, ((yL + yR)/2)+1.8f, transform.position.z);
		transform.position = pos2;
	}
	
	private void CameraMovement()
	{
		// percentage itself can pass 1 or drop below 0, so each path lookup is clamped to the 0 to
		// 1 range.
		iTween.PutOnPath(gameObject, movePath, StayInRange(percentage));
		iTween.PutOnPath(lookTarget, lookPath, StayInRange(percentage));
		transform.LookAt(iTween.PointOnPath(lookPath, StayInRange(percentage)));
		if (reset == false) {
			SlidePercentage();
		} else {
			SlideReset();
		}
	}
	public void SetPaths(Transform movePathElement,Transform lookPathElement)
	{
		// Only the second node of each path is replaced, so both arrays need at least two
		// elements.
		movePath[1] = movePathElement;
		lookPath[1] = lookPathElement;
	}
	public void SetWinningPaths(Transform movePathElement,Transform lookPathElement)
	{
		movePath[1] = movePathElement;
		lookPath[1] = lookPathElement;
	}
	private float StayInRange(float f)
	{
		if(f>1)
			f = 1;
		else if (f<0)
			f = 0;
		return f;
	}
	private void UpdateStartingPoint()
	{
		// The pose is saved on every non-cutscene frame, so ResetCamera returns to the pose just
		// before the cutscene started.
		CutsceneStartPos = transform.position;
		CutsceneStartRot = transform.rotation;
		movePath[0].position = new Vector3((xR + xL) / 2,movePath[0].position.y, transform.position.z);
		lookPath[0].position = new Vector3((xR + xL) / 2, lookPath[0].position.y, lookPath[0].position.z);
		lookTarget.position = new Vector3((xR + xL) / 2, lookTarget.position.y, lookTarget.position.z);
	}
	private void ResetCamera()
	{
		transform.rotation = CutsceneStartRot;
		transform.position = CutsceneStartPos;
		cutscene = false;
		percentage = 0f;
	}
	private void SlidePercentage()
	{
		// At 3 per second the path end is reached after about a third of a second.
		percentage+=3 * Time.deltaTime;
	}
	private void SlideReset()
	{
		// At 4 per second the return slide takes about a quarter of a second from 1, and it ends
		// in ResetCamera.
		if(percentage>0)
			percentage -= 4 * Time.deltaTime;
		else
		{
			percentage = 0;
			ResetCamera();
			reset = false;
		}
	}
}
