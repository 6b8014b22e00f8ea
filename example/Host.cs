// The example host: it does Unity's part for Go Kitty. It builds the MainMenu and Stage_Fields scenes from the game's
// real classes, their fields set as the scene files set them, runs the player loop and takes a player's commands, one a line:
//   click NAME      taps the button of that name
//   escape          Android's back key, for one frame
//   wait SECONDS    game time passes
// After each command a second of game time passes and the screen is printed.
// Usage: dotnet run --project example -- PREFS_FILE < commands
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All state lives in statics, here and in PlayerLoop, PlayerPrefs and Animator.clips, so only one
/// game runs at a time. Start can run again in the same process, as the tests do, because every
/// table is filled by assignment and Boot first drops the objects of the previous run.
/// </summary>
public static class Host
{
	/// <summary>
	/// Kitties, KittyNames and KittyCosts are parallel arrays: entry i of each describes page i of
	/// the kitty panel. BuildMainMenu loops up to Kitties.Length, so the other two must be at least
	/// as long.
	/// </summary>
	static readonly KittyManager.KittyType[] Kitties =
	{
		KittyManager.KittyType.ADVENTURE, KittyManager.KittyType.AGENT_9, KittyManager.KittyType.WHISPURR,
		KittyManager.KittyType.PURRSIDON, KittyManager.KittyType.HAIRY_PAWTER, KittyManager.KittyType.LEOPAWTO,
		KittyManager.KittyType.FUZZ_FLIGHTGEAR, KittyManager.KittyType.KING_PAWTHUR, KittyManager.KittyType.CATELIA_FURHART
	};
	static readonly string[] KittyNames = { "Nyana Jones", "Agent 9", "Whispurr", "Purrsidon", "Hairy Pawter", "Leopawto", "Fuzz Flightgear", "King Pawthur", "Catelia Furhart" };
	/// <summary>
	/// The unlock price of page i. With 600 coins, unlocking page 1 at 500 leaves 100, which is
	/// what BuyingAKittySpendsItsPriceAndSavesIt expects.
	/// </summary>
	static readonly int[] KittyCosts = { 0, 500, 1000, 1500, 2000, 3000, 4000, 5000, 7500 };

	public static void Main(string[] _args)
	{
		// The prefs path is required; with no argument, indexing _args throws before the game
		// starts.
		Start(_args[0]);
		string _line;
		// ReadLine returns null at the end of input, so a piped command file runs line by line and
		// then reaches Quit, which writes the prefs back to the file.
		while ((_line = Console.ReadLine()) != null)
		{
			Command(_line);
		}
		Quit();
	}

	// a new start of the game, its PlayerPrefs read back from the file
	public static void Start(string _prefsFile)
	{
		PlayerPrefs.Open(_prefsFile);
		// Each entry holds a clip length in seconds and the event sent when the clip ends.
		// Animator.Play sets the end to now plus 0.25, and Frame then sends FinishedShowing or
		// FinishedHiding to every component on the panel's object. At 0.02 s a frame that is about
		// 13 frames, well inside the 50 that each command runs, so a slide started by a tap has
		// finished before the screen prints.
		Animator.clips["MainContent_Show"] = new KeyValuePair<float, string>(0.25f, "FinishedShowing");
		Animator.clips["LargePanel_Show"] = new KeyValuePair<float, string>(0.25f, "FinishedShowing");
		Animator.clips["MainContent_Hide"] = new KeyValuePair<float, string>(0.25f, "FinishedHiding");
		Animator.clips["LargePanel_Hide"] = new KeyValuePair<float, string>(0.25f, "FinishedHiding");
		// Application.LoadLevel passes each level's position among these keys to OnLevelWasLoaded,
		// so the order in which they are added gives MainMenu and Stage_Fields their indexes.
		PlayerLoop.levels["MainMenu"] = BuildMainMenu;
		PlayerLoop.levels["Stage_Fields"] = BuildStageFields;
		// Boot drops whatever a previous Start built, then builds the menu. Nothing is woken yet,
		// because Awake and Start only run inside frames.
		PlayerLoop.Boot("MainMenu");
		// The first second of frames wakes and starts the scene's scripts before the first screen
		// is printed.
		ShowScreen();
	}

