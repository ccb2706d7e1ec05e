using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// The game's start: builds "MainScene" (theme selection) and "GameScene" (the slot machine) in
/// code, sets the fields the scripts read and wires the buttons. No art ships: every sprite is a
/// blank placeholder named as the scripts look it up.
/// </summary>
public static class Scenes {

	public static void Start () {
		Engine.Start (new KeyValuePair<string, Action> ("MainScene", BuildMainScene), new KeyValuePair<string, Action> ("GameScene", BuildGameScene));
	}

	static void BuildMainScene () {
		BuildCommon ();
		GameObject themeManagerObject = Make ("ThemeManager", 0, 0);
		ThemeManager themeManager = themeManagerObject.AddComponent<ThemeManager> ();
		themeManager.Themes = new GameObject[] {
			MakeButton ("Theme1", -4, 0.5f, themeManager.OnTheme1, 3),
			MakeButton ("Theme2", 0, 0.5f, themeManager.OnTheme2, 3),
			MakeButton ("Theme3", 4, 0.5f, themeManager.OnTheme3, 3)
		};
		themeManager.txtUnLockThememsg = Text ("txtUnLockThememsg", 0, -2.5f);
		themeManager.txtBonusTimerMsg = Text ("txtBonusTimerMsg", 0, 3.5f);

		Make ("Server", 0, 0).AddComponent<Server> ();

		GameObject icon = MakeButton ("Icon", 6, 3, null, 1.5f);
		icon.SetActive (false);
		GameObject rotatingIcons = Make ("RotatingIconScript", 0, 0);
		RotatingIconScript rotatingIconScript = rotatingIcons.AddComponent<RotatingIconScript> ();
		for (int i = 1; i <= 6; i++) {
			rotatingIconScript.iconList.Add (new IconLink { texture = Resources.Load ("Icons/Icon" + i, typeof(Sprite)) as Sprite });
		}
		rotatingIconScript.iconSprite = icon;
		icon.AddComponent<ClickRotatingIcon> ().rotatingIconsController = rotatingIcons;
		icon.AddComponent<PlaceObject> ().objectPosition = PlaceObject.OBJECT_POSITION.TOP_RIGHT;

		GameObject messagePopup = Make ("MessagePopup", 0, 0, -7);
		AddSprite (messagePopup, "MessagePopup");
		messagePopup.AddComponent<MessagePopupScript> ().MessageBox = Text ("MessageBox", 0, 0, messagePopup.transform);
	}

