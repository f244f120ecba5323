using UnityEngine;

/// <summary>
/// Plays a numbered texture sequence on this object's material, looping or holding the last frame.
/// </summary>
public class DORRITORSplashAnimator : MonoBehaviour 
{
	
	#region Constants
	private const string TEXTURE_PATH = "Textures/DORRITOR Sequence/dorritor";
	private const int ANIMATION_FRAMES = 64;
	#endregion
	
	
	#region Variable declaration
	public bool loop;
	
	private int m_currentFrame;
	private float m_timeStamp;
	private int FRAMES_PER_SECOND = 24;
	private Texture[] m_animationFrames = new Texture[ANIMATION_FRAMES];
	#endregion
	
	// Use this for initialization
	void Start () 
	{
		//Load animation textures
		for (int ctr = 0; ctr < ANIMATION_FRAMES; ctr++)
		{
			// Frame files are numbered from 10001, so frames 0..63 load names ending 10001..10064.
			m_animationFrames[ctr] = Resources.Load(TEXTURE_PATH + (10001 + ctr)) as Texture;
		}
		//Set first texture
		renderer.material.mainTexture = m_animationFrames[m_currentFrame];
		m_timeStamp = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Change animation frame depending on number of FRAMES_PER_SECOND
		if (Time.time - m_timeStamp > 1f/FRAMES_PER_SECOND)
		{
			m_timeStamp = Time.time;
			m_currentFrame++;
			if (m_currentFrame >= ANIMATION_FRAMES)
			{
				if (loop)
				{
					m_currentFrame = 0;
				}
				else
				{
					// Without looping the last frame, index 63, stays on screen.
					m_currentFrame = ANIMATION_FRAMES - 1;
				}
			}
			renderer.material.mainTexture = m_animationFrames[m_currentFrame];
		}
	}
}
