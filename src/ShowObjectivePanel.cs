/*
 * Shows the target's briefing panel at level start. Play stays paused for 3 seconds and the first
 * five objects stay hidden. The objects are then shown, the minimap is enabled and the panel is
 * hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShowObjectivePanel : MonoBehaviour 
{
	public int targets;

	public Image panel;
	public Image photo;
	
	public Sprite photoSprite;
	
	public Text targetNameText;
	public Text RankText;
	public Text KillReward;

	public string Name;
	public string rank;

	public GameObject []objects = new GameObject[6];
		
    IEnumerator displayObjectivePanel()
	{
		yield return new WaitForSeconds(3);
		Constants.Paused = false;
		// Only indices 0 to 4 are toggled here and in Start, so a sixth slot is left as it is.
		for(int i = 0;i < 5;i++)
		{
			objects[i].SetActive(true);
		}
		Constants.activateMiniMap = true;
		panel.gameObject.SetActive(false);
	}
	void Start()
	{
		for(int i = 0;i < 5;i++)
		{
			objects[i].SetActive(false);
		}
		Constants.Paused = true;
		targetNameText.text = Name;
		RankText.text = rank;
		KillReward.text = "KILL REWARD : "+Constants.targetDeathReward.ToString() +" $" ;
		photo.sprite = photoSprite;
		StartCoroutine(displayObjectivePanel());
	}

}