	static void BuildGameScene () {
		BuildCommon ();
		GameObject totalWinPopup = Make ("TotalWinPopup", 0, 0.5f, -6);
		AddSprite (totalWinPopup, "TotalWinPopup");
		GuiManager guiManager = Make ("GuiManager", 0, 0).AddComponent<GuiManager> ();
		guiManager.totalWinPopup = totalWinPopup;
		guiManager.totalWinText = Text ("TotalWinText", 0, 0.5f, totalWinPopup.transform);
		totalWinPopup.SetActive (false);

		LineManager lineManager = Make ("LineManager", 0, 0).AddComponent<LineManager> ();
		lineManager.lines = new GameObject[LinePattern.allLinePattern.Length];
		for (int i = 0; i < lineManager.lines.Length; i++) {
			lineManager.lines [i] = Make ("Line" + (i + 1), 0, 0.5f, -1, lineManager.transform);
			AddSprite (lineManager.lines [i], "Line" + (i + 1));
			lineManager.lines [i].SetActive (false);
		}

		Make ("AdManager", 0, 0).AddComponent<AdManager> ();
		GameObject inApp = Make ("InAppManager", 0, 0, -7);
		AddSprite (inApp, "InAppPanel");
		inApp.AddComponent<InAppManager> ();
		Text ("InAppText", 0, 0, inApp.transform, "Coin shop (stand-in): nothing for sale");

		// Reel-object prefabs, in OBJECT_TYPE order, kept under an inactive holder out of the reels.
		GameObject prefabs = Make ("Prefabs", 0, 0);
		prefabs.SetActive (false);
		string[] objectTypes = Enum.GetNames (typeof(CONSTANT.OBJECT_TYPE));
		Transform[] reelObjects = new Transform[objectTypes.Length];
		for (int i = 0; i < objectTypes.Length; i++) {
			GameObject reelObject = Make (objectTypes [i], 0, 0, 0, prefabs.transform);
			AddSprite (reelObject, objectTypes [i]);
			reelObject.AddComponent<ReelObject> ();
			reelObject.AddComponent<Animator> ().enabled = false;
			reelObjects [i] = reelObject.transform;
		}
		GameObject numberPrefab = Make ("Number", 0, 0, -5, prefabs.transform);
		numberPrefab.AddComponent<tk2dTextMesh> ();

		Transform[] allReel = new Transform[5];
		for (int i = 0; i < allReel.Length; i++) {
			allReel [i] = Make ("Reel" + (i + 1), -5 + 2.5f * i, 0.5f).transform;
			allReel [i].gameObject.AddComponent<Reel> ().reelObjects = reelObjects;
		}

		MenuController menu = Make ("MenuController", 0, 0).AddComponent<MenuController> ();
		menu.lineText = Text ("lineText", -6.5f, -4.3f);
		menu.betText = Text ("betText", -3, -4.3f);
		menu.totalBetText = Text ("totalBetText", -0.5f, -4.3f);
		GameObject autoSpin = MakeButton ("AutoSpin", 3, -4.3f, menu.OnAutoSpin);
		menu.menuButtons = new List<GameObject> {
			MakeButton ("LineMinus", -7.5f, -4.3f, menu.OnLineDecrease),
			MakeButton ("LinePlus", -5.5f, -4.3f, menu.OnLineIncrease),
			MakeButton ("BetMinus", -4, -4.3f, menu.OnBetDecrease),
			MakeButton ("BetPlus", -2, -4.3f, menu.OnBetIncrease),
			autoSpin
		};
		menu.AutoSpinMenu = Make ("AutoSpinMenu", 4.2f, -2, -2);
		menu.autoSpinOptions = new List<GameObject> {
			MakeButton ("Auto5", 4.2f, -3.2f, menu.onAutoSpin5, 1, menu.AutoSpinMenu.transform),
			MakeButton ("Auto10", 4.2f, -2.2f, menu.onAutoSpin10, 1, menu.AutoSpinMenu.transform),
			MakeButton ("Auto20", 4.2f, -1.2f, menu.onAutoSpin20, 1, menu.AutoSpinMenu.transform),
			MakeButton ("Auto30", 4.2f, -0.2f, menu.onAutoSpin30, 1, menu.AutoSpinMenu.transform),
			MakeButton ("Auto50", 4.2f, 0.8f, menu.onAutoSpin50, 1, menu.AutoSpinMenu.transform)
		};
		menu.AutoSpinMenu.SetActive (false);

		GameObject slotObject = Make ("SlotMachine", 0, 0.5f, 1);
		AddSprite (slotObject, "SlotBackground");
		SlotMachine slot = slotObject.AddComponent<SlotMachine> ();
		slot.allReel = allReel;
		slot.topCollider = Make ("topCollider", 0, 4, 0, slotObject.transform);
		slot.buttomBG = Make ("buttomBG", 0, -4.3f, 1, slotObject.transform);
		AddSprite (slot.buttomBG, "BottomBar");
		slot.txtTotalWin = Text ("txtTotalWin", 1.2f, -4.3f);
		slot.txttotalCredits = Text ("txttotalCredits", 4, 4.3f);
		slot.txtFreeSpin = Text ("txtFreeSpin", 0, -3.3f);
		slot.txtLevelNumber = Text ("txtLevelNumber", -6, 4.3f);
		slot.SpinBtn = MakeButton ("SpinBtn", 5.5f, -4.3f, slot.SpinSlotMachine, 1.6f);
		slot.DoubleUpBtn = MakeButton ("DoubleUpBtn", 7.5f, -2.8f, null);
		slot.DoubleUpBtn.SetActive (false);
		menu.StopBtn = MakeButton ("StopBtn", 7.5f, -4.3f, slot.StopSlotMachine);
		menu.StopBtn.SetActive (false);
		autoSpin.AddComponent<PlaceObject> ().objectPosition = PlaceObject.OBJECT_POSITION.LEFT_SIDE;
		autoSpin.GetComponent<PlaceObject> ().targetObject = slot.SpinBtn;
		GameObject instruction = MakeButton ("Instruction", 8.2f, 4.3f, slot.OnInstruction);
		menu.menuButtons.Add (instruction);
		slot.MenuSpriteList = new List<SpriteRenderer> ();
		foreach (GameObject button in menu.menuButtons) {
			slot.MenuSpriteList.Add (button.GetComponent<SpriteRenderer> ());
		}
		slot.MenuSpriteList.Add (slot.SpinBtn.GetComponent<SpriteRenderer> ());
		slot.instructionPanel = Make ("instructionPanel", 0, 0, -4);
		AddSprite (slot.instructionPanel, "Instructions");
		slot.instructionPanel.SetActive (false);

		// Popups 0 to 5: free spins, bonus, and wins over 200, 100, 50 and 30 times the bet.
		string[] popupLabels = { "Free Spins", "Bonus Round", "Win over 200 x bet", "Win over 100 x bet", "Win over 50 x bet", "Win over 30 x bet" };
		slot.popups = new Transform[7];
		for (int i = 0; i < slot.popups.Length; i++) {
			GameObject popup = Make ("Popup" + i, 0, 0.5f, -3);
			AddSprite (popup, "Popup" + i);
			if (i < popupLabels.Length) {
				Text ("Popup" + i + "Text", 0, 0.5f, popup.transform, popupLabels [i]);
			}
			slot.popups [i] = popup.transform;
		}
		slot.freeSpinMoneyWon = Text ("freeSpinMoneyWon", 0, 0.5f, slot.popups [6]);
		MakeButton ("Continue", 0, -1.5f, slot.continueGameAfterFreeSpin, 1.6f, slot.popups [6], -3.5f);
		foreach (Transform popup in slot.popups) {
			popup.gameObject.SetActive (false);
		}
		slot.coinParticles = new ParticleSystem[] {
			Make ("CoinParticle1", -3, 0, -3).AddComponent<ParticleSystem> (),
			Make ("CoinParticle2", 3, 0, -3).AddComponent<ParticleSystem> ()
		};
		slot.GamePlays = new List<GameObject> { BuildPickTheCard (), BuildSpinIt (numberPrefab), BuildOddOrEven () };

		GameObject progress = Make ("ProgressBar", -2, 4.3f);
		ProgressBar progressBar = progress.AddComponent<ProgressBar> ();
		progressBar.ProgressBg = Make ("ProgressBg", -2, 4.3f, 0, progress.transform);
		AddSprite (progressBar.ProgressBg, "ProgressBg");
		progressBar.progressAnimation = Make ("progressAnimation", -2, 4.3f, 0, progress.transform);
		progressBar.ProgressText = Text ("ProgressText", 0, 1, progress.transform).gameObject;
		progressBar.transperentBg = MakeButton ("transperentBg", 0, 0, progressBar.HideText, 20, progress.transform, -8);
		progressBar.transperentBg.GetComponent<BoxCollider> ().size = new Vector3 (20, 12, 1);
		progressBar.transperentBg.SetActive (false);
	}