	// as Unity does on quitting, the PlayerPrefs are saved
	public static void Quit()
	{
		PlayerPrefs.Save();
		PlayerLoop.Quit();
	}

	public static void Command(string _line)
	{
		// Splitting into at most two words keeps button names that contain spaces whole: "click
		// coins 500" gives "click" and "coins 500". An empty line gives a single empty word and
		// falls through to the usage message.
		string[] _words = _line.Trim().Split(new[] { ' ' }, 2);
		float _seconds;
		if (_words[0] == "click" && _words.Length == 2)
		{
			Click(_words[1]);
		}
		else if (_words[0] == "escape")
		{
			// The key is only set here. The first frame of ShowScreen sees it through
			// Input.GetKeyDown, and Frame clears it at the end of that frame, so the key is down
			// for exactly one frame.
			PlayerLoop.key = KeyCode.Escape;
		}
		else if (_words[0] == "wait" && _words.Length == 2 && float.TryParse(_words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _seconds))
		{
			// Parsing with the invariant culture makes "0.5" work on any locale. Run rounds to
			// 0.02 s frames, so "wait 30" is 1500 frames, and ShowScreen's extra second makes 31
			// seconds in all.
			PlayerLoop.Run(_seconds);
		}
		else
		{
			// A line that matches no command returns before ShowScreen, so no game time passes.
			Console.WriteLine("commands: click NAME, escape, wait SECONDS");
			return;
		}
		ShowScreen();
	}

	// as on a phone, only a button that is on the screen and interactable can be tapped
	static void Click(string _name)
	{
		// Only components on objects that are active in the hierarchy are found, in creation
		// order, so buttons on deactivated pages are skipped. Several buttons share a name, such
		// as close and video, and OnScreen picks the one whose panel is showing.
		foreach (Button _button in UnityEngine.Object.FindObjectsOfType<Button>())
		{
			if (_button.name == _name && OnScreen(_button) && _button.interactable)
			{
				// Returning after the first match taps a single button, even when two buttons with
				// this name are on the screen.
				_button.onClick.Invoke();
				return;
			}
		}
		Console.WriteLine(_name + " can't be tapped");
	}

	// a panel that its animation has not slid in is off the screen, with all that is on it
	static bool OnScreen(Component _c)
	{
		// The walk starts at the component's own object and goes up to its root. An Animator on
		// the object itself counts as well as one on any parent, and this holds for every
		// Animator, the preview's included, not only the panels'.
		for (Transform _t = _c.transform; _t != null; _t = _t.parent)
		{
			Animator _panel = _t.GetComponent<Animator>();
			// A panel that has never played has a null state, so panels start off the screen until
			// the game plays a _Show state such as MainContent_Show. Playing LargePanel_Hide takes
			// the panel off at once, before its clip ends.
			if (_panel != null && (_panel.state == null || !_panel.state.EndsWith("_Show")))
			{
				return false;
			}
		}
		return true;
	}

	static void ShowScreen()
	{
		// Fifty frames of 0.02 s, so each command's effects, coroutines and animation events have
		// settled before anything is printed.
		PlayerLoop.Run(1);
		Console.WriteLine("== " + Application.loadedLevelName);
		foreach (Component _c in UnityEngine.Object.FindObjectsOfType<Component>())
		{
			// Animator states are printed before the OnScreen check, so a hidden panel's state
			// still appears; this is how the tests see LargePanel_Hide. A state that has never
			// been played prints as empty.
			if (_c is Animator)
			{
				Console.WriteLine("  anim " + _c.name + ": " + ((Animator)_c).state);
			}
			else if (!OnScreen(_c))
			{
				continue;
			}
			else if (_c is Text)
			{
				Console.WriteLine("  text " + _c.name + ": " + ((Text)_c).text);
			}
			else if (_c is Button)
			{
				Console.WriteLine("  button " + _c.name + (((Button)_c).interactable ? "" : " (not interactable)"));
			}
			else if (_c is Image)
			{
				Console.WriteLine("  image " + _c.name + ": " + ((Image)_c).sprite.name);
			}
			else if (_c is MeshRenderer)
			{
				Vector2 _offset = ((MeshRenderer)_c).material.mainTextureOffset;
				// The invariant culture and two decimals keep the output comparable across
				// locales, for example "offset 0.50, 0.50".
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  background {0}: offset {1:0.00}, {2:0.00}", _c.name, _offset.x, _offset.y));
			}
		}
	}

