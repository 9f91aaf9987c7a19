/*
 * Each case opens a scene through Support, feeds it command strings such as taps, drags and waits
 * at world coordinates, then checks game state, saved PlayerPrefs, object text and layout. Opening
 * again with Support.Prefs models the game's next start, with what the first run saved still in
 * place.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
	[Fact]
	public void SoundMusicAndLanguageAreSavedAndReadAgainAtTheNextStart()
	{
		Support.Open("main_menu");
		// The three taps in the left column turn sound and music off and switch the language, as
		// the checks after them and after reopening show.
		Support.Play("tap -6.8 2.4", "tap -6.8 1.3", "tap -6.8 0.2");
		Assert.False(GameState.sound);
		Assert.False(GameState.music);
		PlayerPrefs.SetInt("money", 1234567);

		Support.Open("main_menu", Support.Prefs);
		Assert.False(GameState.sound);
		Assert.False(GameState.music);
		Assert.Equal(SystemLanguage.Russian, Localization.default_language);
		Assert.NotNull(GameObject.Find("sound disabled"));
		Assert.NotNull(GameObject.Find("music disabled"));
		Assert.Equal("ru", Support.Find<SpriteRenderer>("language").sprite.name);
		// The saved 1234567 is expected as "1234 567" on reopening, and 5000 further down as "5
		// 000".
		Assert.Equal("1234 567", Support.Find<TextMesh>("money").text);
	}

	[Fact]
	public void LabelsShowInTheChosenLanguageAndAreRedrawnWhenItChanges()
	{
		Support.Open("main_menu");
		TextMesh play = Support.Find<TextMesh>("play");
		Assert.Equal("Play", play.text);
		// The same tap toggles between English and Russian, and each change is saved under
		// def_lang at once.
		Support.Play("tap -6.8 0.2");
		Assert.Equal("Играть", play.text);
		Assert.Equal("rus", PlayerPrefs.GetString("def_lang"));
		Support.Play("tap -6.8 0.2");
		Assert.Equal("Play", play.text);
		Assert.Equal("eng", PlayerPrefs.GetString("def_lang"));
	}

	[Fact]
	public void ALinkButtonOpensItsAddressAndASceneButtonLoadsItsScene()
	{
		Support.Open("main_menu");
		Support.Play("tap 0 -2");
		Assert.Contains("[app] open url https://", Support.Output);
		// The wait lets frames pass, since a requested scene loads only at the end of a frame.
		Support.Play("tap 0 -0.5", "wait 0.3");
		Assert.Equal("store", Application.loadedLevelName);
	}

	[Fact]
	public void CardsScrollWithADragWithinTheirRangeAndShowTheMoney()
	{
		Support.Open("levels");
		GameState.money = 5000;
		Support.Play("wait 0.1");
		Transform first = GameObject.Find("mission 1").transform;
		// The drag from x 3 to 0 should move the first card about 3 units left, from -5.7 to near
		// -8.7.
		Assert.Equal(-5.7f, first.position.x, 2);
		Support.Play("drag 3 0 0 0");
		Assert.InRange(first.position.x, -8.71f, -8.3f);
		// A 30 unit drag to the left would overshoot, so the card must stop at its range limit of
		// -6 - 12.3, checked with 0.01 of tolerance.
		Support.Play("drag 0 0 5 0", "drag 0 0 -30 0");
		Assert.True(first.position.x >= -6 - 12.3f - 0.01f);
		Assert.Equal("5 000", Support.Find<TextMesh>("money").text);
	}

	[Fact]
	public void ThePlusButtonInTheStorePaysTheGiftOnceAndTheGiftCardGoes()
	{
		Support.Open("main_menu");
		GameState.money = 100;
		Support.Play("wait 0.2");
		AN_PlusButton plus = Object.FindObjectOfType<gplus>().PlusButton;
		Assert.True(plus.IsShowed);
		Support.Load("store");
		Support.Play("wait 0.2");
		Assert.True(plus.IsShowed);
		// Two taps must pay the gift once: 100 + 5000 = 5100, both in memory and in PlayerPrefs.
		Support.Play("plus", "wait 0.2", "plus", "wait 0.2");
		Assert.Equal(5100, GameState.money);
		Assert.Equal(5100, PlayerPrefs.GetInt("money"));
		Assert.False(plus.IsShowed);
		Assert.Null(GameObject.Find("gift"));
	}

	[Fact]
	public void SignInAtStartUnlessSignedOutAndTheLeaderboardButtonShowsTheBoards()
	{
		Support.Open("main_menu");
		Assert.True(GameState.conected_gsm);
		Support.Play("tap 6.5 -3.5");
		Assert.Contains("[games services] leaderboards shown", Support.Output);
		Support.Play("signout");
		Assert.Equal(1, PlayerPrefs.GetInt("gsm_disconect"));

		// After the sign-out, the saved flag must keep the next start from signing in.
		Support.Open("main_menu", Support.Prefs);
		Assert.False(GameState.conected_gsm);
		Assert.DoesNotContain("player signed in", Support.Output);
	}

	[Fact]
	public void LayoutHelpersPlaceScaleAndOrderTheMenu()
	{
		Support.Open("main_menu");
		Camera.main.orthographicSize = 1;
		Support.Play("wait 0.1");
		Assert.Equal(4.8f, Camera.main.orthographicSize, 3);
		Assert.Equal(-6.8f, GameObject.Find("settings").transform.position.x, 3);
		Assert.Equal(190, Support.Find<SpriteRenderer>("play").sortingOrder);
		Assert.Equal(270, Support.Find<SpriteRenderer>("store").sortingOrder);
		Assert.Equal("UI", Support.Find<Renderer>("money").sortingLayerName);
		Assert.Equal("v1.0", SA_StatusBar.text);
		Assert.Equal(-4.4f, GameObject.Find("status bar").transform.position.y, 3);
		// XMaxSize 50: half of the 800 pixels, 8 world units.
		Assert.Equal(8f, GameObject.Find("banner").transform.localScale.x, 3);

		// The two objects share one material, so setting the texture through a's SA_Texture must
		// still leave b's texture null.
		Material shared = new Material();
		GameObject a = null, b = null;
		Engine.Build(() =>
		{
			a = new GameObject("a");
			a.AddComponent<Renderer>().material = shared;
			a.AddComponent<SA_Texture>();
			b = new GameObject("b");
			b.AddComponent<Renderer>().material = shared;
			b.AddComponent<SA_Texture>();
		});
		a.GetComponent<SA_Texture>().texture = new Texture();
		Assert.NotNull(a.GetComponent<SA_Texture>().texture);
		Assert.Null(b.GetComponent<SA_Texture>().texture);
	}

	[Fact]
	public void EditorAidsDrawTheCameraFrameLanesAndColliderBoxes()
	{
		Support.Open("loc_1");
		Support.Play("wait 0.1");
		// Ten lines are expected during play; with isPlaying false, eight more.
		Assert.Equal(4 + 6, Debug.lines.Count);
		Assert.Contains(Debug.lines, l => l.Key.y == 3f && l.Value.x - l.Key.x == 16);
		Application.isPlaying = false;
		try
		{
			Support.Play("wait 0.1");
			Assert.Equal(4 + 6 + 2 * 4, Debug.lines.Count);
		}
		finally
		{
			// Application.isPlaying is a static field that Engine.Reset does not clear, so it is
			// set back here for the cases that follow.
			Application.isPlaying = true;
		}
	}
}
