/*
 * Holds the audio identifiers as two enums: Bgm runs 0 to 2 starting at None, while Sfx starts at
 * 10 with buttonClick and counts up to 32.
 */
using UnityEngine;

public class AudioID
{
	#region Bgm
	public enum Bgm
	{
		None = 0,
		MainMenu,
		GamePlay,
		
	}
	#endregion
	
	#region Sfx
	public enum Sfx
	{
		buttonClick = 10,
		playButton,
		backBoard,
		ring,
		net,
		bounce,
		buzzer,
		countDown3,
		countDown2,
		countDown1,
		go,
		miss,
		ohNo,
		onARoll,
		timeExtended,
		keepItUp,
		niceShotVoice,
		last10Sec,
		last5Sec,
		last4Sec,
		last3Sec,
		last2Sec,
		last1Sec
	}
	#endregion
}
