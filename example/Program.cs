// The start: does Unity's part. Registers the two scenes, opens "MainMenu", and runs a frame after each command
// typed on standard input (see README.md). Ends at the end of the input or on Application.Quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Invariant culture makes the Parse calls and the printed numbers use a dot for decimals on any
// machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
// MainMenu is build index 0 because Register adds it first; this frame runs its Starts and first
// Updates before any input is read.
SceneManager.Load(0);
Scenes.Frame();
string line;
// Application.Quit sets Host.quit, so the loop stops after the frame of the quitting command.
while (!Host.quit && (line = Console.ReadLine()) != null)
{
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	var arg = words.Length > 1 ? words[1] : null;
	try
	{
		switch (words[0])
		{
			case "click": Click(arg, words.Length > 2 ? words[2] : null); break;
			case "slider": Scenes.Slider.value = float.Parse(arg); break;
			case "drag": Drag(float.Parse(arg)); break;
			case "release": Drag(null); break;
			case "light": Scenes.Light = arg == "on"; break;
			case "speed": RTCTankController.speed = float.Parse(arg); break;
			case "wait": Scenes.Run(float.Parse(arg)); break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}
	catch (Exception e) when (e is FormatException || e is ArgumentNullException || e is TargetInvocationException)
	{
		// TargetInvocationException wraps an exception thrown inside an invoked button method, so
		// its inner message is shown; a missing argument gives ArgumentNullException from Parse.
		Console.WriteLine(line + ": " + (e.InnerException ?? e).Message);
	}
	Scenes.Frame();
}

// A button's OnClick: that public method of the scene's manager, with its string or int argument.
static void Click(string method, string arg)
{
	var target = Scenes.Manager;
	// DeclaredOnly keeps inherited public methods such as StartCoroutine out of reach; a missing
	// name becomes "" and matches nothing.
	var m = target.GetType().GetMethod(method ?? "", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
	if (m == null)
	{
		Console.WriteLine(target.GetType().Name + " has no button " + method);
		return;
	}
	var p = m.GetParameters();
	// An int parameter gets arg parsed, so a non-number fails before the method runs; any other
	// parameter gets the raw string, which may be null.
	m.Invoke(target, p.Length == 0 ? null : new object[] { p[0].ParameterType == typeof(int) ? int.Parse(arg) : arg });
}

// Presses and drags the fire joystick x pixels right of its centre; null lets it go.
static void Drag(float? x)
{
	if (Scenes.Joystick == null)
	{
		Console.WriteLine("no joystick in this scene");
		return;
	}
	// With the Demo Scene's stick centred at (100, 100), "drag 50" presses at (150, 100), and
	// release lifts at the centre itself.
	var centre = Scenes.Joystick.GetComponent<Image>().rectTransform.anchoredPosition;
	var e = new PointerEventData { position = new Vector2(centre.x + (x ?? 0), centre.y) };
	if (x == null)
		Scenes.Joystick.OnPointerUp(e);
	else
		Scenes.Joystick.OnPointerDown(e);
}

static void Show()
{
	Console.WriteLine("scene: " + Scenes.Names[Application.loadedLevel]);
	foreach (var obj in Scenes.Ui.Where(o => o.activeInHierarchy))
	{
		Text text = obj.GetComponent<Text>();
		Button button = obj.GetComponent<Button>();
		Slider slider = obj.GetComponent<Slider>();
		Image image = obj.GetComponent<Image>();
		// A disabled Text hides the whole line; otherwise the first of Text, Button, Slider and
		// Image present decides what follows the name.
		if (text != null && !text.enabled)
			continue;
		Console.WriteLine("  " + obj.name + (text != null ? ": " + text.text
			: button != null ? (button.interactable ? "" : " (pressed)")
			: slider != null ? " = " + slider.value
			: image != null ? (image.enabled ? " at " + image.rectTransform.anchoredPosition : " (image off)") : ""));
	}
	// Only active scene objects are found, so prefabs, which Host.Prefab takes out of the scene,
	// never appear; their copies do.
	foreach (var tag in new[] { "ObjectPlayer", "FireButn", "EnemyTank", "PlayerBullet", "OtherObjectExplosn", "EnemyBullet", "SpaceShip", "Destructible", "Explosion" })
		foreach (var obj in GameObject.FindGameObjectsWithTag(tag))
		{
			RebotAI robot = obj.GetComponent<RebotAI>();
			Console.WriteLine("  " + obj.name + " [" + tag + "] at " + obj.transform.position
				+ (tag == "FireButn" ? " heading " + obj.transform.eulerAngles.y.ToString("0") : "")
				+ (robot != null ? " life " + robot.ImageLifes.GetComponent<Image>().fillAmount.ToString("0.00") : ""));
		}
}
