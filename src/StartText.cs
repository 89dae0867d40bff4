using UnityEngine;
[RequireComponent(typeof(GUIText))]

public class StartText : MonoBehaviour{
	/// <summary>
	/// Places this GUIText in viewport space at the target position plus offset.
	/// </summary>
	public Transform target;		// Object to move above 
	public Vector3 offset = Vector3.up;		// Position offset 
	public bool clampToScreen = false;		// Clamp to screen space 
	public float clampBorderSize = 0.05f;		// How much viewport space to leave at the borders when a label is being clamped 
	public bool useMainCamera = true;		// Use the camera tagged MainCamera 
	public Camera cameraToUse;		// Camera to use 
	private Camera cam;
	private Transform thisTransform;
	private Transform camTransform;
	
	void Start(){
		thisTransform = transform;
		
		if(useMainCamera)
			cam = Camera.main;
		else
			cam = cameraToUse;
		
		camTransform = cam.transform;

		#region Adapt Text
		guiText.text = "Start";
		guiText.fontSize = Screen.width/14;
		#endregion
	}
	
	void Update(){
		if(clampToScreen){
			Vector3 relativePosition = camTransform.InverseTransformPoint(target.position);
			// Keeps the point at least one unit in front of the camera so targets behind it still
			// project on screen.
			relativePosition.z = Mathf.Max (relativePosition.z, 1.0f);
			thisTransform.position = cam.WorldToViewportPoint(camTransform.TransformPoint(relativePosition + offset));
			// Keeps the label clampBorderSize of the viewport away from each edge, e.g. 0.05 to
			// 0.95.
			thisTransform.position = new Vector3(Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1.0f - clampBorderSize), 
			                                     Mathf.Clamp(thisTransform.position.y, clampBorderSize, 1.0f - clampBorderSize), 
			                                     thisTransform.position.z);
		}
		else
			thisTransform.position = cam.WorldToViewportPoint(target.position + offset);
	}
}