	/// <summary>
	/// The GameObject constructor registers the object with PlayerLoop, and setting parent also
	/// appends it to the parent's children, so GetChild indexes follow creation order.
	/// </summary>
	static GameObject Child(string _name, GameObject _parent)
	{
		GameObject _go = new GameObject(_name);
		_go.transform.parent = _parent.transform;
		return _go;
	}

	/// <summary>
	/// AddComponent copies the object's name onto the component, and that name is what Click
	/// matches and what ShowScreen prints.
	/// </summary>
	static T Add<T>(string _name, GameObject _parent) where T : Component, new()
	{
		return Child(_name, _parent).AddComponent<T>();
	}

	/// <summary>
	/// Listeners run in the order they were added. The Button is returned so that callers can keep
	/// it, as the lives store and the continue button do.
	/// </summary>
	static Button Tap(GameObject _go, Action _onClick)
	{
		Button _button = _go.AddComponent<Button>();
		_button.onClick.AddListener(_onClick);
		return _button;
	}

	static Text Label(string _name, GameObject _parent, string _text)
	{
		Text _label = Add<Text>(_name, _parent);
		_label.text = _text;
		return _label;
	}

	/// <summary>
	/// The panel is a root object with no parent. MainMenu_GuiAnimEvents sits on the same object as
	/// the Animator, so the SendMessage at the end of an animation reaches it. The Animator comes
	/// back with a null state, which keeps the panel and its children off the screen until it is
	/// played.
	/// </summary>
	static Animator Panel(string _name, MainMenu _mainMenu)
	{
		GameObject _panel = new GameObject(_name);
		_panel.AddComponent<MainMenu_GuiAnimEvents>()._mainMenuScript = _mainMenu;
		return _panel.AddComponent<Animator>();
	}

