/*
 * Drives DefaultTrackableEventHandler on CloudRecoTarget by calling its tracking callbacks
 * directly; Cloud fetches that handler afresh each time. Found shows the found view and the target
 * plane and, after a delay, plays a jump clip chosen by the code. Lost brings back the lose view
 * and the scan line. Whether a found event takes effect depends on static state. CanShow turns
 * false after MenuLogic.Home and true again once _GUI reaches Lose, and ShutdownCloudTracking
 * blocks found events while it runs. Taps at fixed screen positions reach the video link and the
 * cloud video player.
 */
using UnityEngine;
using Vuforia;
using Xunit;

public class TrackingTests
{
	static DefaultTrackableEventHandler Cloud
	{
		get { return Game.Get<DefaultTrackableEventHandler>("CloudRecoTarget"); }
	}

	[Fact]
	public void Found_shows_the_content_and_its_jump_sound_lost_hides_it_and_CanShow_follows_Home_and_Lose()
	{
		Game.Start();
		PlayerPrefs.SetString("Current", "7");
		Renderer plane = Game.Get<Renderer>("CloudRecoTarget Plane");
		Cloud.OnTrackingFound();
		Assert.True(Cloud.IsFound);
		Assert.True(Game.Shown("Found View"));
		Assert.True(plane.enabled);
		Assert.False(Game.Shown("Scan Line"));
		// The jump clip is chosen from Current, set to "7" above, and starts only after a delay,
		// so frames must pass.
		Game.Frames(20);
		AudioSource effect = Game.Get<_Helper>("_Helper")._audio_BG_Found_Effect;
		Assert.Equal("First Jump", effect.clip.name);
		Assert.True(effect.isPlaying);

		Cloud.OnTrackingLost();
		Assert.False(Cloud.IsFound);
		Assert.True(Game.Shown("Lose View"));
		Assert.False(plane.enabled);
		Assert.True(Game.Shown("Scan Line"));

		// After Home a found event is ignored. Moving _GUI to Lose and running one frame
		// re-enables it.
		Game.Get<MenuLogic>("MenuLogic").Home();
		Cloud.OnTrackingFound();
		Assert.False(Cloud.IsFound);
		Game.Get<_GUI>("_GUI").ToState("Lose");
		Game.Frames(1);
		Cloud.OnTrackingFound();
		Assert.True(Cloud.IsFound);
	}

	[Fact]
	public void Check_shows_only_the_first_loaded_model_when_the_swipe_is_right()
	{
		Game.Start();
		GameObject first = new GameObject("First") { tag = "ModelLoaded" };
		GameObject second = new GameObject("Second") { tag = "ModelLoaded" };
		// With an empty swipe direction, Check leaves both tagged models active. With "Right",
		// only the first ModelLoaded object stays active.
		DefaultTrackableEventHandler.DirectionSwipe = string.Empty;
		Cloud.Check();
		Assert.True(second.activeSelf);
		DefaultTrackableEventHandler.DirectionSwipe = "Right";
		Cloud.Check();
		Assert.True(first.activeSelf);
		Assert.False(second.activeSelf);
	}

	[Fact]
	public void Jump_clip_follows_the_code_after_the_delay_and_Stop_Shutdown_and_resume_act()
	{
		Game.Start();
		_Helper helper = Game.Get<_Helper>("_Helper");
		AudioSource effect = helper._audio_BG_Found_Effect;
		// The clip is still unset at frame 10 and set by frame 20; "8" selects Fourth Jump.
		helper.PlayJumpOnce("8");
		Game.Frames(10);
		Assert.Null(effect.clip);
		Game.Frames(10);
		Assert.Equal("Fourth Jump", effect.clip.name);
		Assert.True(effect.isPlaying);

		// Stop cancels the pending jump for "12", so the previous clip stays loaded and nothing
		// plays.
		helper.PlayJumpOnce("12");
		helper.Stop();
		Game.Frames(30);
		Assert.False(effect.isPlaying);
		Assert.Equal("Fourth Jump", effect.clip.name);

		// Found events are ignored while the shutdown coroutine runs; by frame 61 it has cleared
		// _Helper.Shutdown.
		helper.StartCoroutine(helper.ShutdownCloudTracking());
		Cloud.OnTrackingFound();
		Assert.False(Cloud.IsFound);
		Game.Frames(61);
		Assert.False(_Helper.Shutdown);

		// Resuming from pause must restore continuous autofocus.
		Host.Pause(false);
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.Mode);
	}

	[Fact]
	public void Tapping_the_video_link_opens_it_only_while_the_target_is_found()
	{
		Game.Start();
		string log = Game.Log(() =>
		{
			Game.Touch(200, 500, TouchPhase.Began);
			Cloud.OnTrackingFound();
			Game.Touch(200, 500, TouchPhase.Began);
			Game.Touch(400, 500, TouchPhase.Began);
		});
		// Of three taps, only the one made while found and on the link opens it. The first comes
		// before found and the third lands elsewhere.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "OpenURL https://video.example/watch/7"));
	}

	[Fact]
	public void Tapping_the_cloud_video_toggles_play_and_pause_and_a_lost_target_pauses_it()
	{
		Game.Start();
		MediaPlayerCtrl player = Game.Get<MediaPlayerCtrl>("VideoManager");
		Cloud.OnTrackingFound();
		Game.Touch(550, 500, TouchPhase.Began);
		Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, player.m_CurrentState);
		Game.Touch(550, 500, TouchPhase.Began);
		Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, player.m_CurrentState);
		// The third tap resumes playback; losing the target must pause it again within one frame.
		Game.Touch(550, 500, TouchPhase.Began);
		Cloud.OnTrackingLost();
		Game.Frames(1);
		Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, player.m_CurrentState);
	}
}
