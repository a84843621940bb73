/*
 * Drives a carousel over items, activating the current entry and hiding the previous one, with
 * wraparound at both ends. Load passes the chosen index to BondGame.Open and swaps the select
 * panel for the game panel. Close reverses that swap and hides the 3D scene.
 */
using UnityEngine;

public class BondSelect : MonoBehaviour
{

	public static BondSelect Instance;

	public GameObject selectContainer;
    public GameObject gameContainer;

    public GameObject[] items;
	private int levelIndex;
	private int maxIndex;
	private int prevIndex;

	// Use this for initialization
	void Awake ()
	{
		Instance = this;
		// items must not be empty, and items[0] starts visible to match levelIndex 0.
		maxIndex = items.Length - 1;
		items[0].SetActive(true);
	}
	
	void Start () 
	{
		ShowSelect();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void SwitchLeft()
	{
		prevIndex = levelIndex;
		
		// Example with 4 items: moving left from 0 goes to 3, and moving right from 3 goes back to
		// 0.
		if ( levelIndex == 0 )
		{
			levelIndex = maxIndex;
		}
		else
		{
			levelIndex--;
		}
		
		items[levelIndex].SetActive(true);
		items[prevIndex].SetActive(false);
		
	}
	
	public void SwitchRight()
	{
		prevIndex = levelIndex;
		
		items[levelIndex].SetActive(false);
		
		if ( levelIndex == maxIndex )
        {
            levelIndex = 0;
        }
        else
        {
            levelIndex++;
        }
		
		items[levelIndex].SetActive(true);
		items[prevIndex].SetActive(false);

	}
	
	public void ShowSelect()
    {
		selectContainer.SetActive(true);
        gameContainer.SetActive(false);
    }
	
	public void CloseSelect()
	{
		selectContainer.SetActive(false);
        gameContainer.SetActive(true);
	}

    public void Load()
    {
        BondGame.Instance.Open(levelIndex);
		CloseSelect();
    }
	
	public void Close()
    {
		ShowSelect();
		BondGame.Instance.Close();
    }

}
