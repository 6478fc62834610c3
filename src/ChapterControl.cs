/*
 * Shows a chapter's lock unless the unlocked level reaches the chapter's first level.
 */
using UnityEngine;

public class ChapterControl : MonoBehaviour
{
    public GameObject Lock;
    public GameManagerData gameData;
    public int chapter = 1;
    void OnEnable()
    {
        // Each chapter covers 20 levels: for chapter 3 the first level is 41, so the lock shows
        // while levelUnlock is 40 or less.
        Lock.SetActive(gameData.levelUnlock < (chapter - 1) * 20 + 1);
    }
}
