/*
 * Covers the capture-and-draw mode and the screenshot export. Capture starts the game, calls
 * ScreenShoot(false) on the ImageCapture of _Helper and clicks once, after which the draw view
 * holds the frozen frame. The first two tests build on that state. The screenshot test switches
 * the platform to Android after Start and listens on the static ScreenshotFinishedSaving event. It
 * unsubscribes afterwards so no handler from this test stays attached.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DrawingTests
{
	static LineRenderAttribites[] Strokes()
	{
		// Inactive children are included so that a stroke that is hidden still counts.
		return Scenes.Find("Top Camera").GetComponentsInChildren<LineRenderAttribites>(true);
	}

	static void Capture()
	{
		Game.Start();
		Game.Get<ImageCapture>("_Helper").ScreenShoot(false);
		Game.Click(700, 930);
	}

	[Fact]
	public void Capture_freezes_the_screen_then_a_red_stroke_is_drawn_cleared_and_home_returns_to_scanning()
	{
		Capture();
		Assert.True(Game.Shown("App_Draw"));
		Assert.False(Game.Shown("Ar_Camera"));
		Sprite frozen = Game.Get<SpriteRenderer>("Shape").sprite;
		Assert.Same(ImageCapture._Texture, frozen.texture);
		Assert.Equal(768, frozen.texture.width);
		Assert.Equal("camera-shutter-click-01", Game.Get<_Helper>("_Helper")._audio_BG_Found_Effect.clip.name);

		// This click opens the colour plate and enables the pen; a second click at the same spot
		// turns both off.
		Game.Click(690, 50);
		Game.Get<DrawingColor>("Red").SelectColor();
		Game.Touch(300, 300, TouchPhase.Began);
		Game.Touch(310, 320, TouchPhase.Moved);
		Game.Touch(320, 340, TouchPhase.Ended);
		LineRenderAttribites stroke = Assert.Single(Strokes());
		Assert.Equal(new Color(1, 0, 0), stroke.color);
		// NumberOfPoints is 2 after three touches and Points[1] holds the Moved position, so the
		// Ended touch adds no point.
		Assert.Equal(new Vector3(310, 320, 0), stroke.Points[1]);
		Assert.Equal(2, stroke.NumberOfPoints);
		Assert.Equal(new Color(1, 0, 0), Game.Get<SpriteRenderer>("SelectedColorCircle (Drawing Level)").color);
		Assert.Same(DrawingColor.whiteMaterial, OnScreenDrawing.previousMaterial);

		// With the colour plate open this click only clears the strokes; once the pen button
		// closes the plate, the same click leaves for the AR camera.
		Game.Click(60, 30);
		Assert.Empty(Strokes());
		Game.Click(690, 50);
		Game.Click(60, 30);
		Assert.True(Game.Shown("Ar_Camera"));
		Assert.False(Game.Shown("App_Draw"));
		Assert.False(ImageCapture.StartScreenShoot);
	}

	[Fact]
	public void Pen_button_toggles_the_colour_plate_and_drawing()
	{
		Capture();
		OnScreenDrawing pen = Game.Get<OnScreenDrawing>("Top Camera");
		Game.Click(690, 50);
		Assert.True(Game.Shown("Color Plate"));
		Assert.True(pen.enabled);
		Game.Click(690, 50);
		Assert.False(Game.Shown("Color Plate"));
		Assert.False(pen.enabled);
		Game.Touch(300, 300, TouchPhase.Began);
		// While the pen is disabled, a touch starts no stroke.
		Assert.Empty(Strokes());
	}

	[Fact]
	public void Screenshot_is_saved_as_a_screen_sized_PNG_in_the_album_and_the_phone_scans_it()
	{
		Game.Start();
		Application.platform = RuntimePlatform.Android;
		bool finished = false;
		Action done = () => finished = true;
		ScreenshotExporter.ScreenshotFinishedSaving += done;
		string log = Game.Log(() =>
		{
			Game.Get<ScreenShot>("ScreenShot").TakeShot();
			Game.Frames(2);
		});
		ScreenshotExporter.ScreenshotFinishedSaving -= done;
		string file = Assert.Single(Directory.GetFiles(Path.Combine(Game.Data, "DrawingDemo")));
		byte[] png = File.ReadAllBytes(file);
		// In a PNG the IHDR width and height are big-endian 32-bit values at bytes 16 and 20, so
		// the file must be 768 by 1024.
		Assert.Equal(768, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
		Assert.Equal(1024, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
		// The exporter must ask the phone to scan the exact saved path.
		Assert.Contains("scanMedia " + file, log);
		Assert.True(finished);
	}
}
