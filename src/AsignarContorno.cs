/*
 * Builds four planes at start that enclose the play area: a floor at y -10, a ceiling at y 10 and
 * walls at x -6 and x 6, each doubled in scale and put on layer 8.
 */
using UnityEngine;

public class AsignarContorno : MonoBehaviour {

	void Start () {
		GameObject go = GameObject.CreatePrimitive (PrimitiveType.Plane);
		go.transform.position = new Vector3 (0, -10, 0);
		go.transform.localScale = new Vector3 (2, 2, 2);
		
		go.layer = 8;
		
		GameObject go1 = GameObject.CreatePrimitive (PrimitiveType.Plane);
		go1.transform.position = new Vector3 (0, 10, 0);
		// The 180-degree turn about X faces the ceiling downward; the walls' turns about Z of 270
		// and 90 degrees face them toward +X and -X, so all four face inward.
		go1.transform.Rotate (new Vector3 (180, 0, 0));
		go1.transform.localScale = new Vector3 (2, 2, 2);
		
		go1.layer = 8;
		
		GameObject go2 = GameObject.CreatePrimitive (PrimitiveType.Plane);
		go2.transform.position = new Vector3 (-6, 0, 0);
		go2.transform.Rotate (new Vector3 (0, 0, 270));
		go2.transform.localScale = new Vector3 (2, 2, 2);
		
		go2.layer = 8;
		
		GameObject go3 = GameObject.CreatePrimitive (PrimitiveType.Plane);
		go3.transform.position = new Vector3 (6, 0, 0);
		go3.transform.Rotate (new Vector3 (0, 0, 90));
		go3.transform.localScale = new Vector3 (2, 2, 2);
		
		go3.layer = 8;
	}
}
