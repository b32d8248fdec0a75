/*
 * Start resets the "xaxis" pref to 0 and spreads numberofPoints objects evenly on a horizontal
 * circle of the given radius around this object. Ten points sit 36 degrees apart, and the first
 * lies at +Z. Each frame, Update turns the object about Y by −12 × xaxis, and reCalculate sets
 * every point's local yaw to the negative of that angle.
 */
using UnityEngine;

public class Origin : MonoBehaviour {
	float Yrotation;
	public GameObject[] obj;
	RaycastHit hit;
	Ray ray;
	
	
	public int numberofPoints = 10;
	public float radius = 500f;
	public Vector3 originPosition = new Vector3 (0, 0, 0);
	
	void Start(){
		
		
		PlayerPrefs.SetFloat ("xaxis", 0);
		
		for (int i = 0; i < numberofPoints; i++) {
			float point = i * 1.0f / numberofPoints;
			float angle = point * Mathf.PI * 2f;
			float horizontal = Mathf.Sin (angle) * radius;
			float vertical = Mathf.Cos (angle) * radius;
			
			Vector3 pos = new Vector3 (horizontal, 0, vertical) + gameObject.transform.position;
			obj [i].transform.position = pos;
		}
		
	}
	
	void Update ()
	{
		Yrotation -= PlayerPrefs.GetFloat ("xaxis") * 12;
		gameObject.transform.localEulerAngles = new Vector3 (0, Yrotation, 0);
		
		
		
		reCalculate ();
		
		// The ray here is only drawn for debugging.
		if (Physics.Raycast (transform.position, -Vector3.forward, out hit)) {
			Debug.DrawRay (transform.position, hit.transform.position, Color.red);
			
		}
		

		
		
	}
	public void reCalculate ()
	{
		
		for (int i = 0; i < numberofPoints; i++) {
			
			obj [i].transform.localEulerAngles=new Vector3(0,-transform.localEulerAngles.y,0);
		}
		
	}
	
	
}
