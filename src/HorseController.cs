using UnityEngine;

/// <summary>
/// Scene singleton with one Animator per BondGame.carModels entry, at the same index.
/// </summary>
public class HorseController : MonoBehaviour
{
	public static HorseController Instance;

	public Animator[] animators;
	public Animator currentAnimator;

	void Awake ()
	{
		Instance = this;
	}

	public void SetAnimatorByIndex(int index)
	{
		currentAnimator = animators[index];
		currentAnimator.enabled = true;
	}
}
