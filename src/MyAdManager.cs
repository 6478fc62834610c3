/*
 * Fills a promo panel, with child 0 text set to the game name and child 1 image set to the poster,
 * tinted white; its two buttons open the video or download URL.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MyAdManager : MonoBehaviour {

    public string gameName="Our Games";
    public string downloadLink;
    public string videoLink;
    public Sprite posterImage;
    
    void Start () {
		transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = gameName;
        transform.GetChild(1).GetComponent<Image>().sprite = posterImage;

        transform.GetChild(1).GetComponent<Image>().color = Color.white;
    }

    public void OpenYoutubVideo()
    {
         Application.OpenURL(videoLink);
    }
    
    public void InstallNow()
    {
          Application.OpenURL(downloadLink);
    }
}
