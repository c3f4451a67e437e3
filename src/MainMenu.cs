/*
 * Runs the main menu. It shows the current and best rank, sizes the window, toggles mute, and
 * switches between the header, the credits and a two-page manual by enabling canvases found by
 * name. Rank and volume are kept in PlayerPrefs under "rank", "bestRank" and "volume", each
 * defaulting to 1. The show flags drive Update, where a left click advances or closes whichever
 * overlay is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	bool creditsShowing;
	bool manualShowing;
	bool manualPageTwoShowing;

	float volume;
	GameObject muteButton;
	public Sprite muteSprite;
	public Sprite unMuteSprite;

	void Start(){

		SetResolution();

		// The best rank is raised only here, when the menu loads with a higher current rank.
		int currentRank = PlayerPrefs.GetInt("rank", 1);
		int highestRank = PlayerPrefs.GetInt("bestRank", 1);
		if (currentRank > highestRank){
			PlayerPrefs.SetInt("bestRank", currentRank);
		}
		GameObject.Find("RankText").GetComponent<Text>().text = "Rank: " + currentRank;
		GameObject.Find("RankTextHighest").GetComponent<Text>().text = "Best Rank: " + PlayerPrefs.GetInt("bestRank", 1);

		volume = PlayerPrefs.GetInt("volume", 1);
		muteButton = GameObject.Find("MuteButton");
		UpdateMuteSprite();
	}

	/// <summary>
	/// Picks a windowed portrait size from the monitor height; for example, 1440 passes the 1280
	/// check and gets 720 by 1280.
	/// </summary>
	void SetResolution(){
		int height = Screen.currentResolution.height;
		if (height >= 1600){
			Screen.SetResolution(900, 1600, false);
		}
		else if (height >= 1280){
			Screen.SetResolution(720, 1280, false);
		}
		else if (height >= 1080){
			Screen.SetResolution(540, 960, false);
		}
		else if (height >= 800){
			Screen.SetResolution(432, 768, false);
		}
		else{
			Screen.SetResolution(360, 640, false);
		}
	}

	void Update(){
        if (creditsShowing && Input.GetMouseButtonDown(0)){
			CloseCredits();
		}
		// Page two is checked before page one, so the click that opens page two does not also
		// close the manual in the same frame.
		if (manualPageTwoShowing && Input.GetMouseButtonDown(0)){
			CloseManual();
		}
		if (manualShowing && Input.GetMouseButtonDown(0)){
			ShowManualPageTwo();
		}
		if (Input.GetKeyDown("m")){
			MuteSwitch();
		}
    }

    public void StartGame(){
    	SceneManager.LoadScene("main");
    }

    void UpdateMuteSprite(){
    	// Only exactly 1 counts as unmuted; any other stored value shows the mute sprite.
    	if (volume == 1f){
			muteButton.GetComponent<Image>().sprite = unMuteSprite;
		}
		else{
			muteButton.GetComponent<Image>().sprite = muteSprite;
		}
    }

    /// <summary>
    /// Flips between 1 and 0 and stores the result under "volume", the same key SoundPlayer reads.
    /// </summary>
    public void MuteSwitch(){
    	if (volume == 1f){
			volume = 0f;
			PlayerPrefs.SetInt("volume", 0);
		}
		else{
			volume = 1f;
			PlayerPrefs.SetInt("volume", 1);
		}
		UpdateMuteSprite();
    }

    public void ResetRank(){
    	PlayerPrefs.SetInt("rank", 1);
    	GameObject.Find("RankText").GetComponent<Text>().text = "Rank: " + PlayerPrefs.GetInt("rank", 1);
    }

    /// <summary>
    /// Copies bestRank into rank and refreshes both labels.
    /// </summary>
    public void SetRankToBest(){
    	int highestRank = PlayerPrefs.GetInt("bestRank", 1);
    	PlayerPrefs.SetInt("rank", highestRank);
    	GameObject.Find("RankText").GetComponent<Text>().text = "Rank: " + PlayerPrefs.GetInt("rank", 1);
    	GameObject.Find("RankTextHighest").GetComponent<Text>().text = "Best Rank: " + PlayerPrefs.GetInt("bestRank", 1);
    }

    public void ShowCredits(){
    	GameObject.Find("Header").GetComponent<Canvas>().enabled = false;
    	GameObject.Find("CreditsCanvas").GetComponent<Canvas>().enabled = true;
    	creditsShowing = true;
    }

    public void CloseCredits(){
    	GameObject.Find("CreditsCanvas").GetComponent<Canvas>().enabled = false;
    	GameObject.Find("Header").GetComponent<Canvas>().enabled = true;
    	creditsShowing = false;
    }

    public void ShowManual(){
    	GameObject.Find("Header").GetComponent<Canvas>().enabled = false;
    	GameObject.Find("ManualPage1Canvas").GetComponent<Canvas>().enabled = true;
    	manualShowing = true;
    }

    public void ShowManualPageTwo(){
    	manualShowing = false;
    	manualPageTwoShowing = true;
    	GameObject.Find("ManualPage1Canvas").GetComponent<Canvas>().enabled = false;
    	GameObject.Find("ManualPage2Canvas").GetComponent<Canvas>().enabled = true;
    }

    public void CloseManual(){
    	GameObject.Find("ManualPage2Canvas").GetComponent<Canvas>().enabled = false;
    	GameObject.Find("Header").GetComponent<Canvas>().enabled = true;
    	manualPageTwoShowing = false;
    }
}
