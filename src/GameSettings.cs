/*
 * Holds settings that persist across scenes: the chosen control type and car index, plus the
 * PlayerPrefs key names for distance. With dontDestroy set, the first instance survives scene
 * loads and later copies destroy themselves; otherwise each new instance replaces Instance.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GameSettings : MonoBehaviour 
{
	public static GameSettings Instance;
	
	public ControlsType controlsType;
	public int selectedCar;
	public bool dontDestroy = true;
	
	
	public string totalDistancePrefName = "TotalDistance";
	public string currentDistancePrefName = "CurrentDistance";
	
	void Awake () 
	{
	   if (dontDestroy)
	   {
           if(Instance != null) 
           {
               Destroy(gameObject);
           }
           else 
           {
               Instance = this;
               DontDestroyOnLoad(this);
           }   
       }
	   else 
       {
           Instance = this;
       }

		selectedCar = 0;
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ReloadNormalBanner()
	{
	}
	
	public void ShowInterstitialBanner()
	{
	}
	
	public void SaveToLeaderBoard()
	{
	}

}
