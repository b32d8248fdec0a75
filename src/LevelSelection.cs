/*
 * Drives a level and race-mode selection screen. Start requests an interstitial ad, hides the lock
 * overlays of race categories already bought (prefs Cat1 to Cat3), shows the saved earnings and
 * makes sure at least level 1 is unlocked. Each frame, Update turns a mouse click (in the Windows
 * editor) or a finished touch (on Android) into a raycast, and the name of the hit object picks
 * the action: start a race, open the locked or unlock dialog, confirm or cancel a purchase, or go
 * back. The flags un1 to un3 carry a pending purchase from the click that opens the unlock dialog
 * to the later "yes" click. Scene changes show the loading object and hide dumycam before a
 * delayed load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSelection : MonoBehaviour
{
	/// <summary>
	/// TextMesh that Start fills with the saved TotalEarning after a dollar sign.
	/// </summary>
	public Transform earning;
	/// <summary>
	/// Purchase confirmation panel, shown when a category is not bought and its price is
	/// affordable; hidden again by "yes" or "no".
	/// </summary>
	public Transform unlock;
	/// <summary>
	/// Panel shown when a category is not bought and earnings are below its price; hidden by "no".
	/// </summary>
	public Transform locked;
	public GameObject page1;
	public Transform dumycam;
	public int levelNum = 1;
	/// <summary>
	/// Entries 1 to 3 are the paid race categories, and child 0 of each is its lock overlay;
	/// buttonUpFunction maps index n to level n+1.
	/// </summary>
	public GameObject[] Levels;
	public Touch touch;
	/// <summary>
	/// Camera used for touch rays on Android; the editor mouse path uses Camera.main instead.
	/// </summary>
	public Camera Camra;
	public GameObject backButton;
	public GameObject nextButton;
	public GameObject loading;
	public int pageNo;
	RaycastHit hit;
	private Ray myRay;
	/// <summary>
	/// Highest unlocked level from the "UnlockedLevel" pref; buttonUpFunction and the next button
	/// load a level only when it is at or below this value.
	/// </summary>
	private int unlockLevelNum;
	public GameObject lockDialog;
	public GameObject lockDialogOkButton;
	public GameObject effect;
	public GameObject lcanvas;
	public bool p = true;
	public Vector3 o;
	public Vector3 t;
	public GameObject cnnControls;
	RaycastHit hit2;
	public GameObject origin;
	public GameObject sphere;
	/// <summary>
	/// Pending-purchase flags for categories 2, 3 and 4; "yes" applies only the first one set, in
	/// that order, and both "yes" and "no" clear all three.
	/// </summary>
	bool un1;
	bool un2;
	bool un3;

	void Start ()
	{
		AdmobAd.Instance().LoadInterstitialAd(false);
		// A stored value of 1 marks a category as bought, so its lock overlay is hidden at start.
		if(PlayerPrefs.GetInt("Cat1")==1)
		Levels[1].transform.GetChild(0).gameObject.SetActive(false);
		if(PlayerPrefs.GetInt("Cat2")==1)
		Levels[2].transform.GetChild(0).gameObject.SetActive(false);
		if(PlayerPrefs.GetInt("Cat3")==1)
		Levels[3].transform.GetChild(0).gameObject.SetActive(false);
		earning.GetComponent<TextMesh>().text="$ "+PlayerPrefs.GetInt("TotalEarning");
		// GetInt returns 0 for a missing key, so on a first run level 1 is written as unlocked.
		if(PlayerPrefs.GetInt("UnlockedLevel")==0)
		{
			PlayerPrefs.SetInt("UnlockedLevel",1);	
			unlockLevelNum=PlayerPrefs.GetInt("UnlockedLevel");
		}
		else
		{
			unlockLevelNum=PlayerPrefs.GetInt("UnlockedLevel");	
		}
		// Both are reset to 1 here, whatever the inspector holds.
		this.pageNo=1;
		this.levelNum=1;
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The Escape key (the back button on Android) leads to the vehicle selection scene after
		// the coroutine's delay.
		if(Input.GetKey (KeyCode.Escape)){
			dumycam.gameObject.SetActive(false);
			loading.gameObject.SetActive(true);
			StartCoroutine(loadVehicleSelection());

		}
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
	
		// Editor input: the ray is cast only on the frame the left button goes down.
		myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        if(Input.GetMouseButtonDown(0)==true){
       	if (Physics.Raycast(myRay, out hit2)==true)
		{
			if(hit2.collider.gameObject.name == "1")
			{
				PlayerPrefs.SetString("RaceType","normal");
				dumycam.gameObject.SetActive(false);
				loading.gameObject.SetActive(true);
				StartCoroutine(loadRaceLevel());
			}
			else if(hit2.collider.gameObject.name == "2")
			{
				 // Example: with Cat1 at 0 and TotalEarning at 12000 the locked panel opens, while
				 // at 15000 un1 is set and the unlock dialog opens; nothing is charged until
				 // "yes".
				 if(PlayerPrefs.GetInt("Cat1")==1)
				{
					PlayerPrefs.SetString("RaceType","sudden");
					dumycam.gameObject.SetActive(false);
					loading.gameObject.SetActive(true);	
					StartCoroutine(loadRaceLevel());
				}
				else if(PlayerPrefs.GetInt("Cat1")==0 && PlayerPrefs.GetInt("TotalEarning")<15000)
				{
					locked.gameObject.SetActive(true);
				}
				else  if(PlayerPrefs.GetInt("Cat1")==0 && PlayerPrefs.GetInt("TotalEarning")>=15000)
				{
					un1=true;
					unlock.gameObject.SetActive(true);
				}
			}
			else if(hit2.collider.gameObject.name == "3")
			{
				 if(PlayerPrefs.GetInt("Cat2")==1)
				{
					PlayerPrefs.SetString("RaceType","knockout");
					dumycam.gameObject.SetActive(false);
					loading.gameObject.SetActive(true);	
					StartCoroutine(loadRaceLevel());
				}
				else if(PlayerPrefs.GetInt("Cat2")==0 && PlayerPrefs.GetInt("TotalEarning")<20000)
				{
					locked.gameObject.SetActive(true);
				}
				else  if(PlayerPrefs.GetInt("Cat2")==0 && PlayerPrefs.GetInt("TotalEarning")>=20000)
				{
					un2=true;
					unlock.gameObject.SetActive(true);
				}
			}
			else if(hit2.collider.gameObject.name == "4")
			{
				 if(PlayerPrefs.GetInt("Cat3")==1)
				{
					PlayerPrefs.SetString("RaceType","rival");
					dumycam.gameObject.SetActive(false);
					loading.gameObject.SetActive(true);	
					StartCoroutine(loadRaceLevel());
				}
				else if(PlayerPrefs.GetInt("Cat3")==0 && PlayerPrefs.GetInt("TotalEarning")<30000)
				{
					locked.gameObject.SetActive(true);
				}
				else  if(PlayerPrefs.GetInt("Cat3")==0 && PlayerPrefs.GetInt("TotalEarning")>=30000)
				{
					un3=true;
					unlock.gameObject.SetActive(true);
				}
			}
			else if(hit2.collider.gameObject.name == "BACK-01")
			{
				dumycam.gameObject.SetActive(false);
				loading.gameObject.SetActive(true);
				StartCoroutine(loadVehicleSelection());
			}
			else if(hit2.collider.gameObject.name == "no")
			{
				// Cancel closes both dialogs and drops any pending purchase.
				unlock.gameObject.SetActive(false);
				locked.gameObject.SetActive(false);
				un1=false;
				un2=false;
				un3=false;
				
			}
			else if(hit2.collider.gameObject.name == "yes")
			{
				// Example: with un1 set and 18000 earned, category 2's overlay is hidden, Cat1
				// becomes 1 and 3000 is stored as the new TotalEarning.
				unlock.gameObject.SetActive(false);
				if(un1==true)
				{
					// The overlay is found by the scene object's name, so it depends on objects
					// "2", "3" and "4" existing with the lock as child 0.
					GameObject.Find("2").transform.GetChild(0).gameObject.SetActive(false);
					PlayerPrefs.SetInt("Cat1",1);
					PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")-15000);
				}
				else if(un2==true)
				{
					GameObject.Find("3").transform.GetChild(0).gameObject.SetActive(false);
					PlayerPrefs.SetInt("Cat2",1);
					PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")-20000);
				}
				else if(un3==true)
				{
					GameObject.Find("4").transform.GetChild(0).gameObject.SetActive(false);
					PlayerPrefs.SetInt("Cat3",1);
					PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")-30000);
				}
				un1=false;
				un2=false;
				un3=false;
			}
		
			
			}
		}
		}

		// Android input: each touch is raycast from Camra and acts when it ends or is canceled, so
		// a tap fires on release. The name dispatch, prices and flags match the editor branch.
		if(Application.platform == RuntimePlatform.Android)
		{	for (int i = 0; i < Input.touchCount; i++) 
			{
				
				
				touch = Input.GetTouch (i);
				myRay = Camra.ScreenPointToRay(touch.position);
				if (Physics.Raycast (myRay, out hit))
				{	
					if (Input.GetTouch (i).phase == TouchPhase.Began) {
					}
					if (Input.GetTouch (i).phase == TouchPhase.Moved) {
					}
					if ((Input.GetTouch(i).phase == TouchPhase.Ended)||(Input.GetTouch(i).phase == TouchPhase.Canceled))
					{
						if(hit.collider.gameObject.name == "1")
						   {
							PlayerPrefs.SetString("RaceType","normal");
								dumycam.gameObject.SetActive(false);
								loading.gameObject.SetActive(true);
								StartCoroutine(loadRaceLevel());
						       }
					else if(hit.collider.gameObject.name == "2")
						   {
							   if(PlayerPrefs.GetInt("Cat1")==1)
							   {
							   	PlayerPrefs.SetString("RaceType","sudden");
								dumycam.gameObject.SetActive(false);
								loading.gameObject.SetActive(true);
								StartCoroutine(loadRaceLevel());
							   }
							   else if(PlayerPrefs.GetInt("Cat1")==0 && PlayerPrefs.GetInt("TotalEarning")<15000)
							   {
									locked.gameObject.SetActive(true);
							   }

							   else if(PlayerPrefs.GetInt("Cat1")==0 && PlayerPrefs.GetInt("TotalEarning")>=15000)
							   {
								un1=true;
								unlock.gameObject.SetActive(true);
							   }
									
						   }

						   else if(hit.collider.gameObject.name == "3")
						   {
							   if(PlayerPrefs.GetInt("Cat2")==1)
							   {
							   	PlayerPrefs.SetString("RaceType","knockout");
								dumycam.gameObject.SetActive(false);
								loading.gameObject.SetActive(true);
								StartCoroutine(loadRaceLevel());
							   }
							   else if(PlayerPrefs.GetInt("Cat2")==0 && PlayerPrefs.GetInt("TotalEarning")<20000)
							   {
									locked.gameObject.SetActive(true);
							   }

							   else if(PlayerPrefs.GetInt("Cat2")==0 && PlayerPrefs.GetInt("TotalEarning")>=20000)
							   {
								un2=true;
								unlock.gameObject.SetActive(true);
							   }
									
						   }

						   else if(hit.collider.gameObject.name == "4")
						   {
							   if(PlayerPrefs.GetInt("Cat3")==1)
							   {
							   	PlayerPrefs.SetString("RaceType","rival");
								dumycam.gameObject.SetActive(false);
								loading.gameObject.SetActive(true);
								StartCoroutine(loadRaceLevel());
							   }
							   else if(PlayerPrefs.GetInt("Cat3")==0 && PlayerPrefs.GetInt("TotalEarning")<30000)
							   {
									locked.gameObject.SetActive(true);
							   }

							   else if(PlayerPrefs.GetInt("Cat3")==0 && PlayerPrefs.GetInt("TotalEarning")>=30000)
							   {
								un3=true;
								unlock.gameObject.SetActive(true);
							   }
									
						   }

						   else if(hit.collider.gameObject.name == "BACK-01")
						   {
								dumycam.gameObject.SetActive(false);
								loading.gameObject.SetActive(true);
								StartCoroutine(loadVehicleSelection());
						   }
						   else if(hit.collider.gameObject.name == "no")
							{
								unlock.gameObject.SetActive(false);
								locked.gameObject.SetActive(false);
								un1=false;
								un2=false;
								un3=false;
								
							}
							else if(hit.collider.gameObject.name == "yes")
							{
								unlock.gameObject.SetActive(false);
								if(un1==true)
								{
									GameObject.Find("2").transform.GetChild(0).gameObject.SetActive(false);
									PlayerPrefs.SetInt("Cat1",1);
									PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")-15000);
								}
								else if(un2==true)
								{
									GameObject.Find("3").transform.GetChild(0).gameObject.SetActive(false);
									PlayerPrefs.SetInt("Cat2",1);
									PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")-20000);
								}
								else if(un3==true)
								{
									GameObject.Find("4").transform.GetChild(0).gameObject.SetActive(false);
									PlayerPrefs.SetInt("Cat3",1);
									PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")-30000);
								}
								un1=false;
								un2=false;
								un3=false;
							}
					}
				}
            }

		}
	
	}

/// <summary>
/// Every race type loads the same "Level1" scene after 5 seconds; the chosen mode reaches it only
/// through the "RaceType" pref.
/// </summary>
IEnumerator loadRaceLevel()
	{	yield return new WaitForSeconds(5);
		Application.LoadLevel("Level1");
	}

/// <summary>
/// Same 5-second delay before loading the vehicle selection scene.
/// </summary>
IEnumerator loadVehicleSelection()
	{	yield return new WaitForSeconds(5);
		Application.LoadLevel("VehicleSelection");
	}

 	/// <summary>
 	/// Compares the hit collider with each Levels entry. A match whose ScreenDistance is not
 	/// clickable ends the method at once. Otherwise the match saves "Level" as n+1 and, if that
 	/// level is unlocked, hides the carousel and loads it one second later. Example: hitting
 	/// Levels[2] gives levelNum 3; with unlockLevelNum at 2 the pref is still set to 3 but nothing
 	/// loads.
 	/// </summary>
 	void buttonUpFunction(RaycastHit mhit)
	{
		
		int i=0;
		for(int n=0;n<Levels.Length;n++)
		{
			if(mhit.collider.gameObject== Levels[n].gameObject )
			{
				if(!Levels[n].gameObject.GetComponent<ScreenDistance>().clickable)
				{
					return;
				}				
				this.setLevelDefault();
				levelNum=(n+1);
				Debug.Log("Level Number "+levelNum+ " is Clicked " );
				PlayerPrefs.SetInt("Level",levelNum);
				if(unlockLevelNum>=levelNum)
				{
					sphere.SetActive(false);
					origin.SetActive(false);
					loading.SetActive(true);
					Invoke("loadings",1);
				}
				
			}
			// i tracks the loop count (n+1), so p is set only when Levels has at least 20 entries.
			i++;
			if(i==20)
			{
				p = true;
			}
		}
		if(mhit.collider.gameObject== lockDialogOkButton.gameObject)
		{
		}
		if(mhit.collider.gameObject== backButton.gameObject)
		{
			Application.LoadLevel("Main Menu");	
		}

		if(mhit.collider.gameObject== cnnControls.gameObject)
		{
			p=true;
		}
		
		
		// Loads the level from the last match, or level 1 as set in Start, when it is unlocked.
		if(mhit.collider.gameObject== nextButton.gameObject)
		{
			if(unlockLevelNum>=levelNum)
			{
				loading.SetActive(true);
				lcanvas.gameObject.SetActive(false);
				Application.LoadLevel("Level"+levelNum);	
			}
		}
	}

	IEnumerator myRoutine()
	{
		yield return new WaitForSeconds(1.0f);
	}
	/// <summary>
	/// Writes "Level" as 1; buttonUpFunction then overwrites it with the chosen level.
	/// </summary>
	void setLevelDefault()
	{
		PlayerPrefs.SetInt("Level",1);	
		for(int i=0;i<Levels.Length;i++)
		{
			int t=(i+1);
		}
		
	}
	public void setButtons()
	{
	}

    void OnMouseDrag()
    {
		print("I am dragged");
    }
	/// <summary>
	/// Called by name through Invoke in buttonUpFunction, so renaming it would break that call.
	/// </summary>
	public void loadings()
	{
		lcanvas.SetActive(false);
		Application.LoadLevel("Level"+levelNum);	
	}

}