	// the menu's own objects come first, so that MainMenu has started before billing answers
	static void BuildMainMenu()
	{
		GameObject _menu = new GameObject("menu");
		SoundManager _sound = _menu.AddComponent<SoundManager>();
		_sound._musicSource = _menu.AddComponent<AudioSource>();
		_sound._fxSource = _menu.AddComponent<AudioSource>();
		// A clip's name is what AudioSource.PlayOneShot prints, for example "[sound] button".
		_sound._buttonFX = new AudioClip { name = "button" };
		_sound._purchaseFX = new AudioClip { name = "purchase" };
		_sound._selectFX = new AudioClip { name = "select" };
		_sound._deselectFX = new AudioClip { name = "deselect" };
		MainMenu _mainMenu = _menu.AddComponent<MainMenu>();
		_mainMenu._soundManager = _sound;
		_mainMenu._coinText = Add<Text>("coins", _menu);
		_mainMenu._livesText = Add<Text>("lives", _menu);
		// Added as a child named menu under the root menu object, and ShowScreen prints it as
		// "background menu".
		BGTextureScroller _background = Add<BGTextureScroller>("menu", _menu);
		_background._meshRenderer = _background.gameObject.AddComponent<MeshRenderer>();
		_background._scrollSpeed = 0.002f;

		_mainMenu._guiAnimator = Panel("main panel", _mainMenu);
		GameObject _main = _mainMenu._guiAnimator.gameObject;
		// Each of these buttons is a child of the main panel, so it can be tapped only while that
		// panel's state is a _Show state.
		Tap(Child("kitties", _main), _mainMenu.ShowKittehChange);
		Tap(Child("coins", _main), _mainMenu.ShowCoins);
		Tap(Child("lives", _main), _mainMenu.ShowLives);
		Tap(Child("play", _main), _mainMenu.ShowWorldSelect);
		Tap(Child("leaderboard", _main), _mainMenu.ShowLeaderboard);
		Tap(Child("achievements", _main), _mainMenu.ShowAchievements);
		Tap(Child("rate", _main), _mainMenu.Rate);
		Tap(Child("more games", _main), _mainMenu.MoreGames);
		// The Button goes on the MuteToggleButton's own object. Its icon is the child Image that
		// ShowScreen prints as "image mute icon".
		MuteToggleButton _mute = Add<MuteToggleButton>("mute", _main);
		_mute._mutedSprite = new Sprite { name = "muted" };
		_mute._unmutedSprite = new Sprite { name = "unmuted" };
		Tap(_mute.gameObject, _mute.Toggle);
		Add<Image>("mute icon", _mute.gameObject);

		_mainMenu._kittehGUIAnimator = Panel("kitty panel", _mainMenu);
		GameObject _kitties = _mainMenu._kittehGUIAnimator.gameObject;
		Tap(Child("close", _kitties), _mainMenu.HideKittehChange);
		KittyChangeMenu _kittyMenu = _kitties.AddComponent<KittyChangeMenu>();
		_kittyMenu._soundManager = _sound;
		_kittyMenu.ContentPages = new KittyChangeContentPage[Kitties.Length];
		for (int _i = 0; _i < Kitties.Length; _i++)
		{
			KittyChangeContentPage _page = Add<KittyChangeContentPage>("page " + _i, _kitties);
			// A for loop has one _i shared by every pass, so the unlock lambda captures this
			// per-pass copy instead. Capturing _i would make every page pass 9, which is
			// Kitties.Length, to BuyKitteh.
			int _pageNum = _i;
			_page._pageNum = _i;
			_page._pageParent = _page.gameObject;
			_page._kType = Kitties[_i];
			_page._cost = KittyCosts[_i];
			_page._costText = Add<Text>("cost", _page.gameObject);
			_page._info = Label("kitty", _page.gameObject, KittyNames[_i]).gameObject;
			// Page i's locked text names kitty i − 1, so page 2 shows "get Agent 9 first". Page 0
			// has no predecessor and gets an empty text.
			_page._lockedMessage = Label("locked", _page.gameObject, _i > 0 ? "get " + KittyNames[_i - 1] + " first" : "").gameObject;
			// FindObjectsOfType skips inactive objects and their children, so the locked text and
			// the unlock button neither print nor take taps until the game activates them.
			_page._lockedMessage.SetActive(false);
			_page._backBTN = Tap(Child("back", _page.gameObject), _kittyMenu.PrevPage).gameObject;
			_page._fwdBTN = Tap(Child("next", _page.gameObject), _kittyMenu.NextPage).gameObject;
			_page._unlockBTN = Tap(Child("unlock", _page.gameObject), () => _kittyMenu.BuyKitteh(_pageNum)).gameObject;
			_page._unlockBTN.SetActive(false);
			_page._selectBTN = Tap(Child("select", _page.gameObject), _page.SelectKitteh).gameObject;
			_kittyMenu.ContentPages[_i] = _page;
		}
		// Because the preview has its own Animator, OnScreen treats everything on this object as
		// off the screen, while its state still prints as "anim preview".
		PreviewKitteh _preview = Add<PreviewKitteh>("preview", _kitties);
		_preview._animator = _preview.gameObject.AddComponent<Animator>();

		_mainMenu._coinGUIAnimator = Panel("coin panel", _mainMenu);
		GameObject _coins = _mainMenu._coinGUIAnimator.gameObject;
		Tap(Child("close", _coins), _mainMenu.HideCoins);
		// Each array index is cast to the purchase type, so these names must stay in the enum's
		// order: video is 0 and "coins 10000" is 3.
		string[] _coinButtons = { "video", "coins 500", "coins 2500", "coins 10000" };
		for (int _i = 0; _i < _coinButtons.Length; _i++)
		{
			CoinStoreButton _coinButton = Add<CoinStoreButton>(_coinButtons[_i], _coins);
			_coinButton._pType = (CoinStoreButton.PurchaseType)_i;
			Tap(_coinButton.gameObject, _coinButton.Press);
		}

		_mainMenu._livesGUIAnimator = Panel("lives panel", _mainMenu);
		GameObject _lives = _mainMenu._livesGUIAnimator.gameObject;
		Tap(Child("close", _lives), _mainMenu.HideLives);
		LiveStoreMenu _livesMenu = _lives.AddComponent<LiveStoreMenu>();
		// Same index-to-type cast as the coin store: video is 0, and "3 lives" is 3.
		string[] _livesButtons = { "video", "1 life", "2 lives", "3 lives" };
		_livesMenu._buttons = new Button[_livesButtons.Length];
		for (int _i = 0; _i < _livesButtons.Length; _i++)
		{
			LivesStoreButton _livesButton = Add<LivesStoreButton>(_livesButtons[_i], _lives);
			_livesButton._pType = (LiveStoreMenu.PurchaseType)_i;
			_livesMenu._buttons[_i] = Tap(_livesButton.gameObject, _livesButton.Press);
		}

		_mainMenu._worldGUIAnimator = Panel("world panel", _mainMenu);
		Tap(Child("close", _mainMenu._worldGUIAnimator.gameObject), _mainMenu.HideWorldSelect);
		Tap(Child("start", _mainMenu._worldGUIAnimator.gameObject), _mainMenu.StartGame);

		// kept by GameCore's DontDestroyOnLoad, with the managers on it
		GameObject _core = new GameObject("GameCore");
		GameCore _gameCore = _core.AddComponent<GameCore>();
		_gameCore._kittyManager = _core.AddComponent<KittyManager>();
		_gameCore._freeRetries = 3;
		_core.AddComponent<AdManager>();
		_core.AddComponent<AdNetworks>();
		_core.AddComponent<RewardedVideoManager>();
		_core.AddComponent<PurchaseManager>().SKUs = new[] { "gokitty.coins500", "gokitty.coins2500", "gokitty.coins10000" };
		_core.AddComponent<GoogleIABEventListener>();
		AchievementAndLeaderboardManager _achievements = _core.AddComponent<AchievementAndLeaderboardManager>();
		Serialize(_achievements, "AchievementIDs", new[] { "achievement_all_kitties", "achievement_1", "achievement_2", "achievement_pawesome_clouds" });
		Serialize(_achievements, "_leaderboardID", "leaderboard_jumps");
	}

