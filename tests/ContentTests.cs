/*
 * Drives the access-code flow through the menu and checks what ends up on disk, in PlayerPrefs and
 * in the scene. EnterCode is the shared path for this. It opens the access view, types the code,
 * confirms, and then runs thirty frames so downloading and loading finish before any assertion.
 * The tests cover a code the web stub serves, a code it does not know, a code already stored on
 * the phone while the stub is empty, and the favourites list. The stored-code case seeds its files
 * and prefs in beforeLaunch so they already exist when the app starts.
 */
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ContentTests
{
	static void EnterCode(string code)
	{
		MenuLogic menu = Game.Get<MenuLogic>("MenuLogic");
		// AccesCode must run before the text is set, because it clears AccesCode_TEXT; the other
		// order would confirm an empty code.
		menu.AccesCode();
		Game.Get<Text>("AccesCode_TEXT").text = code;
		menu.ToAccesCode_OK();
		Game.Frames(30);
	}

	[Fact]
	public void Access_code_downloads_saves_stores_and_shows_the_content()
	{
		string bucket = "storage.example/content-bucket/7/";
		foreach (string file in new[] { "Logo.png", "Pause.jpg", "Picture.jpg" })
			Web.Put(bucket + file, Game.Picture(4));
		Web.Put(bucket + "Dino.unity3d", new byte[] { 1 });
		Web.Put(bucket + "Roar.mp3", new byte[] { 2 });
		Web.Put(bucket + "FOV.txt", Encoding.UTF8.GetBytes("abc_12\n"));
		Game.Start();
		EnterCode("7");

		// Six files are served and six are saved under the code's folder: three pictures, the
		// model, the sound and the FOV text.
		Assert.Equal(6, Directory.GetFiles(Path.Combine(Game.Data, "7")).Length);
		// The first stored code takes slot 1, since launch reserves Code0 for "Default", and Count
		// rises to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Count"));
		Assert.Equal("7", PlayerPrefs.GetString("Code1"));
		GameObject model = GameObject.Find("Dino");
		Assert.Equal("ModelLoaded", model.tag);
		Assert.Same(Scenes.Find("CloudRecoTarget").transform, model.transform.parent);
		// Only Picture goes into Server.Images; Logo and Pause are routed to the _GUI fields
		// checked below.
		Assert.Equal("Picture", Assert.Single(Server.Images).name);
		Assert.Equal("Roar", Assert.Single(Server._Sound_Click_Helper).name);
		Assert.Equal("Logo", _GUI.PoweredBy.name);
		Assert.Equal("Pause", _GUI.Pause_Screen.name);
		Assert.True(Game.Shown("Found View"));
		Assert.False(Game.Shown("Loading Animation"));
	}

	[Fact]
	public void Unknown_code_hides_the_animation_and_stores_nothing()
	{
		Web.Start();
		Game.Start();
		EnterCode("55");
		Assert.False(Game.Shown("Loading Animation"));
		// An unknown code leaves DownloadType empty, adds no slot and creates no folder.
		Assert.Equal("", _GUI.DownloadType);
		Assert.Equal(0, PlayerPrefs.GetInt("Count"));
		Assert.False(Directory.Exists(Path.Combine(Game.Data, "55")));
	}

	[Fact]
	public void Stored_code_loads_from_the_phone_that_the_server_does_not_know()
	{
		Web.Start();
		Game.Start(beforeLaunch: () =>
		{
			string folder = Path.Combine(Game.Data, "8");
			Directory.CreateDirectory(folder);
			File.WriteAllBytes(Path.Combine(folder, "Logo.png"), Game.Picture(4));
			File.WriteAllBytes(Path.Combine(folder, "Dino.unity3d"), new byte[] { 1 });
			File.WriteAllBytes(Path.Combine(folder, "Roar.mp3"), new byte[] { 2 });
			PlayerPrefs.SetInt("Count", 1);
			PlayerPrefs.SetString("Code1", "8");
		});
		EnterCode("8");
		Assert.Equal("8", PlayerPrefs.GetString("Current"));
		Assert.NotNull(GameObject.Find("Dino"));
		Assert.Equal("Roar", Assert.Single(Server._Sound_Click_Helper).name);
		Assert.Equal("Logo", _GUI.PoweredBy.name);
		Assert.True(Game.Shown("Found View"));
		Assert.False(Game.Shown("Loading Animation"));
		// Count stays at 1, so entering a code that is already stored adds no duplicate slot.
		Assert.Equal(1, PlayerPrefs.GetInt("Count"));
	}

	[Fact]
	public void Favourites_show_one_marker_a_line_of_each_FOV_file_with_its_image()
	{
		// The third value of each tuple comes back below as the width of that marker's texture.
		Game.Favourites(("7", "abc_12", 3), ("9", "xyz_5", 3));
		Transform list = Scenes.Find("Favorites List").transform;
		Assert.Equal(2, list.childCount);
		for (int i = 0; i < 2; i++)
		{
			Image marker = list.GetChild(i).GetComponent<Image>();
			Assert.True(marker.enabled);
			Assert.Equal(3, marker.sprite.texture.width);
		}
		Assert.False(Game.Shown("Loading Animation"));
	}
}
