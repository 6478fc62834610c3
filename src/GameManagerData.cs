/*
 * Shared game settings asset. The star and sound values are read from and written to PlayerPrefs,
 * not stored in the asset. The other fields are colours, level progress, per-level times and audio
 * clips.
 */
using System;
using UnityEngine;

[Serializable]
public class GameManagerData : ScriptableObject
{
    public int highScore;
    public int star
    {
        // Returns 0 when no star count has been saved.
        get { return PlayerPrefs.GetInt("StarPref"); }
        set {
            // Negative values are saved as 0, so spending more stars than are held leaves 0.
            if (value < 0)
                PlayerPrefs.SetInt("StarPref", 0);
            else
                PlayerPrefs.SetInt("StarPref", value);
        }
    }
	public int levelUnlock = 1;

	public int currenLevel = 1;
    public bool sound
    {
        get {
            // Sound counts as on when no value has been saved.
            if (PlayerPrefs.GetInt("Sound",1) == 1)
                return true;
            else
                return false;
        }
        set {
            if (value)
                PlayerPrefs.SetInt("Sound", 1);
            else
                PlayerPrefs.SetInt("Sound", 0);
        }
    }
    public Color Clock;
    public Color ClockBorder;
    public Color ActiveClock;
    [Range(0,1)]
    public float Alpha;

    [Header("UI")]
    public Color colorUiLock;
    public Color colorUiUnlock;
    public Color colorUiActive;
    [Header("Clock")]
    public Color[] BackGround;
    public Color[] ClockBackGround;
    [Header("TimeData")]
    [Range(0,60)]
    public int[] timeLevel;
    public AudioClip pointClip;
    public AudioClip clockClip;
    public AudioClip winClip;
    public AudioClip gameoverClup;
}
