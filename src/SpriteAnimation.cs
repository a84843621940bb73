/*
 * Flips a SpriteRenderer through the sprites array at framesPerSecond, stepping in FixedUpdate.
 * Start copies sprites into mSpriteList. Play resets to the first frame and starts playback, and
 * Stop halts it and resets. PerformAction advances one frame each time accumulated time exceeds
 * one frame's length, then wraps when loop is set or holds on the last frame otherwise.
 * SetSpriteList swaps in a new array and shows its first sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteAnimation : MonoBehaviour
{
	[SerializeField][HideInInspector] protected int mFPS = 30;
	[HideInInspector][SerializeField] protected string mPrefix = string.Empty;
	[SerializeField][HideInInspector] protected bool mLoop = true;
	[SerializeField][HideInInspector] protected bool mSnap = true;
	protected SpriteRenderer mSprite;
	protected float mDelta;
	protected int mIndex;
	public Sprite[] sprites;
	protected bool mActive = true;
	protected List<Sprite> mSpriteList = new List<Sprite>();

    public int framesPerSecond = 30;
    public bool loop = true;
    private int frames;

	void Start ()
	{
		RebuildSpriteList();
		frames = mSpriteList.Count;
	}

    void FixedUpdate()
    {
        PerformAction();
    }

    public void RebuildSpriteList ()
    {
		if (mSprite == null) mSprite = GetComponent<SpriteRenderer>();
		mSpriteList.Clear();

		// The list stays empty when there is no SpriteRenderer or no sprites, which keeps Reset
		// and PerformAction from touching the renderer.
		if (mSprite != null && sprites.Length > 0)
		{
			foreach (Sprite sp in sprites)
			{
                mSpriteList.Add(sp);
			}
		}
    }

	public void Reset()
    {
		mIndex = 0;
		if (mSprite != null && mSpriteList.Count > 0) mSprite.sprite = mSpriteList[mIndex];
	}
    
    private bool mIsPlaying = false;
    public void Play()
    {
        Reset();
        if (mIsPlaying != true)
		{
            mIsPlaying = true;
		}
    }
    public void Stop()
    {
        if (mIsPlaying == true)
        {
            mIsPlaying = false;
            Reset();
        }
    }

    public void PerformAction()
    {
        // At least two frames are needed, so a single sprite never advances.
        if (mIsPlaying && mSpriteList.Count > 1 && framesPerSecond > 0f)
        {
            mDelta += Time.deltaTime;
            float rate = 1f / framesPerSecond;
            // Example at 30 fps: rate is about 0.0333. With 0.02-second fixed steps, a frame
            // advances roughly every second step, and the leftover time carries over in mDelta.
            if (rate < mDelta)
            {
                mDelta = (rate > 0f) ? mDelta - rate : 0f;

                if (++mIndex >= mSpriteList.Count)
                {
                    if (loop)
                    {
                        Reset();
                    }
                    else
                    {
                        mIndex = mSpriteList.Count - 1;
                    }
                }
                    

                mSprite.sprite = mSpriteList[mIndex];
            }
        }
    }

    public void SetSpriteList(Sprite[] newSpriteList)
    {
        sprites = newSpriteList;
        RebuildSpriteList();
        // Needs a non-empty array and a SpriteRenderer; otherwise mSpriteList is empty and
        // indexing 0 throws.
        mSprite.sprite = mSpriteList[0];
    }
}
