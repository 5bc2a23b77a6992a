// The start: does the engine's part. It builds scene "Loading", registers scene "Scan" and the phone's
// Android handlers, then reads commands from standard input, one a line, and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Host.Load("Loading");
Dictionary<Text, string> texts = new Dictionary<Text, string>();
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
	string[] a = line.Trim().Split(' ');
	try
	{
		switch (a[0])
		{
			case "frames":
				for (int i = int.Parse(a[1]); i > 0 && !Host.quit; i--)
					Frame();
				break;
			case "call":
				// call OBJECT COMPONENT.METHOD [ARG]: the object's name may hold spaces.
				int m = Array.FindIndex(a, 1, t => t.Contains('.'));
				string[] method = a[m].Split('.');
				Component c = Scenes.Find(string.Join(" ", a, 1, m - 1)).GetComponents<Component>().First(k => k.GetType().Name == method[0]);
				object result = Host.Invoke(c, method[1], a.Length > m + 1 ? new object[] { string.Join(" ", a.Skip(m + 1)) } : new object[0]);
				if (result is IEnumerator routine)
					((MonoBehaviour)c).StartCoroutine(routine);
				break;
			case "send":
				Scenes.Find(a[1]).SendMessage(a[2], string.Join(" ", a.Skip(3)));
				break;
			case "type":
				Scenes.Find(a[1]).GetComponent<Text>().text = string.Join(" ", a.Skip(2));
				break;
			case "key":
				Host.Key(Enum.Parse<KeyCode>(a[1]));
				Frame();
				break;
			case "touch":
				float[] f = a.Skip(1).Where((t, i) => i != 2).Select(t => float.Parse(t, CultureInfo.InvariantCulture)).Concat(new float[2]).ToArray();
				Host.Touch(f[0], f[1], Enum.Parse<TouchPhase>(a[3]), f[2], f[3]);
				Frame();
				break;
			case "click":
				Host.Click(float.Parse(a[1], CultureInfo.InvariantCulture), float.Parse(a[2], CultureInfo.InvariantCulture));
				Frame();
				break;
			case "platform":
				Application.platform = Enum.Parse<RuntimePlatform>(a[1]);
				break;
			case "pause":
				Host.Pause(bool.Parse(a[1]));
				break;
			case "show":
				Show();
				break;
			case "quit":
				Host.quit = true;
				break;
			default:
				Console.WriteLine("? frames N | call OBJECT COMPONENT.METHOD [ARG] | send OBJECT METHOD ARG | type OBJECT TEXT | key NAME | touch X Y PHASE [DX DY] | click X Y | platform NAME | pause BOOL | show | quit");
				break;
		}
	}
	catch (Exception e)
	{
		Console.WriteLine("? " + e.Message);
	}
}

// Runs a frame; a text that changed on screen is printed, as the player would see it.
void Frame()
{
	Host.Frame();
	foreach (Text t in Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Text>()))
		if (!texts.TryGetValue(t, out string old) || old != t.text)
			Console.WriteLine(t.name + " reads \"" + (texts[t] = t.text) + "\"");
}

// Prints each active object: name, position, text, sprite or texture, clip, stroke, player state and
// what is switched off; then what the GUI drew this frame.
static void Show()
{
	foreach (GameObject g in Host.Objects.Where(g => g.activeInHierarchy))
	{
		string s = g.name + " (" + g.transform.position.x + ", " + g.transform.position.y + ")";
		foreach (Component c in g.GetComponents<Component>())
		{
			if (c is Text t)
				s += " text \"" + t.text + "\"";
			if (c is Image i && i.sprite)
				s += " sprite " + i.sprite.texture.name;
			if (c is SpriteRenderer r && r.sprite)
				s += " sprite " + r.sprite.texture.name + " " + r.sprite.texture.width + "x" + r.sprite.texture.height;
			if (c is Renderer k && k.material.mainTexture)
				s += " texture " + k.material.mainTexture.name;
			if (c is AudioSource au && au.clip)
				s += " clip " + au.clip.name + (au.isPlaying ? " playing" : "");
			if (c is LineRenderAttribites l)
				s += " stroke " + l.color + " points " + l.NumberOfPoints;
			if (c is MediaPlayerCtrl p)
				s += " " + p.m_CurrentState;
			if (c is Behaviour b && !b.enabled)
				s += " " + c.GetType().Name + " off";
		}
		Console.WriteLine(s);
	}
	foreach (var d in GUI.drawn)
		Console.WriteLine("GUI texture " + (d.Value ? d.Value.name : "none") + " width " + d.Key.width);
}