	// a private [SerializeField] field, set as the scene file sets it
	static void Serialize(object _target, string _field, object _value)
	{
		// GetField looks up a private instance field by its exact name. A wrong name returns null,
		// and SetValue then throws a NullReferenceException that stops the build.
		_target.GetType().GetField(_field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_target, _value);
	}

	/// <summary>
	/// Application.LoadLevel builds this stage after dropping every object that is not under a kept
	/// root, so GameCore and its managers live on while the menu is gone.
	/// </summary>
	static void BuildStageFields()
	{
		GameObject _hud = new GameObject("hud");
		string[] _livesButtons = { "1 life", "2 lives", "3 lives" };
		for (int _i = 0; _i < _livesButtons.Length; _i++)
		{
			InGame_LivesStoreButton _livesButton = Add<InGame_LivesStoreButton>(_livesButtons[_i], _hud);
			// Offset by one because type 0 of the lives store is the video, which has no button in
			// this stage. "1 life" is therefore 1 and "3 lives" is 3, the same types as in the
			// menu.
			_livesButton._pType = (LiveStoreMenu.PurchaseType)(_i + 1);
			_livesButton._btn = Tap(_livesButton.gameObject, _livesButton.Press);
		}
		InGameContinueBtnFix _continue = Add<InGameContinueBtnFix>("continue", _hud);
		// An empty listener, so tapping does nothing here. The button starts not interactable
		// until the game enables it, which InGameLivesButtonsBuyLivesAndFreeTheContinueButton
		// expects to happen once lives are bought.
		_continue._btn = Tap(_continue.gameObject, delegate { });
		_continue._btn.interactable = false;
		_continue.gameObject.AddComponent<CanvasGroup>().alpha = 0.5f;
		Add<InGameBuyMoreLivesBtnFix>("buy more lives", _hud);

		FreebiePanel _freebies = Add<FreebiePanel>("freebies", _hud);
		_freebies._amtText = Add<Text>("free retries", _freebies.gameObject);
		_freebies._image = Add<Image>("freebie kitty", _freebies.gameObject);
		_freebies._fuzzSprite = new Sprite { name = "fuzz" };
		_freebies._cateliaSprite = new Sprite { name = "catelia" };

		BGHorizontalTextureScroller _background = Add<BGHorizontalTextureScroller>("fields", _hud);
		_background._meshRenderer = _background.gameObject.AddComponent<MeshRenderer>();
		_background._scrollSpeed = 0.004f;
		_background._autoscroll = true;
	}
}
