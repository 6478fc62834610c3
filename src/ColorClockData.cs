/*
 * Switches a clock's sprites and colours between an inactive and an active look.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ColorClockData {
	
	public GameManagerData colorData;
	public SpriteRenderer clock;
	public SpriteRenderer kim;
	public SpriteRenderer intClock;
	public SpriteRenderer center;
	public Sprite[] spriteTarget = new Sprite[2];

	public void DeActiveLock(){
		kim.sprite = spriteTarget [0];
		// Picks colours by cycling on the level: level 5 with 3 colours uses index 1. The arrays
		// must not be empty, and currenLevel must be at least 1.
		SetClock(colorData.BackGround[(colorData.currenLevel-1)%colorData.BackGround.Length], colorData.ClockBackGround[(colorData.currenLevel-1) % colorData.ClockBackGround.Length]);
		intClock.gameObject.SetActive (false);
	}

	public void ActiveLock(){
		kim.sprite = spriteTarget [1];
		intClock.gameObject.SetActive (true);
		SetClock(colorData.Clock, colorData.ActiveClock);
	}

	/// <summary>
	/// Only clockColor is applied; the other renderers are set to white.
	/// </summary>
	public void SetClock(Color backGroundColor, Color clockColor){

		clock.color = clockColor;
		intClock.color = Color.white;

		kim.color = Color.white;
		center.color = Color.white;
	}
}
