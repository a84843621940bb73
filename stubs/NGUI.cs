// Stand-in for the NGUI widgets the game uses; nothing is drawn, the host prints what they show.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public float alpha = 1f;
}

public class UI2DSprite : MonoBehaviour
{
}
