/*
 * Exercises scene behaviour one script at a time: the splash screen, the picture cycle, side-menu
 * sliding, view switching, launch defaults, the settings animation, swipes, material visibility
 * and the SFX singleton. Most tests call Game.Start and then reach the component under test by
 * object name through Game.Get. They advance time with Game.Frames or with single Host.Frame
 * calls. The splash test instead steps one frame at a time until the progress text hides,
 * recording each distinct step and the width of the first GUI rectangle drawn. Static state such
 * as MenuLogic._StateMenue, DefaultTrackableEventHandler.CanShow and SFX.instance is read
 * directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class SceneTests
{
	[Fact]
	public void Splash_counts_its_steps_under_a_768_wide_bar_then_loads_Scan_and_Escape_quits()
	{
		Game.Start("Loading");
		List<string> steps = new List<string>();
		float bar = 0;
		// The loop ends when Progress Text hides, which is also when the splash hands over to the
		// menu.
		while (Game.Shown("Progress Text"))
		{
			string step = Game.Get<Text>("Progress Text").text;
			// The same percentage stays on screen for several frames, so repeats are dropped and
			// only the order of steps is compared.
			if (!steps.Contains(step))
				steps.Add(step);
			Host.Frame();
			// The bar keeps the width from the last frame that drew anything, which must be the
			// full 768.
			if (GUI.drawn.Count > 0)
				bar = GUI.drawn[0].Key.width;
		}
		Assert.Equal(new[] { "1%", "2%", "3%", "4%", "5%" }, steps);
		Assert.Equal(768, bar);
		Assert.True(Game.Shown("Menu View"));

		// The splash is restarted so that Escape arrives while it is still running.
		Game.Start("Loading");
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.True(Host.quit);
	}

	[Fact]
	public void Found_view_cycles_the_pictures_every_half_second_and_Escape_returns_to_the_menu()
	{
		Game.Start();
		Texture2D first = new Texture2D(1, 1), second = new Texture2D(1, 1);
		Server.Images.AddRange(new[] { first, second });
		Game.Get<Main>("Main").ToShow();
		Renderer plane = Game.Get<Renderer>("CloudRecoTarget Plane");
		// Twenty frames show the first texture and forty show the second. After seventy the cycle
		// has wrapped back to the first of the two.
		Game.Frames(20);
		Assert.Same(first, plane.material.mainTexture);
		Game.Frames(20);
		Assert.Same(second, plane.material.mainTexture);
		Game.Frames(30);
		Assert.Same(first, plane.material.mainTexture);

		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.True(Game.Shown("Menu View"));
		Assert.False(Game.Shown("Found View"));
	}

	[Fact]
	public void Side_menu_slides_open_and_back_and_ResetMenue_puts_each_panel_at_its_own_start()
	{
		Game.Start();
		MenuLogic menu = Game.Get<MenuLogic>("MenuLogic");
		Transform settings = Scenes.Find("Settings").transform, pause = Scenes.Find("Pause  BG").transform;
		// The first Menue call slides right. After 60 frames the menu is idle, with settings at x
		// 0 and pause at x 10.
		menu.Menue();
		Game.Frames(60);
		Assert.Equal(MenuLogic.StateMenue.Idle_Right, MenuLogic._StateMenue);
		Assert.Equal(0, settings.position.x);
		Assert.Equal(10, pause.position.x);
		// A second call slides back, returning settings to x -300.
		menu.Menue();
		Game.Frames(60);
		Assert.Equal(MenuLogic.StateMenue.Idle_Left, MenuLogic._StateMenue);
		Assert.Equal(-300, settings.position.x);

		// ResetMenue is called mid-slide, after 20 frames, and must snap each panel to its own
		// start rather than to a shared position.
		menu.Menue();
		Game.Frames(20);
		Game.Get<Main>("Main").ResetMenue();
		Assert.Equal(-300, settings.position.x);
		Assert.Equal(new Vector3(-290, 200, 0), pause.position);
	}

	[Fact]
	public void Menu_buttons_switch_the_views()
	{
		Game.Start();
		MenuLogic menu = Game.Get<MenuLogic>("MenuLogic");
		// Text typed before AccesCode is expected to be cleared when the view opens.
		Game.Get<Text>("AccesCode_TEXT").text = "12";
		menu.AccesCode();
		Assert.True(Game.Shown("Access View"));
		Assert.Equal("", Game.Get<Text>("AccesCode_TEXT").text);
		menu.BrandCode();
		Assert.True(Game.Shown("Lose View"));
		Assert.False(Game.Shown("Access View"));
		menu.Home();
		Assert.True(Game.Shown("Menu View"));
		Assert.False(Game.Shown("Lose View"));
		// Home leaves CanShow false, so found events are ignored until the lose state sets it
		// again.
		Assert.False(DefaultTrackableEventHandler.CanShow);
	}

	[Fact]
	public void Launch_sets_the_default_prefs_and_clears_a_stored_current_code_and_colour()
	{
		Game.Start(beforeLaunch: () =>
		{
			PlayerPrefs.SetString("Color", "0.5,0.25,1");
			PlayerPrefs.SetInt("Count", 1);
			PlayerPrefs.SetString("Code1", "7");
			PlayerPrefs.SetString("Current", "7");
		});
		Assert.Equal("Default", PlayerPrefs.GetString("Code0"));
		Assert.Equal("Default", PlayerPrefs.GetString("Current"));
		// Two codes are counted: "Default" in Code0 plus the stored Code1.
		Assert.Equal(2, _ToContent.CountAllCodes);
		// A stored colour does not survive launch; it is reset to white in prefs and in Server._c
		// alike.
		Assert.Equal("1,1,1", PlayerPrefs.GetString("Color"));
		Assert.Equal(Color.white, Server._c);
	}

	[Fact]
	public void Settings_animation_counts_to_100_then_resets_the_colour_to_white()
	{
		Game.Start();
		PlayerPrefs.SetString("Color", "1,0,0");
		_GUI gui = Game.Get<_GUI>("_GUI");
		gui.ToState("Settings");
		gui.ShowAnimation_Helper();
		// At frame 49 the animation still runs and the colour is untouched; the fiftieth frame
		// ends it and resets the colour.
		Game.Frames(49);
		Assert.True(Game.Shown("Loading Animation"));
		Assert.Equal("1,0,0", PlayerPrefs.GetString("Color"));
		Game.Frames(1);
		Assert.False(Game.Shown("Loading Animation"));
		Assert.Equal("1,1,1", PlayerPrefs.GetString("Color"));
		Assert.Equal(Color.white, Server._c);
	}

	[Fact]
	public void Swipes_step_through_the_pictures_both_ways_and_wrap()
	{
		Game.Start();
		Renderer plane = Game.Get<Renderer>("Swipe Plane");
		string Swipe(float dx)
		{
			Game.Touch(300, 300, TouchPhase.Began);
			Game.Touch(300, 300, TouchPhase.Moved, dx);
			Game.Touch(300, 300, TouchPhase.Ended);
			return plane.material.mainTexture.name;
		}
		// A swipe of -5 moves forward from Picture 1 to Picture 2. A drift of 0.2 is ignored. Two
		// swipes of +5 step back to Picture 1 and then wrap to Picture 3, and a swipe of -5 from
		// Picture 3 wraps forward to Picture 1.
		Assert.Equal("Picture 2", Swipe(-5));
		Assert.Equal("Picture 2", Swipe(0.2f));
		Assert.Equal("Picture 1", Swipe(5));
		Assert.Equal("Picture 3", Swipe(5));
		Assert.Equal("Picture 1", Swipe(-5));
	}

	[Fact]
	public void Materials_hide_and_show_the_whole_model()
	{
		Game.Start();
		Materials materials = Game.Get<Materials>("Materials");
		materials.HideAll();
		Assert.False(Game.Shown("Materials"));
		Assert.False(Game.Get<MeshRenderer>("Top Model").enabled);
		materials.ShowTop();
		Assert.True(Game.Shown("Top Model"));
		Assert.True(Game.Shown("Down Model"));
		Assert.True(Game.Get<MeshRenderer>("Top Model").enabled);
	}

	[Fact]
	public void SFX_keeps_the_first_instance_of_a_launch()
	{
		// Starting twice and adding another SFX component must leave SFX.instance on the first
		// object, which has two audio sources.
		Game.Start();
		Game.Start();
		SFX first = Game.Get<SFX>("SFX");
		Assert.Same(first, SFX.instance);
		Assert.Equal(2, first.audioSources.Length);
		new GameObject("SFX 2").AddComponent<SFX>();
		Assert.Same(first, SFX.instance);
	}
}
