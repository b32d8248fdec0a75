using UnityEngine;
using System.Collections;

public class Level_Selection_Controller : MonoBehaviour {
	public GameObject page1;
	public GameObject page2;
	public GameObject larrow;
	public GameObject rarrow;
	public bool leftv=false;
	public bool rightv=true;
	// Use this for initialization
	void Start () {
		larrow.SetActive(false);
	}
	
	public void left(){
	rarrow.SetActive(true);
	larrow.SetActive(false);
		StartCoroutine("Rcoh");
	}
	public void right(){
		rarrow.SetActive(false);
		larrow.SetActive(true);
		StartCoroutine("lcoh");
	}

	IEnumerator lcoh() {
	page1.GetComponent<Animation>().animation.CrossFade("levelSelectionSlider");
		yield return new WaitForSeconds(0.5f);

				page1.SetActive(false);
		page2.SetActive(true);
		page2.GetComponent<Animation>().animation.CrossFade("levelSelectionSliderIn");
		StopCoroutine("lcoh");
	}


	IEnumerator Rcoh() {
		page2.GetComponent<Animation>().animation.CrossFade("levelSelectionSlider");
		yield return new WaitForSeconds(0.5f);

				page2.SetActive(false);
		page1.SetActive(true);
		page1.GetComponent<Animation>().animation.CrossFade("levelSelectionSliderIn");
		StopCoroutine("Rcoh");
	}
}
