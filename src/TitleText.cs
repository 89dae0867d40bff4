/*
 * Picks the interface language from saved prefs or the system language, then sets the title text
 * and font size. Each frame it places this label at the target's viewport position. Update relies
 * on the camera and transforms cached in Start.
 */
using UnityEngine;
[RequireComponent(typeof(GUIText))]

public class TitleText : MonoBehaviour
{
	public Transform target;		// Object to move above 
	public Vector3 offset = Vector3.up;		// Position offset 
	public bool clampToScreen = false;		// Clamp to screen space 
	public float clampBorderSize = 0.05f;		// How much viewport space to leave at the borders when a label is being clamped 
	public bool useMainCamera = true;		// Use the camera tagged MainCamera 
	public Camera cameraToUse;		// Camera to use 
	
	
	private Camera cam;
	private Transform thisTransform;
	private Transform camTransform;
	
	void Start()
	{
		#region Get language
		if(PlayerPrefs.HasKey("Idioma")){
			Language.idiom = PlayerPrefs.GetInt("Idioma");
		}else{
			// Every system language other than Spanish maps to 1.
			if(Application.systemLanguage.ToString() == "Spanish")
				Language.idiom = 0;
			else
				Language.idiom = 1;

			// Only this branch saves the choice, so later launches read Idioma instead of the
			// system language.
			PlayerPrefs.SetInt("Idioma", Language.idiom);
		}
		#endregion

		thisTransform = transform;
		
		if(useMainCamera)
			cam = Camera.main;
		else
			cam = cameraToUse;
		
		camTransform = cam.transform;

		#region Adapt Text
		guiText.text = Language.traductor("Mate burbujas");
		// Integer division, for example 1280 plus 720 gives 2000/11 = 181.
		guiText.fontSize = (Screen.width + Screen.height)/11;
		#endregion
	}
	
	void Update()
	{
		if(clampToScreen)
		{
			Vector3 relativePosition = camTransform.InverseTransformPoint(target.position);
			// Keeps the point at least one unit in front of the camera, so a target behind it
			// still projects onto the visible side.
			relativePosition.z = Mathf.Max (relativePosition.z, 1.0f);
			thisTransform.position = cam.WorldToViewportPoint(camTransform.TransformPoint(relativePosition + offset));
			// Leaves clampBorderSize of viewport at each edge; with 0.05, x and y stay within 0.05
			// to 0.95.
			thisTransform.position = new Vector3(Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1.0f - clampBorderSize), 
			                                     Mathf.Clamp(thisTransform.position.y, clampBorderSize, 1.0f - clampBorderSize), 
			                                     thisTransform.position.z);
		}
		else
		{
			// Unclamped, the label leaves the screen whenever the target does.
			thisTransform.position = cam.WorldToViewportPoint(target.position + offset);
		}
	}
}
