/*
 * Checks settings, localization, scene loading, music and remote-config components by building
 * only the objects each test needs, advancing simulated time with Engine, and asserting on
 * component state, Unity statics such as AudioListener.volume and Application.loadedLevel, or
 * console output. Get reads private fields back by reflection, and Logged captures what is written
 * to the console while an action runs. SettingsScreen and AddLabel build UI objects in the shape
 * the components expect. The settings test calls Restart partway through and rebuilds its objects
 * to check that the saved choices survive.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{

	/// <summary>
	/// Reads an instance field, public or not, by reflection, so a test can check what a component
	/// was wired with; GetField returns null for a misspelt name, and the call then throws.
	/// </summary>
	static object Get(object target, string field)
	{
		return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	/// <summary>What the game logs while the action runs.</summary>
	static string Logged(Action action)
	{
		// Console.Out is restored in the finally block, so output is captured only while the
		// action runs, and an assertion failing inside it does not leave later tests writing into
		// this StringWriter.
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	// the settings screen as the scene holds it: one button a setting, with its on and off images
	static UISettingsButton[] SettingsScreen()
	{
		UISettingsButton[] buttons = new UISettingsButton[3];
		for (int i = 0; i < 3; i++)
		{
			// The cast turns 0, 1 and 2 into the three settings types. The value is copied into a
			// loop-local so each lambda captures its own value, because the for loop's i is one
			// variable shared by every iteration.
			Const.SettingsType type = (Const.SettingsType)i;
			buttons[i] = Add<UISettingsButton>(b =>
			{
				Set(b, "_type", type);
				Set(b, "_onGO", new GameObject("on"));
				Set(b, "_offGO", new GameObject("off"));
			});
		}
		return buttons;
	}

	[Fact]
	public void SettingsButtonsMuteMusicSoundAndNotificationsAndARestartShowsThem()
	{
		GlobalVars game = Add<GlobalVars>();
		MusicMgr music = Add<MusicMgr>();
		UISettingsButton[] buttons = SettingsScreen();
		// The components start before the notification is scheduled, so the single scheduled entry
		// is the baseline that muting has to clear.
		Engine.Run(0.2f);
		BOTNotifications.AddNotificationComeBack(8 * 60 * 60);
		Assert.Single(NotificationServices.scheduledLocalNotifications);

		foreach (UISettingsButton b in buttons)
		{
			// One down-and-up click on each of the three buttons leaves the music source and
			// AudioListener at volume 0 and nothing scheduled.
			Engine.Press(b.gameObject, true);
			Engine.Press(b.gameObject, false);
		}
		Assert.Equal(0f, music.GetComponent<AudioSource>().volume);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Empty(NotificationServices.scheduledLocalNotifications);

		// Fresh components after Restart read the saved choices: all three flags are off, a new
		// notification is not scheduled, and both volumes stay 0.
		Restart();
		game = Add<GlobalVars>();
		music = Add<MusicMgr>();
		buttons = SettingsScreen();
		Engine.Run(0.2f);
		Assert.False(game.SettingsMusic || game.SettingsSoundFx || game.SettingsNotifications);
		BOTNotifications.AddNotificationComeBack(8 * 60 * 60);
		Assert.Empty(NotificationServices.scheduledLocalNotifications);
		Assert.Equal(0f, music.GetComponent<AudioSource>().volume);
		Assert.Equal(0f, AudioListener.volume);
		foreach (UISettingsButton b in buttons)
		{
			Assert.False(b.IsOn);
			Assert.True(((GameObject)Get(b, "_offGO")).activeSelf);
			Assert.False(((GameObject)Get(b, "_onGO")).activeSelf);
		}

		// A release alone on the first button turns music back on here, and the source returns to
		// 0.5 rather than 1.
		Engine.Press(buttons[0].gameObject, false);
		Assert.Equal(0.5f, music.GetComponent<AudioSource>().volume);
	}

	static T AddLabel<T>(Action<T> inspector) where T : Component
	{
		// The object stays inactive while T is added and configured, because Unity defers Awake
		// and OnEnable on an inactive object until it is activated. T therefore starts with its
		// fields already set. UILabel is added first so T finds it.
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		go.AddComponent<UILabel>();
		T component = go.AddComponent<T>();
		inspector(component);
		go.SetActive(true);
		return component;
	}

	[Fact]
	public void DeviceLanguageIsPickedAndTheFlagCyclesLanguagesRelocalizingLabels()
	{
		Application.systemLanguage = SystemLanguage.Korean;
		GlobalVars game = Add<GlobalVars>();
		Add<LocalizationMgr>();
		Assert.Equal("KO", LocalizationMgr.Instance.LoadedLanguage);

		// The count is set before the label exists, so its first localization puts 7 in place of
		// XXX and upper-cases the result.
		game.MissingDiamondsCount = 7;
		UILabelLocalized missing = AddLabel<UILabelLocalized>(l =>
		{
			Set(l, "key", "TextBox.MissingXXXDiamonds");
			Set(l, "replaceString", "XXX");
			Set(l, "replaceStringType", Const.ReplaceStringType.XXXDiamondsMissing);
			Set(l, "formatStyle", Const.FormatStyle.UpperCase);
		});
		UILabelLocalizedRandom tip = AddLabel<UILabelLocalizedRandom>(l =>
		{
			// With a single key the random pick has only one choice, so the text is fixed: "fight"
			// once lower-cased.
			Set(l, "keys", new[] { "Button.Fight" });
			Set(l, "formatStyle", Const.FormatStyle.LowerCase);
		});
		Assert.Equal("YOU NEED 7 MORE DIAMONDS!", missing.GetComponent<UILabel>().text);
		Assert.Equal("fight", tip.GetComponent<UILabel>().text);

		Texture korean = new Texture2D(4, 4), russian = new Texture2D(4, 4);
		GameObject flagGO = new GameObject("flag");
		// The flag is configured while inactive and its UITexture sits on a child; once activated,
		// it shows the icon for the loaded language, which is Korean here.
		flagGO.SetActive(false);
		GameObject icon = new GameObject("icon");
		icon.transform.SetParent(flagGO.transform, false);
		UITexture flagTexture = icon.AddComponent<UITexture>();
		UILanguageFlag flag = flagGO.AddComponent<UILanguageFlag>();
		Set(flag, "iconKorean", korean);
		Set(flag, "iconRussian", russian);
		flagGO.SetActive(true);
		Assert.Same(korean, flagTexture.mainTexture);

		// The count changes before the click, so the relocalized label shows 12 instead of 7 when
		// the language cycles from KO to RU.
		game.MissingDiamondsCount = 12;
		Engine.Press(flagGO, true);
		Engine.Press(flagGO, false);
		Assert.Equal("RU", LocalizationMgr.Instance.LoadedLanguage);
		Assert.Same(russian, flagTexture.mainTexture);
		Assert.Equal("YOU NEED 12 MORE DIAMONDS!", missing.GetComponent<UILabel>().text);
	}

	static T Child<T>(GameObject parent, Action<T> inspector = null) where T : Component
	{
		return Add<T>(inspector, parent);
	}

	[Fact]
	public void FirstStartGameLoadsTheGameScenesThroughTheMultiSceneLoaderAndShowsAnArena()
	{
		GlobalVars game = Add<GlobalVars>();
		LevelMgr levels = Add<LevelMgr>(m => m.levelTypes = new[] { Const.LevelType.Desk });
		Level desk = Child<Level>(levels.gameObject, l => l.levelType = Const.LevelType.Desk);
		desk.gameObject.SetActive(false);
		GameObject banner = new GameObject("banner");
		Child<EnergyBannerListener>(banner, l =>
		{
			foreach (string screen in new[] { "_getMoreEnergyScreen", "_getFreeEnergyScreen", "_notEnoughDiamondsScreen", "_notEnoughCoinsScreen", "_getMoreToysScreen", "_getMoreUpgradesScreen", "backButtonGO" })
				Set(l, screen, new GameObject(screen));
		});
		GameObject loading = new GameObject("loading");
		GameObject intro = new GameObject("intro");
		UISlider slider = Child<UISlider>(loading);
		// With startEnabled false, the loader's object is hidden after 0.2 s and nothing loads
		// until StartGame.
		Child<MultiSceneLoader>(loading, l =>
		{
			l.scenes = new[] { "arenas", "game" };
			l.startEnabled = false;
			l.introParent = intro;
			l.slider = slider;
		});
		Engine.Run(0.2f);
		Assert.False(loading.activeSelf);
		Assert.Equal("", Application.loadedLevelName);

		// StartGame hides the banner and loads both scenes in turn. Application reports the last
		// one, "game", with the slider full and the Desk level active.
		game.StartGame();
		Engine.Run(0.2f);
		Assert.False(banner.activeSelf);
		Assert.Equal("game", Application.loadedLevelName);
		Assert.Equal(1f, slider.value);
		// UnityEngine.Object's == is true for a destroyed object, so this checks that the intro
		// was destroyed, which Assert.Null would miss.
		Assert.True(intro == null);
		Assert.True(desk.gameObject.activeSelf);
	}

	[Fact]
	public void SceneLoadersLoadByNextIndexOrNameRemoveTheIntroOrHideTheirParentAndTheHudLoads()
	{
		GameObject parent = new GameObject("loading");
		UISlider slider = Child<UISlider>(parent);
		// With waitTime 0.5, the level is still 0 at 0.4 s. By 0.7 s the next build index, 1, has
		// loaded, the slider is full and the parent is hidden.
		Child<SceneLoader>(parent, l => { l.scene = ""; l.waitTime = 0.5f; l.slider = slider; });
		Engine.Run(0.4f);
		Assert.Equal(0, Application.loadedLevel);
		Engine.Run(0.3f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1f, slider.value);
		Assert.False(parent.activeSelf);

		GameObject intro = new GameObject("intro");
		Child<EnergySceneLoader>(new GameObject("energy"), l => { l.scene = "event map"; l.introParent = intro; });
		Engine.Run(0.2f);
		Assert.Equal("event map", Application.loadedLevelName);
		Assert.True(intro == null);

		Add<HudLoader>();
		Engine.Step(0.1f);
		Assert.Equal("hud", Application.loadedLevelName);
	}

	[Fact]
	public void ASceneLoaderForcedAgainWaitsWithoutErrorsAndLoadsTheFollowingScene()
	{
		GameObject parent = new GameObject("loading");
		SceneLoader loader = Child<SceneLoader>(parent, l => { l.scene = ""; l.waitTime = 0.5f; });
		Engine.Run(0.7f);
		Assert.Equal(1, Application.loadedLevel);
		// The second ForceLoad runs inside Logged so the console can be searched for exception
		// text. It waits again and moves on from level 1 to level 2.
		string log = Logged(() =>
		{
			loader.ForceLoad();
			Engine.Run(0.7f);
		});
		Assert.DoesNotContain("NullReferenceException", log);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void AnEnergySceneLoaderStartedDisabledLoadsItsSceneWhenForced()
	{
		GameObject parent = new GameObject("energy");
		EnergySceneLoader loader = Child<EnergySceneLoader>(parent, l => { l.scene = "event map"; l.startEnabled = false; });
		Engine.Run(0.2f);
		Assert.False(parent.activeSelf);

		loader.ForceLoad();
		Engine.Run(0.2f);
		Assert.Equal("event map", Application.loadedLevelName);
	}

	[Fact]
	public void AMultiSceneLoaderWithoutScenesFinishesWithTheNextBuildScene()
	{
		Add<LevelMgr>(m => m.levelTypes = new[] { Const.LevelType.Desk });
		GameObject loading = new GameObject("loading");
		UISlider slider = Child<UISlider>(loading);
		// An empty scene list still completes: build index 1 loads and the slider ends at 1.
		Child<MultiSceneLoader>(loading, l => { l.scenes = new string[0]; l.slider = slider; });
		Engine.Run(0.2f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1f, slider.value);
	}

	[Fact]
	public void ALevelSwitcherDeactivatedMidLoadLoadsTheLevelWhenActiveAgain()
	{
		Add<LevelMgr>(m => m.levelTypes = new[] { Const.LevelType.Desk });
		Level desk = Add<Level>(l => l.levelType = Const.LevelType.Desk);
		desk.gameObject.name = "level_desk";
		LevelSwitcherTest switcher = Add<LevelSwitcherTest>(s =>
		{
			s.levelTypes = new[] { Const.LevelType.Desk };
			s.startWithRandomLevel = false;
		});
		// The switcher is deactivated before its first run; reactivating it must still load the
		// desk level into loadedLevelsList.
		switcher.gameObject.SetActive(false);
		Engine.Run(0.2f);

		switcher.gameObject.SetActive(true);
		Engine.Run(0.2f);
		Assert.Contains(desk, switcher.loadedLevelsList);
	}

	[Fact]
	public void EachScreenAndTheFightSetTheirMusicAGameplayTrackIsPickedAndMuteHolds()
	{
		AudioClip menu = new AudioClip(), prelude = new AudioClip();
		AudioClip[] fights = { new AudioClip(), new AudioClip() };
		MusicMgr music = Add<MusicMgr>(m =>
		{
			Set(m, "musicMainMenu", menu);
			Set(m, "musicVSPrelude", prelude);
			Set(m, "musicGameplay", fights);
		});
		AudioSource source = music.GetComponent<AudioSource>();
		GameObject menuScreen = Add<MusicPlayer>(p => p.musicMode = Const.MusicMode.MainMenu).gameObject;
		Assert.Same(menu, source.clip);
		Assert.True(source.isPlaying);

		Add<VSMgr>(v =>
		{
			// One texture slot per champion name.
			v.textures = new Texture[Const.ChampionNames.Length];
			v.containerGO = new GameObject("vs");
			v._uiTexturePlayer = Add<UITexture>();
			v._uiTextureRival = Add<UITexture>();
			v._uiLabelPlayer = Add<UILabel>();
			v._uiLabelRival = Add<UILabel>();
		});
		Assert.Same(prelude, source.clip);
		Add<VSChampionsCallback>().SendMessage("OnVSEnd");
		// The gameplay clip is picked from two, so only membership in that array is checked.
		Assert.Contains(source.clip, fights);

		GlobalVars game = Add<GlobalVars>();
		Engine.Run(0.2f);
		// With music turned off after GlobalVars has started, re-enabling the menu screen selects
		// the menu clip again but leaves its volume at 0.
		game.SettingsMusic = false;
		menuScreen.SetActive(false);
		menuScreen.SetActive(true);
		Assert.Same(menu, source.clip);
		Assert.Equal(0f, source.volume);
	}

	[Fact]
	public void RemoteConfigThatCannotBeFetchedLogsTheErrorAndFinishesLoading()
	{
		string missing = new Uri(System.IO.Path.Combine(saveFolder, "no-config.xml")).AbsoluteUri;
		string log = Logged(() =>
		{
			LoadXml config = Add<LoadXml>(x => Set(x, "url", missing));
			// Up to 200 steps of 0.05 s, each with a 5 ms sleep, give the failing request real
			// time to finish; the loop stops as soon as finishedLoading is set.
			for (int i = 0; i < 200 && !config.finishedLoading; i++)
			{
				Engine.Step(0.05f);
				System.Threading.Thread.Sleep(5);
			}
			Assert.True(config.finishedLoading);
		});
		Assert.Contains("There was a www error", log);
		Assert.Contains("Flurry error: www: ", log);
	}
}