	// The bonus rounds sit in front of the reels and start hidden.
	static GameObject BuildPickTheCard () {
		GameObject panel = Make ("PickTheCard", 0, 0.5f, -5);
		CardTouchListener cards = panel.AddComponent<CardTouchListener> ();
		cards.allCards = new Sprite[5];
		for (int i = 0; i < cards.allCards.Length; i++) {
			cards.allCards [i] = Resources.Load ("Cards/Face" + (i + 1), typeof(Sprite)) as Sprite;
		}
		cards.CardSprite = Resources.Load ("Cards/CardBack", typeof(Sprite)) as Sprite;
		cards.bonusText = Text ("BonusText", 0, 3.5f, panel.transform);
		for (int i = 0; i < 5; i++) {
			GameObject card = MakeButton ("Card" + (i + 1), -6 + 3 * i, 0.5f, null, 2, panel.transform, -5);
			card.GetComponent<SpriteRenderer> ().sprite = cards.CardSprite;
			card.tag = "Card";
		}
		panel.SetActive (false);
		return panel;
	}

	static GameObject BuildSpinIt (GameObject numberPrefab) {
		GameObject panel = Make ("SpinIt", 0, 0.5f, -5);
		MainScript spinIt = panel.AddComponent<MainScript> ();
		spinIt.numberPrefeb = numberPrefab;
		spinIt.initPosition = Make ("initPosition", -3.2f, 1, -5, panel.transform).transform;
		spinIt.destroyPosition = Make ("destroyPosition", 1.6f, 1, -5, panel.transform).transform;
		spinIt.bonusText = Text ("BonusText", 0, 3.5f, panel.transform);
		spinIt.displayMoneyText = new tk2dTextMesh[12];
		for (int i = 0; i < 12; i++) {
			GameObject rung = Make ("Rung" + (i + 1), 7, -3.5f + 0.65f * i, -5, panel.transform);
			AddSprite (rung, "Rung");
			spinIt.displayMoneyText [i] = Text ("displayMoneyText" + (i + 1), 7, -3.5f + 0.65f * i, rung.transform);
		}
		MakeButton ("Higher", -3, -2, spinIt.OnHigher, 1.5f, panel.transform, -5);
		MakeButton ("Lower", 1, -2, spinIt.OnLower, 1.5f, panel.transform, -5);
		panel.SetActive (false);
		return panel;
	}

