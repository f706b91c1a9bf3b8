/*
 * Runs the weapon shop screen: Start builds one Guns object per weapon from the Inspector arrays,
 * seeding PlayerPrefs on the first launch and loading saved progress afterwards, then reads the
 * saved balance and shows the current weapon. Next and Prev move Constants.currentWeapon between
 * startWeapon and EndWeapon, while Buy and upgrade spend Constants.CurrentBalance, save the gun
 * and call DisplayCurrentWeapon to redraw prices, bars and buttons. Update adjusts button states
 * every frame on top of that redraw, and Select copies the stats into Constants before loading the
 * level selection scene. Cash packs are passed by name to a PurchaseHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSelectionEconomy : MonoBehaviour 
{
	public Image outOfCashPanel;
	
	public Image shopPanel;
	
	public Image BuyConfirmationBox;
	public GameObject purchaseHandler;
	
	private int itemNo;
	private string itemName;
	private float itemPrice;
	private float itemReturnValue;
	
	[Space(10)]
	public Button Select;
	public Button Buy;
	public Button Next;
	public Button Prev;
	
	[HideInInspector]
	public int startWeapon;
	[HideInInspector]
	public int EndWeapon;

	[Space(10)]
	public Image weaponImage;
	public Image lockImage;
	
	[Space(10)]
	public Text currentBalance;
	public Text currentBalance2;
	public Text weaponPrice;
	public Text weaponName;
	/// <summary>
	/// One entry per weapon, indexed by Constants.currentWeapon; Start creates the entries before
	/// SetGuns fills them.
	/// </summary>
	private Guns[] guns = new Guns[Constants.totalWeapons];
	/// <summary>
	/// Index order is range, damage, clip size, zoom, reload time, matching upgradeValue,
	/// upgradePrice, upgradeBarImage and the argument of upgrade.
	/// </summary>
	[Space(10)]
	public Button[] upgradeButtons = new Button[5];
	/// <summary>
	/// Per-weapon defaults that SetGuns copies into guns; after the first launch, the saved name
	/// and unlock status win over gunName and gunlockedStatus.
	/// </summary>
	[Space(10)]
	public string [] gunName = new string [10];
	public bool[] gunlockedStatus = new bool[10];
	public float [] gunPrice = new float [10];
	
	[Space(10)]
	public float[] minDamage = new float[10];
	public float[] maxDamage = new float[10];
	[Space(10)]
	public float[] minRange = new float[10];
	public float[] maxRange = new float[10];
	[Space(10)]
	public float[] minClipSize = new float[10];
	public float[] maxClipSize = new float[10];
	[Space(10)]
	public float[] minZoom = new float[10];
	public float[] maxZoom = new float[10];
	[Space(10)]
	public float[] minReloadTime = new float[10];
	public float[] maxReloadTime = new float[10];
	
	[Space(10)]
	public Sprite[] WeaponImageSprites = new Sprite[Constants.totalWeapons];
	[Space(10)]
	public Text[] upgradeValue= new Text[5];
	public Text[] upgradePrice = new Text[5];
	public Image[] upgradeBarImage = new Image[5];
	
	/// <summary>
	/// Prices of the five upgrades for the weapon on screen; DisplayCurrentWeapon recomputes them
	/// and upgrade charges them.
	/// </summary>
	private float[] WeaponUpgradePrice = new float[5];
	
	/// <summary>
	/// Fills in proportion to the value: range 60 with max 100 gives 0.6.
	/// </summary>
	private void setUpgradeBarValue(Image bar,float value,float max) {
		bar.fillAmount=value/max;
	}
	
	/// <summary>
	/// Used for zoom and reload time; the bar is full when value equals max, e.g. reload time 3
	/// with max 1.5 gives 1 - 1.5/3 = 0.5.
	/// </summary>
	private void setNegativeUpgradeBarValue(Image bar,float value, float max) {
		bar.fillAmount =  1 - ((value-max)/value);
	}
	
	/// <summary>
	/// Copies the Inspector arrays into each gun, then either writes its fresh state to PlayerPrefs
	/// (first launch, with all upgrade factors still 0) or loads its saved name and unlock status;
	/// in both cases refreshAttributeValues then rebuilds the stats from the saved factors.
	/// </summary>
	private void SetGuns(bool firstTime){
		for(int i = 0; i < Constants.totalWeapons; i++){
			guns[i].gunID = i;
			guns[i].gunName = gunName[i];
			guns[i].unlocked = gunlockedStatus[i];
			guns[i].gunPrice = gunPrice[i];
			
			guns[i].damageMax = maxDamage[i]; 
			guns[i].damageMin = minDamage[i];
			
			guns[i].rangeMax = maxRange[i];
			guns[i].rangeMin = minRange[i];
			
			guns[i].clipSizeMax = maxClipSize[i];
			guns[i].clipSizeMin = minClipSize[i];
			
			guns[i].ZoomMax = maxZoom[i];
			guns[i].ZoomMin= minZoom[i];
			
			guns[i].reloadTimeMax = maxReloadTime[i];
			guns[i].reloadTimeMin = minReloadTime[i];
			
			if(firstTime){
				guns[i].SavePrefs();
			}else{
				guns[i].loadPrefs();
			}
			
			guns[i].refreshAttributeValues();
			
			
		}
	}
	
	void Start () 
	{
		
		BuyConfirmationBox.gameObject.SetActive(false);
		outOfCashPanel.gameObject.SetActive(false);
		shopPanel.gameObject.SetActive(false);
		
		
		// Every visit to the shop starts at the first weapon.
		Constants.currentWeapon=0;
		// The guns must exist before SetGuns writes into them.
		for(int i = 0; i < Constants.totalWeapons; i++){
			guns[i] = new Guns();
		}
		// The oneTimeOnly key marks that the initial gun records were written, so this branch runs
		// once per PlayerPrefs store.
		if(!PlayerPrefs.HasKey("oneTimeOnly")){
			Debug.Log("FirstTime");
			SetGuns(true);
			PlayerPrefs.SetInt("oneTimeOnly",1);
		}else{
			SetGuns(false);
		}
		
		lockImage.gameObject.SetActive(false);
		
		// Loaded before DisplayCurrentWeapon so the first redraw shows the saved balance; with no
		// key, the default in Constants is stored.
		if(PlayerPrefs.HasKey("CurrentBalance")) {
			Constants.CurrentBalance = PlayerPrefs.GetFloat("CurrentBalance");
		}
		else {
			PlayerPrefs.SetFloat("CurrentBalance",Constants.CurrentBalance);
		}
		
		DisplayCurrentWeapon();
	}
	
	public void DisplayCurrentWeapon(){
		
		currentBalance.text = Constants.CurrentBalance.ToString();
		weaponName.text = guns[Constants.currentWeapon].gunName.ToString();
		weaponImage.sprite = WeaponImageSprites[Constants.currentWeapon];
		
		// Each price grows with the upgrades bought: (factor + 1) times a base, so range at factor
		// 2 costs 3 × 275 = 825.
		WeaponUpgradePrice[0] = (guns[Constants.currentWeapon].rangeFactor+1) * 275;
		WeaponUpgradePrice[1] = (guns[Constants.currentWeapon].damageFactor+1) * 250;
		WeaponUpgradePrice[2] = (guns[Constants.currentWeapon].clipSizeFactor+1) * 300;
		WeaponUpgradePrice[3] = (guns[Constants.currentWeapon].ZoomFactor+1) * 225;
		WeaponUpgradePrice[4] = (guns[Constants.currentWeapon].reloadTimeFactor+1) * 200;
		
		for(int i = 0 ; i < 5;i++){
			Debug.Log("Price :"+WeaponUpgradePrice[i]);
		}
		for(int i =0 ; i < 5;i++){
			upgradePrice[i].text = WeaponUpgradePrice[i].ToString();
		}
		
		// Shows the gain per upgrade, which is the min-to-max span divided by the possible
		// upgrades, rounded up.
		upgradeValue[0].text = "[+"+Mathf.Ceil(guns[Constants.currentWeapon].RangeUpdateValue())+"]";
		
		upgradeValue[1].text = "[+"+Mathf.Ceil(guns[Constants.currentWeapon].DamageUpdateValue())+"]";
		
		upgradeValue[2].text = "[+"+Mathf.Ceil(guns[Constants.currentWeapon].ClipSizeUpdateValue())+"]";
		
		// The zoom step is floored and sign-flipped, so a step of -1 reads "[+1X]"; reload time
		// shows the raw step in seconds.
		upgradeValue[3].text = "[+"+Mathf.Floor(guns[Constants.currentWeapon].ZoomUpdateValue())*-1+"X]";
		upgradeValue[4].text = "["+guns[Constants.currentWeapon].ReloadTimeUpdateValue()+"s]";
		
		setUpgradeBarValue(upgradeBarImage[0],guns[Constants.currentWeapon].range,maxRange[Constants.currentWeapon]);
		setUpgradeBarValue(upgradeBarImage[1],guns[Constants.currentWeapon].damage,maxDamage[Constants.currentWeapon]);
		setUpgradeBarValue(upgradeBarImage[2],guns[Constants.currentWeapon].clipSize,maxClipSize[Constants.currentWeapon]);
		
		setNegativeUpgradeBarValue(upgradeBarImage[3],guns[Constants.currentWeapon].Zoom,maxZoom[Constants.currentWeapon]);
		setNegativeUpgradeBarValue(upgradeBarImage[4],guns[Constants.currentWeapon].reloadTime,maxReloadTime[Constants.currentWeapon]);
		
		// Unlocked weapons show Select and enable all five upgrades, and Update then disables any
		// whose stat already equals its max. Locked weapons show Buy and the price instead.
		if(guns[Constants.currentWeapon].unlocked){
			weaponPrice.text = "UNLOCKED" ;
			Buy.gameObject.SetActive(false);
			Select.gameObject.SetActive(true);
			lockImage.gameObject.SetActive(false);
			for(int i = 0; i < 5 ; i++){
				upgradeButtons[i].interactable = true;
			}
		}else{
			
			for(int i = 0; i < 5 ; i++){
				upgradeButtons[i].interactable = false;
			}
			lockImage.gameObject.SetActive(true);
			weaponPrice.text = "PRICE : "+ guns[Constants.currentWeapon].gunPrice.ToString()+" $";
			Select.gameObject.SetActive(false);
			Buy.gameObject.SetActive(true);
		}
		
		// When the range holds only one weapon there is nowhere to page, so both arrows are
		// hidden.
		if(Constants.currentWeapon == startWeapon && Constants.currentWeapon == EndWeapon){
			setButtonsDeActive();
		}
		
		Debug.ClearDeveloperConsole();
		
		
		
		Debug.Log(guns[Constants.currentWeapon].gunID.ToString());
		Debug.Log(guns[Constants.currentWeapon].gunName.ToString());
		Debug.Log(guns[Constants.currentWeapon].gunPrice.ToString());
		Debug.Log(guns[Constants.currentWeapon].unlocked.ToString());
		Debug.Log(guns[Constants.currentWeapon].range.ToString()+" : "+guns[Constants.currentWeapon].rangeFactor.ToString());
		Debug.Log(guns[Constants.currentWeapon].damage.ToString()+" : "+guns[Constants.currentWeapon].damageFactor.ToString());
		Debug.Log(guns[Constants.currentWeapon].clipSize.ToString()+" : "+guns[Constants.currentWeapon].clipSizeFactor.ToString());
		Debug.Log(guns[Constants.currentWeapon].Zoom.ToString()+" : "+guns[Constants.currentWeapon].ZoomFactor.ToString());
		Debug.Log(guns[Constants.currentWeapon].reloadTime.ToString()+" : "+guns[Constants.currentWeapon].reloadTimeFactor.ToString());
			
	}
	
	public void setButtonsActive() {
		Next.gameObject.SetActive(true);
		Prev.gameObject.SetActive(true);
	}
	
	public void  setButtonsDeActive(){
		Next.gameObject.SetActive(false);
		Prev.gameObject.SetActive(false);
	}
	
	public void OnBackButtonPressed() {
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("Main_Menu");
	}
	
	/// <summary>
	/// Ids 1 to 4 pick a cash pack and open the confirmation box; any other id only plays the click
	/// sound.
	/// </summary>
	public void buyItem(int id) {
		GetComponent<AudioSource>().Play();
		switch(id) {
		case 1:itemNo =id;itemName="cash_pile1";itemPrice=0.99f;itemReturnValue=5000;
			BuyConfirmationBox.gameObject.SetActive(true);
				break;
		
		case 2:itemNo =id;itemName="cash_pile2";itemPrice=1.50f;itemReturnValue=10000;
			BuyConfirmationBox.gameObject.SetActive(true);
				break;
		case 3:itemNo =id;itemName="cash_pile3";itemPrice=1.99f;itemReturnValue=25000;
				BuyConfirmationBox.gameObject.SetActive(true);
				break;
		case 4:itemNo =id;itemName="cash_pile4";itemPrice=2.99f;itemReturnValue=50000;
			BuyConfirmationBox.gameObject.SetActive(true);
				break;
		}
		
	}
	
	/// <summary>
	/// Only itemName reaches the PurchaseHandler; the other fields set by buyItem are not read
	/// here.
	/// </summary>
	public void buySelectedItem() {
		GetComponent<AudioSource>().Play();
		BuyConfirmationBox.gameObject.SetActive(false);
		purchaseHandler.GetComponent<PurchaseHandler>().Purchase(itemName);
	}
	
	public void CancelBuyingSelectedItem() {
		GetComponent<AudioSource>().Play();
		BuyConfirmationBox.gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// The primary slot is always gun 0 with its clip size rounded up; the secondary slot is the
	/// gun on screen with its clip size unchanged. Update hides Select while gun 0 is shown.
	/// </summary>
	public void OnSelectButtonPressed(){
		GetComponent<AudioSource>().Play();
		Constants.selectedWeapon=Constants.currentWeapon;
		
		Constants.PrimaryWeaponRange = guns[0].range;
		Constants.PrimaryWeaponDamage = guns[0].damage;
		Constants.PrimaryWeaponClipSize = Mathf.Ceil(guns[0].clipSize);
		Constants.PrimaryWeaponZoom = guns[0].Zoom;
		Constants.PrimaryWeaponReloadTime = guns[0].reloadTime;
		
		
		Constants.SecondaryWeaponRange = guns[Constants.selectedWeapon].range;
		Constants.SecondaryWeaponDamage = guns[Constants.selectedWeapon].damage;
		Constants.SecondaryWeaponClipSize = guns[Constants.selectedWeapon].clipSize;
		Constants.SecondaryWeaponZoom = guns[Constants.selectedWeapon].Zoom;
		Constants.SecondaryWeaponReloadTime = guns[Constants.selectedWeapon].reloadTime;
		Application.LoadLevel("Level_Selection");
	}
	
	/// <summary>
	/// The price may equal the balance. The unlock and the new balance are both saved before the
	/// screen is redrawn to show Select.
	/// </summary>
	public void OnBuyButtonPressed(){
		GetComponent<AudioSource>().Play();
		if(guns[Constants.currentWeapon].gunPrice <= Constants.CurrentBalance ){
			Constants.CurrentBalance -= guns[Constants.currentWeapon].gunPrice;
			guns[Constants.currentWeapon].unlocked = true;
			guns[Constants.currentWeapon].SavePrefs();
			PlayerPrefs.SetFloat("CurrentBalance",Constants.CurrentBalance);
			DisplayCurrentWeapon();
		}else{
			outOfCashPanel.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Stops at EndWeapon; at the end the arrow hides instead of wrapping around.
	/// </summary>
	public void OnNextButtonPressed(){
		GetComponent<AudioSource>().Play();
		if(Constants.currentWeapon < EndWeapon){
			Constants.currentWeapon++;
			DisplayCurrentWeapon();
			Prev.gameObject.SetActive(true);
			}
		else{
			Next.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Mirrors OnNextButtonPressed, bounded below by startWeapon.
	/// </summary>
	public void OnPrevButtonPressed(){
		GetComponent<AudioSource>().Play();
		if(Constants.currentWeapon > startWeapon){
			Constants.currentWeapon--;
			DisplayCurrentWeapon();
			Next.gameObject.SetActive(true);
		}else{
			Prev.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// i selects the stat in the order range, damage, clip size, zoom, reload time, charged at the
	/// price from the last DisplayCurrentWeapon; the redraw after a purchase raises the next price.
	/// An out-of-range i changes nothing.
	/// </summary>
	public void upgrade(int i) {
		GetComponent<AudioSource>().Play();
		if(i==0){
			if(WeaponUpgradePrice[i] <= Constants.CurrentBalance){
				Constants.CurrentBalance-= WeaponUpgradePrice[i];
				guns[Constants.currentWeapon].SetRangeUpgradeVal();
				guns[Constants.currentWeapon].SavePrefs();
				DisplayCurrentWeapon();
			}else{
				outOfCashPanel.gameObject.SetActive(true);
			}
		}else if(i==1){
			if(WeaponUpgradePrice[i] <= Constants.CurrentBalance){
				Constants.CurrentBalance-= WeaponUpgradePrice[i];
				guns[Constants.currentWeapon].SetDamageUpgradeVal();
				guns[Constants.currentWeapon].SavePrefs();
				DisplayCurrentWeapon();
			}else{
				outOfCashPanel.gameObject.SetActive(true);
			}
		}else if(i==2){
			if(WeaponUpgradePrice[i] <= Constants.CurrentBalance){
				Constants.CurrentBalance-= WeaponUpgradePrice[i];
				guns[Constants.currentWeapon].SetClipSizeUpgradeVal();
				guns[Constants.currentWeapon].SavePrefs();
				DisplayCurrentWeapon();
			}else{
				outOfCashPanel.gameObject.SetActive(true);
			}
		}else if(i==3){
			if(WeaponUpgradePrice[i] <= Constants.CurrentBalance){
				Constants.CurrentBalance-= WeaponUpgradePrice[i];
				guns[Constants.currentWeapon].SetZoomUpgradeVal();
				guns[Constants.currentWeapon].SavePrefs();
				DisplayCurrentWeapon();
			}else{
				outOfCashPanel.gameObject.SetActive(true);
			}
		}else if(i==4){
			if(WeaponUpgradePrice[i] <= Constants.CurrentBalance){
				Constants.CurrentBalance-= WeaponUpgradePrice[i];
				guns[Constants.currentWeapon].SetReloadUpgradeVal();
				guns[Constants.currentWeapon].SavePrefs();
				DisplayCurrentWeapon();
			}else{
				outOfCashPanel.gameObject.SetActive(true);
			}
		}
		
		// This runs on every call, so the balance is written even when nothing was bought.
		PlayerPrefs.SetFloat("CurrentBalance",Constants.CurrentBalance);
		
	}
	
	public void Shop() {
		GetComponent<AudioSource>().Play();
		shopPanel.gameObject.SetActive(true);
	}
	
	public void backToWS() {
		GetComponent<AudioSource>().Play();
		outOfCashPanel.gameObject.SetActive(false);
		shopPanel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Refreshes the balance texts and the navigation and upgrade buttons each frame. Upgrade
	/// buttons are disabled only here, by exact equality of the stat with its max, and
	/// DisplayCurrentWeapon re-enables them.
	/// </summary>
	void Update () {
	
		currentBalance.text = Constants.CurrentBalance.ToString();
		currentBalance2.text = Constants.CurrentBalance.ToString();
		
		if(Constants.currentWeapon == 0){
			Select.gameObject.SetActive(false);
		}else{
			Select.gameObject.SetActive(true);
		}
		if(Constants.currentWeapon == EndWeapon){
			Next.gameObject.SetActive(false);
		}else if(Constants.currentWeapon == startWeapon){
			Prev.gameObject.SetActive(false);
		}else{
			setButtonsActive();
		}
		
		if(guns[Constants.currentWeapon].range == maxRange[Constants.currentWeapon]){
			upgradeButtons[0].interactable = false;
		}
		if(guns[Constants.currentWeapon].damage == maxDamage[Constants.currentWeapon]){
			upgradeButtons[1].interactable = false;
		}
		if(guns[Constants.currentWeapon].clipSize == maxClipSize[Constants.currentWeapon]){
			upgradeButtons[2].interactable = false;
		}
		if(guns[Constants.currentWeapon].Zoom == maxZoom[Constants.currentWeapon]){
			upgradeButtons[3].interactable = false;
		}
		if(guns[Constants.currentWeapon].reloadTime == maxReloadTime[Constants.currentWeapon]){
			upgradeButtons[4].interactable = false;
		}
		// Escape leaves the shop for the main menu like the back button, but without the click
		// sound.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("Main_Menu");
		}
	}
}
