using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	static object Get(object target, string field)
	{
		return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	// the settings screen as the scene holds it: one button a setting, with its on and off images
	static UISettingsButton[] SettingsScreen()
	{
		UISettingsButton[] buttons = new UISettingsButton[3];
		for (int i = 0; i < 3; i++)
		{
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
		Engine.Run(0.2f);
		NotificationServices.ScheduleLocalNotification(new LocalNotification { fireDate = DateTime.Now.AddHours(8), alertBody = "come back" });

		foreach (UISettingsButton b in buttons)
		{
			Engine.Press(b.gameObject, true);
			Engine.Press(b.gameObject, false);
		}
		Assert.Equal(0f, music.GetComponent<AudioSource>().volume);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Empty(NotificationServices.scheduledLocalNotifications);

		Restart();
		game = Add<GlobalVars>();
		music = Add<MusicMgr>();
		buttons = SettingsScreen();
		Engine.Run(0.2f);
		Assert.False(game.SettingsMusic || game.SettingsSoundFx || game.SettingsNotifications);
		Assert.Equal(0f, music.GetComponent<AudioSource>().volume);
		Assert.Equal(0f, AudioListener.volume);
		foreach (UISettingsButton b in buttons)
		{
			Assert.False(b.IsOn);
			Assert.True(((GameObject)Get(b, "_offGO")).activeSelf);
			Assert.False(((GameObject)Get(b, "_onGO")).activeSelf);
		}

		Engine.Press(buttons[0].gameObject, false);
		Assert.Equal(0.5f, music.GetComponent<AudioSource>().volume);
	}
}
