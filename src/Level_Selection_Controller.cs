/*
 * Swaps between two level pages with arrow buttons. left and right toggle which arrow is shown and
 * start a coroutine by name. The coroutine plays the slide-out clip on the current page, waits
 * half a second, then swaps the active pages and plays the slide-in clip on the new one. Start
 * hides the left arrow, so page1 is the first page shown.
 */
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
		StartCoroutine("showPage1");
	}
	public void right(){
		rarrow.SetActive(false);
		larrow.SetActive(true);
		StartCoroutine("showPage2");
	}

	IEnumerator showPage2() {
	page1.GetComponent<Animation>().CrossFade("levelSelectionSlider");
		yield return new WaitForSeconds(0.5f);

				page1.SetActive(false);
		page2.SetActive(true);
		page2.GetComponent<Animation>().CrossFade("levelSelectionSliderIn");
		StopCoroutine("showPage2");
	}


	IEnumerator showPage1() {
		page2.GetComponent<Animation>().CrossFade("levelSelectionSlider");
		yield return new WaitForSeconds(0.5f);

				page2.SetActive(false);
		page1.SetActive(true);
		page1.GetComponent<Animation>().CrossFade("levelSelectionSliderIn");
		StopCoroutine("showPage1");
	}
}