	static GameObject BuildOddOrEven () {
		GameObject panel = Make ("OddOrEven", 0, 0.5f, -5);
		OddOrEven oddOrEven = panel.AddComponent<OddOrEven> ();
		oddOrEven.displayNo = Text ("displayNo", 0, 1, panel.transform);
		oddOrEven.bonusText = Text ("BonusText", 0, 3.5f, panel.transform);
		MakeButton ("Odd", -3, -2, oddOrEven.OnOdd, 1.5f, panel.transform, -5);
		MakeButton ("Even", 3, -2, oddOrEven.OnEven, 1.5f, panel.transform, -5);
		panel.SetActive (false);
		return panel;
	}

	static void BuildCommon () {
		GameObject cameraObject = Make ("Main Camera", 0, 0, -10);
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera> ();

		GameObject soundObject = Make ("SoundManager", 0, 0);
		SoundManager sound = soundObject.AddComponent<SoundManager> ();
		sound.mainBG = soundObject.AddComponent<AudioSource> ();
		sound.selectThemeBG = soundObject.AddComponent<AudioSource> ();
		sound.instructionBG = soundObject.AddComponent<AudioSource> ();
		sound.doubleUpBG = soundObject.AddComponent<AudioSource> ();
		sound.ClickButton = soundObject.AddComponent<AudioSource> ();
		sound.bonusSceneBG = AudioSources (soundObject, 3);
		sound.gameplaySound = AudioSources (soundObject, 3);
		sound.popupSound = AudioSources (soundObject, 6);
		sound.rolling = soundObject.AddComponent<AudioSource> ();
		sound.spinButton = soundObject.AddComponent<AudioSource> ();
		sound.stopReel = soundObject.AddComponent<AudioSource> ();
		sound.flipCard = soundObject.AddComponent<AudioSource> ();
		sound.numberOpen = soundObject.AddComponent<AudioSource> ();

		Make ("Loader", 0, 0).AddComponent<Loader> ();
		MakeButton ("Sound", -8.2f, 4.3f, () => SoundManager.instance.SetSound (!SoundManager.instance.isSoundOn));
	}

	static AudioSource[] AudioSources (GameObject owner, int count) {
		AudioSource[] sources = new AudioSource[count];
		for (int i = 0; i < count; i++) {
			sources [i] = owner.AddComponent<AudioSource> ();
		}
		return sources;
	}

	static GameObject Make (string name, float x, float y, float z = 0, Transform parent = null) {
		GameObject obj = new GameObject (name);
		obj.transform.position = new Vector3 (x, y, z);
		obj.transform.parent = parent;
		return obj;
	}

	static SpriteRenderer AddSprite (GameObject obj, string spriteName) {
		SpriteRenderer spriteRenderer = obj.AddComponent<SpriteRenderer> ();
		spriteRenderer.sprite = Resources.Load (spriteName, typeof(Sprite)) as Sprite;
		return spriteRenderer;
	}

	// A tappable sprite: a box collider of the given width and, when onClick is set, a Button.
	static GameObject MakeButton (string name, float x, float y, Action onClick, float width = 1, Transform parent = null, float z = 0) {
		GameObject obj = Make (name, x, y, z, parent);
		AddSprite (obj, name);
		obj.AddComponent<BoxCollider> ().size = new Vector3 (width, width > 1 ? width : 0.8f, 1);
		if (onClick != null) {
			obj.AddComponent<Button> ().onClick.AddListener (onClick);
		}
		return obj;
	}

	static tk2dTextMesh Text (string name, float x, float y, Transform parent = null, string text = "") {
		tk2dTextMesh textMesh = Make (name, x, y, -6, parent).AddComponent<tk2dTextMesh> ();
		textMesh.text = text;
		return textMesh;
	}
}
