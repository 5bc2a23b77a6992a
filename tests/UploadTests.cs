/*
 * Covers the upload canvas run by VideoPickUpPlugin_Caller on VideoPickerEvent. A marker name such
 * as "abc_Video" is split at the underscore: the part after it is the upload folder and the part
 * before it is the file name, giving uploads/Video/abc. Picker results arrive as SendMessage
 * calls, GetUploadFileName for a video and GetUploadFileName_Images for an image. Frames then run
 * so that the request to the Web stub completes. Every outcome, whether success, a missing file or
 * a refused upload, must end with the loading indicators hidden and the camera blur off.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class UploadTests
{
	static VideoPickUpPlugin_Caller Caller
	{
		get { return Game.Get<VideoPickUpPlugin_Caller>("VideoPickerEvent"); }
	}

	/// <summary>
	/// The blur on Camera is on only while an upload is loading.
	/// </summary>
	static bool Blurred
	{
		get { return Game.Get<BlurOptimized>("Camera").enabled; }
	}

	[Fact]
	public void Android_video_upload_stores_the_picked_file_under_the_marker_name_and_type()
	{
		Web.Start();
		Game.Start();
		Application.platform = RuntimePlatform.Android;
		string log = Game.Log(() =>
		{
			Caller.OpenVideoPicker("abc_Video");
			// The call without an argument opens the picker for the marker chosen by the first
			// call.
			Caller.OpenVideoPicker();
		});
		Assert.Contains("picker is open", log);
		// Choosing the marker copies its sprite into Image_Marker.
		Assert.Same(Game.Get<Image>("abc_Video").sprite, Game.Get<Image>("Image_Marker").sprite);
		string clip = Path.Combine(Game.Data, "clip.mp4");
		File.WriteAllText(clip, "video " + Game.Data);
		Scenes.Find("VideoPickerEvent").SendMessage("GetUploadFileName", clip);
		Game.Frames(3);
		// The uploaded bytes must match the picked file exactly, stored under the marker's type
		// and name.
		Assert.Equal(File.ReadAllText(clip), File.ReadAllText(Path.Combine(Web.Data, "uploads", "Video", "abc")));
		Assert.True(VideoPickUpPlugin_Caller.DoneUpload);
		Assert.False(Game.Shown("Loading Frames"));
		Assert.False(Blurred);
	}

	[Fact]
	public void Upload_ends_its_loading_for_a_missing_file_and_after_the_editor_test_wait()
	{
		Game.Start();
		Caller.OpenVideoPicker("abc_Video");
		// A path that does not exist must finish at once, without any frames, and still set
		// DoneUpload.
		Scenes.Find("VideoPickerEvent").SendMessage("GetUploadFileName", "/no/such/clip.mp4");
		Assert.False(Game.Shown("Loading Frames"));
		Assert.False(Game.Shown("Loading Animation"));
		Assert.False(Blurred);
		Assert.True(VideoPickUpPlugin_Caller.DoneUpload);
		Scenes.Find("VideoPickerEvent").SendMessage("GetUploadFileName_Images", "/no/such/picture.jpg");
		Assert.False(Game.Shown("Loading Animation"));

		// In the editor the picker only simulates a wait: loading and blur are on after 10 frames
		// and gone by 190.
		Application.platform = RuntimePlatform.OSXEditor;
		Caller.OpenVideoPicker();
		Game.Frames(10);
		Assert.True(Game.Shown("Loading Frames"));
		Assert.True(Blurred);
		Game.Frames(180);
		Assert.False(Game.Shown("Loading Frames"));
		Assert.False(Blurred);
	}

	[Fact]
	public void Image_upload_sends_the_picked_image_then_changes_the_type()
	{
		Web.Start();
		Game.Start();
		Caller.OpenVideoPicker("abc_Video");
		string picked = Path.Combine(Game.Data, "picked.jpg");
		File.WriteAllText(picked, "image " + Game.Data);
		Scenes.Find("VideoPickerEvent").SendMessage("GetUploadFileName_Images", picked);
		Game.Frames(3);
		Assert.Equal(File.ReadAllText(picked), File.ReadAllText(Path.Combine(Web.Data, "uploads", "Video", "abc")));
		// A successful image upload appends a "name Image" line to types.txt.
		Assert.EndsWith("abc Image\n", File.ReadAllText(Path.Combine(Web.Data, "uploads", "types.txt")));
	}

	[Fact]
	public void Uploads_the_host_refuses_end_their_loading_and_leave_the_type_unchanged()
	{
		// A file where the Type's folder goes makes the upload host fail.
		Web.Put("uploads/Broken", new byte[1]);
		Game.Start();
		// Setting the name directly skips the picker but gives the same split into name "bad" and
		// folder "Broken".
		Caller.Name_Video_To_Replace = "bad_Broken";
		string picked = Path.Combine(Game.Data, "picked.jpg");
		File.WriteAllText(picked, "image");
		Scenes.Find("VideoPickerEvent").SendMessage("GetUploadFileName", picked);
		Game.Frames(3);
		Assert.False(Game.Shown("Loading Animation"));
		Assert.True(VideoPickUpPlugin_Caller.DoneUpload);
		Scenes.Find("VideoPickerEvent").SendMessage("GetUploadFileName_Images", picked);
		Game.Frames(3);
		Assert.False(Game.Shown("Loading Animation"));
		string types = Path.Combine(Web.Data, "uploads", "types.txt");
		// types.txt may never be created when every upload fails.
		Assert.DoesNotContain("bad Image", File.Exists(types) ? File.ReadAllText(types) : "");
	}

	[Fact]
	public void Upload_canvas_opens_showing_the_loaded_favourites_and_closes_removing_them()
	{
		Game.Favourites(("7", "abc_12", 3), ("7", "abc_Video", 5));
		// Loaded favourites become children of MarkerParent, in order, with the widths given to
		// Favourites.
		Assert.Equal(2, Caller.MarkerParent.transform.childCount);
		Image[] markers = { Caller.MarkerParent.transform.GetChild(0).GetComponent<Image>(), Caller.MarkerParent.transform.GetChild(1).GetComponent<Image>() };
		Caller.OpenCanvas();
		Assert.True(Game.Shown("Upload Video Canvas"));
		Assert.True(markers[0].enabled && markers[1].enabled);
		Assert.Equal(new[] { 3, 5 }, markers.Select(m => m.sprite.texture.width));
		Assert.True(VideoPickUpPlugin_Caller.Done_Download_Marker);
		// Closing must destroy those children, hence the frame, and clear Done_Download_Marker.
		Caller.CloseCanvas();
		Game.Frames(1);
		Assert.False(Game.Shown("Upload Video Canvas"));
		Assert.Equal(0, Caller.MarkerParent.transform.childCount);
		Assert.False(VideoPickUpPlugin_Caller.Done_Download_Marker);
	}

	[Fact]
	public void Share_saves_the_marker_image_to_the_gallery_on_Android_and_the_camera_roll_on_iOS()
	{
		Game.Start();
		// OpenPicker runs first so this marker is the one Share saves.
		Game.Get<VidePickerHelper>("abc_Video").OpenPicker();
		Application.platform = RuntimePlatform.Android;
		string log = Game.Log(() => Game.Get<VidePickerHelper>("abc_Video").Share());
		// On Android the image lands in the camera folder under Game.Data, and the share intent
		// names that same path.
		string saved = Assert.Single(Directory.GetFiles(Game.Data + "_sdcard/DCIM/Camera"));
		Assert.Contains("Share intent with " + saved, log);

		// On iOS the image goes to the camera roll and then to the share sheet.
		Application.platform = RuntimePlatform.IPhonePlayer;
		log = Game.Log(() => Game.Get<VidePickerHelper>("abc_Video").Share());
		Assert.Contains("Image Successfully saved to Camera Roll", log);
		Assert.Contains("Share sheet", log);
	}
}
