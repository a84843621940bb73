/*
 * Shows a loading panel while Unity reports a level load in progress and hides it afterwards,
 * polling Application.isLoadingLevel each frame. LabelUpdate waits labelUpdateTime seconds,
 * appends one dot or resets to the prefix, then starts itself again by name as a new coroutine.
 * Hide clears the dots, resets the counters and stops the coroutine by that name.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

	public static LoadingScreen Instance;
	public bool dontDestroy;
	public GameObject loadingScreen;
	public UILabel loadingLabel;
	public string labelPerfix = "Loading";
	public float labelUpdateTime = 1f;
	private int maxPoints = 3;
	public bool isShown;
	private float labelUpdateTimer;
	private int currentPoints;


	void Awake()
	{
		if (dontDestroy)
		{
			DontDestroyOnLoad(gameObject);

			if (Instance != null)
			{
				Destroy(gameObject);
			}
			else
			{
				Instance = this;
			}
		}
		else
			Instance = this;

        loadingScreen.SetActive(false);
		loadingLabel.text = labelPerfix;
    }


	void Update()
	{
		if (Application.isLoadingLevel && !isShown)
		{
			Show();
		}
		else if (!Application.isLoadingLevel && isShown)
		{
			Hide();
		}
	}

    public void Show()
    {
        loadingScreen.SetActive(true);
        isShown = true;
		loadingLabel.text = labelPerfix;
    }

    public void Hide()
    {
        loadingScreen.SetActive(false);
        isShown = false;
		labelUpdateTimer = 0;
		loadingLabel.text = labelPerfix;
		currentPoints = 0;
		StopCoroutine("LabelUpdate");
    }
	
	public IEnumerator LabelUpdate()
    {
    	yield return new WaitForSeconds(labelUpdateTime);
		
		currentPoints++;

		// With maxPoints 3 the label cycles through Loading, Loading., Loading.., and Loading...,
		// then returns to Loading on the fourth tick.
		if (currentPoints > maxPoints)
		{
			currentPoints = 0;
			loadingLabel.text = labelPerfix;
		}
		else
		{
			loadingLabel.text += ".";
		}
		
		StartCoroutine("LabelUpdate");
    }
}
