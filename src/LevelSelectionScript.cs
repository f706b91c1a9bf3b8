/*
 * Level selection screen. Start reads the highest unlocked level from the PlayerPrefs key
 * "MaxLevel", creating it as 1 on first run, locks every level above it, and preselects and
 * previews that level. Clicking an unlocked level records it in Constants.currentLevel; clicking a
 * locked one shows the lock panel, which ok hides. Select loads the objective scene, while Back
 * and Escape return to weapon selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {

	[HideInInspector]
	int selectedLevel;
	public Image levelImage;
	/// <summary>
	/// These arrays are sized 10 and the loops are fixed at 10; index i belongs to level i + 1.
	/// </summary>
	public Image[] lockImage= new Image[10];
	public Sprite[] levelImageSprites =  new Sprite[10];
	public Button SelectButton;
	public Image[] SelectedImage = new Image[10];

	public GameObject LockBG;
	public void Select(){
		GetComponent<AudioSource>().Play ();
		Application.LoadLevel ("Objective");
	}
	public void ok(){
		GetComponent<AudioSource>().Play ();
		LockBG.gameObject.SetActive (false);
	}
	public void Back(){
		GetComponent<AudioSource>().Play ();
		Application.LoadLevel("Weapon_Selection");
	}
	public void SelectLevel(int LevelButtonNo){
		GetComponent<AudioSource>().Play ();
		// Level numbers start at 1, so arrays are indexed with LevelButtonNo - 1.
		if (LevelButtonNo <= Constants.HighestLevelTobeUnlocked) {

			for (int i=0; i<10; i++) {
				SelectedImage [i].gameObject.SetActive (false);
			}
			SelectedImage [LevelButtonNo - 1].gameObject.SetActive (true);
			Constants.currentLevel = LevelButtonNo;
			this.SelectButton.gameObject.SetActive (true);
			this.levelImage.sprite = this.levelImageSprites[LevelButtonNo-1];
		
		} else {
			LockBG.gameObject.SetActive(true);
		}
	}
	void Start () {

		if(PlayerPrefs.HasKey("MaxLevel")){
			Constants.HighestLevelTobeUnlocked= PlayerPrefs.GetInt("MaxLevel");
		}else{
			PlayerPrefs.SetInt("MaxLevel",1);
			Constants.HighestLevelTobeUnlocked = 1;
		}
		// The screen opens with the highest unlocked level preselected.
		Constants.currentLevel = Constants.HighestLevelTobeUnlocked;
		LockBG.gameObject.SetActive (false);
		for (int i=0; i<10; i++) {
			SelectedImage[i].gameObject.SetActive(false);
		}
		for (int i=0;i<10; i++) {
			lockImage[i].gameObject.SetActive(true);
		}
		// Example: MaxLevel 3 unlocks indices 0 to 2, which are levels 1 to 3.
		for (int i=0;i<Constants.HighestLevelTobeUnlocked; i++) {
			lockImage[i].gameObject.SetActive(false);
		}
		this.SelectedImage [Constants.currentLevel - 1].gameObject.SetActive (true);
		this.levelImage.sprite = this.levelImageSprites [Constants.currentLevel-1];
	}	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel ("Weapon_Selection");
		}
	}
}
