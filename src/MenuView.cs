/*
 * Builds the main game menu from its child objects and turns each tap into a string event on the
 * injected dispatcher, which other code handles. Init must run first. It looks up the fixed child
 * objects by path, adds Button components wired to the click handlers, and dispatches the two item
 * reset events. After that, the Update and Reset methods are called with values to redraw score,
 * level, progress and item counters. ShowTipsUI, ShowBoxAdBtn and Open_IosBox switch groups of
 * buttons on and off. On iPhone, the box-related buttons also depend on GameSignalManager's
 * isIosShowBox flag.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.UI;

public class MenuView : View {

	private GameObject startText;
	private GameObject showOverUIText;
	private GameObject leftLevelText;
	private GameObject rightLevelText;
	private GameObject settingBtn;
	private GameObject resetBtn;
	private GameObject curScoreText;
	private GameObject bestScoreText;
	private GameObject shopBtn;
	private GameObject expBar;
	private GameObject bombBtn;
	private GameObject randomBallBtn;
	private GameObject turnBtn;
	private GameObject handImg;
	private GameObject boxBtn;
	private GameObject armatureCircle;
	private GameObject boxLeftDownNowCoinText;
	private GameObject fullLevelIconBtn;
	public GameObject showKeyBoxIcon;
	public static Vector3 BIBTrans; // where the waiting red gift icon sits; zero until the menu places it


	/// <summary>
	/// Init, InitData and every click handler dispatch through this, so it has to be injected
	/// before Init runs.
	/// </summary>
	[Inject]
	public IEventDispatcher dispatcher { get; set; }

	//对象或变量初始化
	internal void Init() {
		// Each lookup chains Transform.Find by exact child name. If a child is renamed or moved,
		// Find returns null and the .gameObject access throws, which stops Init before any
		// listener is attached.
		startText = gameObject.transform.Find ("ScreenAdaption_Menu_Center").Find ("Center").Find ("StartText").gameObject;
		showOverUIText = gameObject.transform.Find ("ScreenAdaption_Menu_Center").Find ("Center").Find ("ShowOverUIText").gameObject;
		settingBtn = gameObject.transform.Find ("ScreenAdaption_Menu_LeftUp").Find ("SettingButton").gameObject;
		resetBtn = gameObject.transform.Find ("ScreenAdaption_Menu_RightUp").Find ("RestartButton").gameObject;
		shopBtn = gameObject.transform.Find ("ScreenAdaption_Menu_LeftUp").Find ("ShopBtn").gameObject;
		expBar = gameObject.transform.Find ("ScreenAdaption_Menu_Up").Find ("ExpProBar").Find ("ExpBarValue").gameObject;
		bombBtn = gameObject.transform.Find ("ScreenAdaption_Menu_DownRight").Find ("BombBtn").gameObject;
		randomBallBtn = gameObject.transform.Find ("ScreenAdaption_Menu_DownLeft").Find ("RandomBallBtn").gameObject;
		turnBtn = gameObject.transform.Find ("ScreenAdaption_Menu_DownRight").Find("TurnBtn").gameObject;
		handImg = gameObject.transform.Find ("ScreenAdaption_Menu_Center").Find ("Center").Find ("TipsHand").gameObject;
		boxBtn = gameObject.transform.Find ("ScreenAdaption_Menu_DownLeft").Find ("BoxBtn").gameObject;
		armatureCircle = gameObject.transform.Find ("ScreenAdaption_Menu_Center").Find ("CircleCon").Find("CircleBtn").gameObject;
		// This is looked up under boxBtn, so it has to come after the boxBtn lookup.
		boxLeftDownNowCoinText = boxBtn.transform.Find ("NowCoinText").gameObject;
		fullLevelIconBtn = gameObject.transform.Find ("ScreenAdaption_Menu_LeftUp").Find ("FullLevelIconBtn").gameObject;
		showKeyBoxIcon = gameObject.transform.Find ("ScreenAdaption_Menu_Down").Find("KeyBoxKey").gameObject;


		// The Button components are added at runtime rather than expected in the hierarchy. Each
		// one forwards to a handler that only dispatches its event, apart from OnClickBoxAdBtn,
		// which also hides the circle button.
		startText.AddComponent<Button>().onClick.AddListener(OnClick);
		showOverUIText.AddComponent<Button>().onClick.AddListener(OnShowOverUI);
		settingBtn.AddComponent<Button>().onClick.AddListener(OnClickSettingBtn);
		resetBtn.AddComponent<Button>().onClick.AddListener(OnClickResetBtn);
		shopBtn.AddComponent<Button>().onClick.AddListener(OnClickShopBtn);
		bombBtn.AddComponent<Button> ().onClick.AddListener (OnClickBombBtn);
		randomBallBtn.AddComponent<Button> ().onClick.AddListener (OnClickRandomBallBtn);
		turnBtn.AddComponent<Button>().onClick.AddListener(OnClickTurnBtn);
		boxBtn.AddComponent<Button> ().onClick.AddListener (OnClickToTriangleUI);
		fullLevelIconBtn.AddComponent<Button> ().onClick.AddListener (OnClickFullLevelIconBtn);
		armatureCircle.AddComponent<Button> ().onClick.AddListener (OnClickBoxAdBtn);
		// The hand tip animation starts here. Whether the hand is visible is decided later by
		// ShowTipsUI.
		handImg.GetComponent<Animation>().Play();
		// Runs after the listeners are attached and dispatches the bomb and random-ball reset
		// events. ResetBombData and ResetRandomBallData redraw the counters when they are called
		// with a count.
		InitData();


		// && binds tighter than ||, so this reads as Android || (iPhone && !isIosShowBox). On
		// Android the four box-related buttons are always hidden. On iPhone they are hidden only
		// when isIosShowBox is false. On other platforms, such as the editor, they keep their
		// authored state.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer && !GameSignalManager.getInstance().isIosShowBox) {
			boxBtn.SetActive (false);
			armatureCircle.SetActive (false);
			fullLevelIconBtn.SetActive (false);
			turnBtn.SetActive (false);
		}
	}


	/// <summary>
	/// Starts true and flips each time ShowBoxAdBtn reveals the hidden circle button. The first
	/// reveal flips it to false and uses y = -250, the second uses -588, and the two positions then
	/// alternate.
	/// </summary>
	private bool isRedPosDown = true;//标记红包在上还是在下


	private void InitData() {
		dispatcher.Dispatch (Event_ResetBombData);
		dispatcher.Dispatch (Event_ResetRandomBallData);
	}


	internal const string Event_Click_Start = "Click_Start";
	private void OnClick() {
		dispatcher.Dispatch(Event_Click_Start);
	}

	internal const string Event_Click_ShowOverUI = "Click_ShowOverUI";
	private void OnShowOverUI() {
		Debug.Log("点击了跳转结束界面的UI");
		dispatcher.Dispatch(Event_Click_ShowOverUI);
	}

	internal const string Event_Click_SettingBtn = "Click_SettingBtn";
	private void OnClickSettingBtn() {
		dispatcher.Dispatch(Event_Click_SettingBtn);
	}

	internal const string Event_Click_ResetBtn = "Click_ResetBtn";
	private void OnClickResetBtn() {
		dispatcher.Dispatch(Event_Click_ResetBtn);
	}

	internal const string Event_Click_ShopBtn = "Click_ShopBtn";
	private void OnClickShopBtn() {
		dispatcher.Dispatch(Event_Click_ShopBtn);
	}

	internal const string Event_Click_BombBtn = "Event_Click_BombBtn";
	private void OnClickBombBtn() {
		dispatcher.Dispatch(Event_Click_BombBtn);
	}

	internal const string Event_Click_RandomBallBtn = "Event_Click_RandomBallBtn";
	private void OnClickRandomBallBtn() {
		dispatcher.Dispatch(Event_Click_RandomBallBtn);
	}

	internal const string Event_Click_TurnBtn = "Event_Click_TurnBtn";
	private void OnClickTurnBtn() {
		dispatcher.Dispatch(Event_Click_TurnBtn);
	}

	internal const string Event_ResetBombData = "Event_ResetBombData";
	internal const string Event_ResetRandomBallData = "Event_ResetRandomBallData";
	internal const string Event_OnClickBoxAdBtn = "Event_OnClickBoxAdBtn";
	internal const string Event_CheckBoxAdBtnShowTime = "Event_CheckBoxAdBtnShowTime";
	/// <summary>
	/// Hiding the circle between the two events means a later ShowBoxAdBtn(true) finds it inactive,
	/// so it moves the circle to the other position and restarts its animations.
	/// </summary>
	private void OnClickBoxAdBtn() {
		dispatcher.Dispatch (Event_OnClickBoxAdBtn);
		armatureCircle.SetActive (false);
		dispatcher.Dispatch (Event_CheckBoxAdBtnShowTime);
	}


	internal const string Event_OnClickToTriangleUI = "Event_OnClickToTriangleUI";
	private void OnClickToTriangleUI() {
		dispatcher.Dispatch (Event_OnClickToTriangleUI);
	}


	internal const string Event_OnClickFullLevelIconBtn = "Event_OnClickFullLevelIconBtn";
	private void OnClickFullLevelIconBtn() {
		dispatcher.Dispatch (Event_OnClickFullLevelIconBtn);
	}


	//更新左右箱子的数字
	internal void UpdateLevelShow(int curLevel) {
		// The level texts are found lazily on the first call and reused afterwards. Init does not
		// look them up.
		if (leftLevelText == null) {
			leftLevelText = gameObject.transform.Find ("ScreenAdaption_Menu_Up").Find ("LastLevel").Find ("LastLevelText").gameObject;
		}
		if (rightLevelText == null) {
			rightLevelText = gameObject.transform.Find ("ScreenAdaption_Menu_Up").Find ("NextLevel").Find ("NextLevelText").gameObject;
		}
		leftLevelText.GetComponent<Text> ().text = curLevel.ToString();
		rightLevelText.GetComponent<Text> ().text = (curLevel+1).ToString();


		// Scaling goes by digit count. For example, curLevel 999 shows 999 at scale 1 on the left
		// and 1000 at scale 0.9 on the right.
		ChangeLevelScale (curLevel.ToString(), leftLevelText);
		ChangeLevelScale ((curLevel+1).ToString(), rightLevelText);

	}


	//更新当前分数值
	internal void UpdateCurScore(int curScore) {
		// Found lazily on first use, like the level texts.
		if (curScoreText == null) {
			curScoreText = gameObject.transform.Find ("ScreenAdaption_Menu_Up").Find ("CurScore").Find ("CurScoreText").gameObject;
		}
		curScoreText.GetComponent<Text> ().text = Util.NumToString (curScore);
	}

	//更新最高分数值
	internal void UpdateBestScore(int bestScore) {
		// Found lazily on first use, like the level texts.
		if (bestScoreText == null) {
			bestScoreText = gameObject.transform.Find ("ScreenAdaption_Menu_Up").Find ("BestScore").Find ("BestScoreText").gameObject;
		}
		bestScoreText.GetComponent<Text> ().text = Util.NumToString (bestScore);
	}

	//更新进度条的值
	internal void UpdateExpValue(float value) {
		Mathf.Clamp (value, 0, 1);
		// Image's fillAmount keeps the value within 0 to 1 on its own.
		expBar.GetComponent<Image> ().fillAmount = value;
	}


	internal float GetExpBarFillAmount() {
		return expBar.GetComponent<Image> ().fillAmount;
	}


	//ui重置展示炸弹数
	internal void ResetBombData(int num) {
		// A positive count shows the badge as X followed by the count, so 3 gives X3. Zero or a
		// negative count hides the badge and shows the ad tip instead.
		if (num > 0) {
			bombBtn.transform.Find ("BombBtnTipsBg").gameObject.SetActive (true);
			bombBtn.transform.Find ("BombBtnTipsAd").gameObject.SetActive (false);
			bombBtn.transform.Find ("BombBtnTipsBg").Find ("BombBtnTipsText").GetComponent<Text> ().text = "X" + num;
		} else {
			bombBtn.transform.Find ("BombBtnTipsBg").gameObject.SetActive (false);
			bombBtn.transform.Find ("BombBtnTipsAd").gameObject.SetActive (true);
		}
	}


	//ui重置展示随机球数
	internal void ResetRandomBallData(int num) {
		// Same rule as ResetBombData: 2 shows X2, and zero or less switches to the ad tip.
		if (num > 0) {
			randomBallBtn.transform.Find ("RandomBallTipsBg").gameObject.SetActive (true);
			randomBallBtn.transform.Find ("RandomBallTipsAd").gameObject.SetActive (false);
			randomBallBtn.transform.Find ("RandomBallTipsBg").Find ("RandomBallTipsText").GetComponent<Text> ().text = "X" + num;
		} else {
			randomBallBtn.transform.Find ("RandomBallTipsBg").gameObject.SetActive (false);
			randomBallBtn.transform.Find ("RandomBallTipsAd").gameObject.SetActive (true);
		}
	}


	internal void ShowBoxAdBtn(bool value) {
		if (value) {
			// Acts only when the circle is hidden, so repeated show calls while it is visible
			// neither move it nor restart its animations.
			if (!armatureCircle.activeSelf) {
				isRedPosDown = !isRedPosDown;
				// Moves the parent container rather than the button itself, changing only y and
				// keeping x and z.
				Vector3 tempPos = armatureCircle.transform.parent.localPosition;
				if (isRedPosDown) {
					tempPos.y = -588;
					armatureCircle.GetComponent<Animation>().clip = armatureCircle.GetComponent<Animation> ().GetClip ("BoxIconPath");
				} else {
					tempPos.y = -250;
					armatureCircle.GetComponent<Animation>().clip = armatureCircle.GetComponent<Animation> ().GetClip ("BoxIconUpPath");
				}
				armatureCircle.transform.parent.localPosition = tempPos;

				//如果是ios原包上架 就把隐藏
				if (Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().isIosShowBox) {
					armatureCircle.SetActive (true);
				} else if(Application.platform != RuntimePlatform.IPhonePlayer) {
					armatureCircle.SetActive (true);
				}
				// Starts both the armature animation on the ArmatureCircle child and the Unity
				// Animation clip chosen above, so the path matches the new position.
				armatureCircle.transform.Find ("ArmatureCircle").GetComponent<DragonBones.UnityArmatureComponent> ().armature.animation.Play ("newAnimation", -1);
				armatureCircle.GetComponent<Animation> ().Play ();
			}
		} else {
			// A false value hides the circle on every platform without touching isRedPosDown.
			armatureCircle.SetActive (false);
		}
	}


	/// <summary>
	/// The hand tip and the bomb and random-ball buttons always end in opposite states. On iPhone,
	/// the box, turn and full-level buttons follow isShow only when isIosShowBox is set, and are
	/// left unchanged otherwise.
	/// </summary>
	internal void ShowTipsUI(bool isShow) {
		handImg.SetActive (isShow);

		//如果是ios原包上架 就把隐藏
		if (Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().isIosShowBox) {
			boxBtn.SetActive (isShow);
		} else if(Application.platform != RuntimePlatform.IPhonePlayer){
			boxBtn.SetActive (isShow);
		}

		//如果是原包其他ios包上架 就把隐藏
		if (Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().isIosShowBox) {
			turnBtn.SetActive (isShow);
		} else if(Application.platform != RuntimePlatform.IPhonePlayer){
			turnBtn.SetActive (isShow);
		}


		randomBallBtn.SetActive (!isShow);
		bombBtn.SetActive (!isShow);

		if (Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().isIosShowBox) {
			fullLevelIconBtn.SetActive (isShow);
		} else if(Application.platform != RuntimePlatform.IPhonePlayer){
			fullLevelIconBtn.SetActive (isShow);
		}
	}


	/// <summary>
	/// Activates the coin text the first time it is used. model, its myEat and its wallet must all
	/// be non-null before the balance is read.
	/// </summary>
	internal void ResetNowCoinText(Model model) {
		if (!boxLeftDownNowCoinText.activeSelf) {
			boxLeftDownNowCoinText.SetActive(true);
		}
		boxLeftDownNowCoinText.GetComponent<Text>().text = model.myEat.wallet.balance.ToString();
	}


	/// <summary>
	/// Shrinks the level text by character count. Up to 3 characters gives scale 1, 4 gives 0.9, 5
	/// gives 0.7, and 6 or more gives 0.6, with z kept at 1. A negative level also counts its minus
	/// sign, so -10 is 3 characters.
	/// </summary>
	private void ChangeLevelScale(string str, GameObject obj) {
		if(str.Length <= 3){
			obj.transform.localScale = new Vector3 (1, 1, 1);
		}else if(str.Length == 4){
			obj.transform.localScale = new Vector3 (0.9f, 0.9f, 1);
		}else if(str.Length == 5){
			obj.transform.localScale = new Vector3 (0.7f, 0.7f, 1);
		}else{
			obj.transform.localScale = new Vector3 (0.6f, 0.6f, 1);
		}
	}

	internal void ShowKeyBoxIcon(bool visible){
		showKeyBoxIcon.gameObject.SetActive (visible);
	}

	/// <summary>
	/// On iPhone with isIosShowBox set, the box, full-level and turn buttons take the opposite of
	/// the random-ball button's state, which matches what ShowTipsUI sets. Otherwise nothing
	/// changes.
	/// </summary>
	internal void Open_IosBox(){
		if (Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().isIosShowBox) {
			
			boxBtn.SetActive (!randomBallBtn.activeSelf);
			fullLevelIconBtn.SetActive (!randomBallBtn.activeSelf);
			turnBtn.SetActive (!randomBallBtn.activeSelf);
		}
	}


}
