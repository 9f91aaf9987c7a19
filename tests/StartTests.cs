/*
 * Runs the game through the Support helpers: each case restarts the program, feeds player commands
 * through Play, and then checks the loaded scene, the printed output, the music source or the live
 * objects. Engine and game state are static, so each case begins with Start, Open or Engine.Reset.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StartTests
{
	[Fact]
	public void TheOverlayOverTheLogoClosesToTheMainMenuWithAdsAndAnalyticsStarted()
	{
		Support.Start();
		// After one second the overlay still holds the game on the logo scene. The tap at 0 0 then
		// closes it.
		Support.Play("wait 1");
		Assert.Equal("logo", Application.loadedLevelName);
		Support.Play("tap 0 0", "wait 0.2");
		Assert.Equal("main_menu", Application.loadedLevelName);
		string output = Support.Output;
		Assert.Contains("[ads] started with banner-unit", output);
		Assert.Contains("[analytics] session start", output);
		Assert.Contains("[analytics] app view SampleScreen", output);
		Assert.Contains("[analytics] event eventCategory / eventLabel / eventAction = 1234", output);
		Assert.Contains("[analytics] session end", output);
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void TheOverlayShownWithOneQuitsOnHideAndASceneToReturnToLoadsAfterHiding()
	{
		Support.Open("main_menu");
		ValraTiaOverlay.Show(0, "store");
		ValraTiaOverlay.Hide();
		// Hide with a scene to return to loads that scene on the next frame instead of quitting.
		Engine.RunFrames(1);
		Assert.Equal("store", Application.loadedLevelName);
		Assert.False(Engine.quit);

		Support.Load("main_menu");
		// The GUI press at 50 15 opens the overlay, and the press at 150 15 closes it and quits.
		Support.Play("gui 50 15");
		Assert.True(ValraTiaOverlay.isShow());
		Assert.False(Engine.quit);
		Support.Play("gui 150 15");
		Assert.False(ValraTiaOverlay.isShow());
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuMusicInMenusGameMusicInLocationsAndNoneWhenMusicIsOff()
	{
		Support.Open("main_menu");
		AudioSource music = Object.FindObjectOfType<controler>().GetComponent<AudioSource>();
		Support.Play("wait 1");
		Assert.Equal("menu", music.clip.name);
		Assert.True(music.isPlaying);
		Support.Load("loc_1");
		Support.Play("wait 1");
		Assert.Equal("game", music.clip.name);
		Assert.InRange(music.volume, 0.01f, 0.2f);
		GameState.music = false;
		Support.Play("wait 0.1");
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void AnObjectWithTimeDestrIsRemovedOnceItsTimeHasPassed()
	{
		Engine.Reset();
		GameObject fx = null;
		Engine.Build(() =>
		{
			fx = new GameObject("fx");
			fx.AddComponent<time_destr>().time = 0.5f;
		});
		// With a time of 0.5, the object is still alive after 0.4 seconds and gone after 0.6.
		Engine.RunSeconds(0.4f);
		Assert.True(fx != null);
		Engine.RunSeconds(0.2f);
		Assert.True(fx == null);
	}
}
