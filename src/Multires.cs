/*
 * Stretches this object's x scale and x position by the ratio of the screen aspect to an 800 by
 * 480 design aspect, and forces landscape. Example: on 1280 by 720 the factor is 0.6 × 1.778,
 * about 1.067, so an x scale of 1 becomes about 1.067.
 */
using UnityEngine;

public class Multires : MonoBehaviour {
    float designWidth;
    float designHeight;
	// Use this for initialization
	void Start () {
		designWidth = 800;
		designHeight = 480;
		// get the screen size..
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		// set the orientation to landscape..
		Screen.orientation =  ScreenOrientation.LandscapeLeft;
        float scaleX = transform.localScale.x;
        
        float scaleXs= (((scaleX*designHeight)/designWidth)*screenWidth)/screenHeight;
		transform.localScale = new Vector3(scaleXs, transform.localScale.y, transform.localScale.z);

        float PosX = (transform.localPosition.x * designHeight / designWidth) * screenWidth / screenHeight;
		transform.localPosition = new Vector3(PosX, transform.localPosition.y, transform.localPosition.z);

	}

}
