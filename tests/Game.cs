using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Vuforia;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the app as the start does: a new phone folder, the start's scenes, then frames and input.
/// </summary>
static class Game
{
	static int runs;
	public static string Data;

	/// <summary>beforeLaunch runs on the new phone folder before the scene loads.</summary>
	public static void Start(string scene = "Scan", Action beforeLaunch = null)
	{
		Data = Path.Combine(Path.GetTempPath(), "ar-tests", Environment.ProcessId + "-" + runs++);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA", Data);
		Host.Reset();
		if (beforeLaunch != null)
			beforeLaunch();
		// A new launch starts with the scripts' statics as they are declared.
		_GUI._State = _GUI._GUI_State.Content;
		DefaultTrackableEventHandler.CanShow = true;
		ImageCapture.StartScreenShoot = false;
		Scenes.Register();
		Host.Load(scene);
		Frames(1);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Host.Frame();
	}

	public static T Get<T>(string name)
	{
		return Scenes.Find(name).GetComponent<T>();
	}

	public static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	public static void Touch(float x, float y, TouchPhase phase, float dx = 0)
	{
		Host.Touch(x, y, phase, dx, 0);
		Host.Frame();
	}

	public static void Click(float x, float y)
	{
		Host.Click(x, y);
		Host.Frame();
	}

	/// <summary>What the run printed.</summary>
	public static string Log(Action run)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>Serves each marker's image, lists it in its code's FOV.txt, then loads the favourites.</summary>
	public static void Favourites(params (string code, string marker, int size)[] favourites)
	{
		foreach (var f in favourites)
			Web.Put("storage.example/markers-bucket/Markers/" + f.marker.Split('_')[0] + "/" + f.marker + ".jpg", Picture(f.size));
		Start(beforeLaunch: () =>
		{
			foreach (var f in favourites)
			{
				Directory.CreateDirectory(Path.Combine(Data, f.code));
				File.AppendAllText(Path.Combine(Data, f.code, "FOV.txt"), f.marker + "\n");
			}
		});
		Get<_ToContent>("_GUI").GetAllFov();
		Frames(30);
	}

	public static byte[] Picture(int size)
	{
		return new Texture2D(size, size).EncodeToPNG();
	}
}

/// <summary>
/// The web stand-in, started once on a free port over a new data folder; WWW reaches it by WWW_REDIRECT.
/// </summary>
static class Web
{
	public static string Data;

	public static void Start()
	{
		if (Data != null)
			return;
		Data = Path.Combine(Path.GetTempPath(), "ar-tests", Environment.ProcessId + "-web");
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		WebServer.Start(port, Data);
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "http://127.0.0.1:" + port);
	}

	public static void Put(string path, byte[] bytes)
	{
		Start();
		Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Data, path)));
		File.WriteAllBytes(Path.Combine(Data, path), bytes);
	}
}
