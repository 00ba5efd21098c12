/*
 * Each frame, places this object's sprite so its top-left corner meets the top-left corner of the
 * main orthographic camera's view, keeping its own depth.
 */
using UnityEngine;

public class Cameras : MonoBehaviour 
{	
	// Use this for initialization
	void Start () 
	{	

	}

	// Update is called once per frame
	void Update () 
	{
		float vertExtent = Camera.main.orthographicSize;
		float horzExtent = Camera.main.aspect * vertExtent;
		var bounds = GetComponent<SpriteRenderer>().bounds;
		Vector3 v3Pos = new Vector3(-horzExtent, vertExtent, 0.0f) + Camera.main.transform.position;
		v3Pos.z = transform.position.z;
		// A position sets the sprite's centre, so it moves in by half its size: a 2-by-1 sprite
		// shifts 1 right and 0.5 down.
		v3Pos.x += bounds.size.x / 2;
		v3Pos.y -= bounds.size.y / 2;
		transform.position = v3Pos;

	}
}
