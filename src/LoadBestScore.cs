using UnityEngine;

public class LoadBestScore : MonoBehaviour 
{
	public UILabel bestScore;

	// Use this for initialization
	void Start () 
	{
		// Reads the same key that BondGame.SaveRecords writes, and shows 0 when nothing is stored.
		bestScore.text = PlayerPrefs.GetInt("BestScore", 0).ToString();
	}
}
