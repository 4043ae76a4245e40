using UnityEngine;

public class Credittext : MonoBehaviour {
	public float scrollSpeed = 0.5f;
	public float offset = -0.7f;

	public void resetoffset()
	{
		offset = -0.7f;
		Debug.Log (offset);
	}


	void Update () {
		// The offset grows with time from its start, e.g. 10 s at speed 0.5 shifts the texture by
		// 5.
		offset += Time.deltaTime * scrollSpeed;
		renderer.material.SetTextureOffset ("_Diffuse", new Vector2(0,offset));
	}
}
