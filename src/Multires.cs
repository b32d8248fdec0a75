using UnityEngine;

public class Multires : MonoBehaviour {
    SpriteRenderer render;
    float x;
    float y;
	// Use this for initialization
	void Start () {
		x = 800;
		y = 480;
		// get the screen size..
		float h = Screen.width;
		float w = Screen.height;
		// set the orientation to landscape..
		Screen.orientation =  ScreenOrientation.LandscapeLeft;
        render = (SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().renderer;
        Vector3 xy = Camera.main.WorldToScreenPoint(render.transform.localScale);
        float scaleX = transform.localScale.x;
        float scaleY = transform.localScale.y;
        
        float scaleXs= (((scaleX*480)/800)*h)/w;
        float scaleYs = (((scaleY * 800) / 480) * h) / w;
		transform.localScale = new Vector3(scaleXs, transform.localScale.y, transform.localScale.z);

        float PosX = (transform.localPosition.x * 480 / 800) * h / w;
		transform.localPosition = new Vector3(PosX, transform.localPosition.y, transform.localPosition.z);

	}

}
