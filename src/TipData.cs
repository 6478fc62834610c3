/*
 * Asset holding two lists of tip strings, one for a win and one for a game over.
 */
using UnityEngine;

[System.Serializable]
public class TipData : ScriptableObject {

	public string[] winTip;
	public string[] gameOverTip;
}
