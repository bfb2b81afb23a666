// The game's one scene in its plainest form, built in code since Unity's scene file is not here: each
// script on the object it lives on, and one object for each object a script's field references, named
// after that field (fields of the same name share one object), carrying the component the field or the
// scripts fetch; children only where a script reads them by index.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>Every script of the scene, the object it lives on and that object's parent, in the order Unity enables them
	/// (no script: a scene object that holds one, or a panel of the missions). The glass games hold only their cups, so they sit in a scene of their own.</summary>
	static readonly (Type script, string host, string parent)[] hosts = {
		(typeof(StartGame), "StartGame", null),
		(typeof(PlayGameServices), "PlayGameServices", null),
		(typeof(HeyzapController), "HeyzapController", null),
		(typeof(flurryAdapter), "flurryAdapter", null),
		(typeof(Inapp), "Inapp", null),
		(typeof(DontDestroy), "DontDestroy", null),
		(typeof(Image2Grayscale), "Image2Grayscale", null),
		(typeof(PKPCheat), "PKPCheat", "StartGame"),
		(typeof(menuBgHandler), "menuBg", "scene1"),
		(typeof(accelerometer), "menuBack", "scene1"),
		(typeof(accelerometerSofa), "menuFront", "scene1"),
		(typeof(Floor), "floor", null),
		(typeof(playerSelection), "objplayerSelected", "StartGame"),
		(null, "ObjSettingMenu", "chatScene"),
		(typeof(ToggleSprite), "musicIcon", "ObjSettingMenu"),
		(typeof(introhandler), "introScene1", null),
		(null, "objMinigame", null),
		(typeof(Cups), "glasses", "objMinigame"),
		(typeof(startMissions), "chatScene", null),
		(typeof(ChatHandler), "Objrestaurent", "chatScene"),
		(typeof(Overhandler), "ObjrestaurentOver", "chatScene"),
		(typeof(handlerRoom), "ObjRoomBg", "chatScene"),
		(typeof(CoffeeShopHandler), "ObjCoffeeshop", "chatScene"),
		(null, "objMinigameFindBall", "chatScene"),
		(typeof(CupsBall), "balls", "objMinigameFindBall"),
		(typeof(Mission3Handler), "ObjMissionThree", "chatScene"),
		(typeof(PaperTossMiniGameHandler), "ObjPaperToss", "chatScene"),
		(typeof(TrafficSignalHandler), "ObjTrafficSignal", "chatScene"),
		(typeof(CinemaHallHandler), "ObjCinemaHall", "chatScene"),
		(typeof(TadoGameHandler), "ObjTadoGame", "chatScene"),
		(typeof(CarKissHandler), "ObjCarKiss", "chatScene"),
		(typeof(RateUsHandler), "ObjRateUs", "chatScene"),
		(typeof(FaderHandler), "ObjFaderHandler", "chatScene"),
		(null, "ObjPuaseMenu", "chatScene"),
		(null, "ObjGameOver", "chatScene"),
		(null, "ObjGamewin", "chatScene"),
	};

	/// <summary>Objects that a field points at in the game's scene when its name does not tell ("Script.field" or "field" for all scripts but StartGame):
	/// one object under two names, or two objects under one (the intro's options, bubbles and expressions, each glass game's buttons).</summary>
	static readonly Dictionary<string, string> sameObject = new Dictionary<string, string> {
		{ "startMissions.ObjRestaurent", "Objrestaurent" },
		{ "startMissions.ObjPlayerSelction", "objplayerSelected" },
		{ "startMissions.ObjMinigameBall", "objMinigameFindBall" },
		{ "startMissions.ObjrateUs", "ObjRateUs" },
		{ "introhandler.startGAmeobj", "scene1" },
		{ "CupsBall.cup", "cup1" },
		{ "CupsBall.continueObj", "ballContinueObj" },
		{ "CupsBall.retryObj", "ballRetryObj" },
		{ "introhandler.optionRect", "introOptionRect" },
		{ "introhandler.optionContainer", "introOptionContainer" },
		{ "introhandler.mellerexBubbles", "introMellerexBubbles[]" }, { "introhandler.thakurBubbles", "introThakurBubbles[]" }, { "introhandler.chaukaBubbles", "introChaukaBubbles[]" },
		{ "introhandler.mellerexExpressions", "introMellerexExpressions[]" }, { "introhandler.chikuExpressions", "introChikuExpressions[]" },
		{ "introhandler.chaukaExpressions", "introChaukaExpressions[]" }, { "introhandler.thakurExpressions", "introThakurExpressions[]" },
		{ "CoffeeShopHandler.minigameObj", "objMinigameFindBall" },
		{ "inappObj", "objInappPurchase" },
		{ "trafficSignal", "ObjTrafficSignal" },
		{ "cinemaHallObj", "ObjCinemaHall" },
		{ "paperTossMiniGameObj", "ObjPaperToss" },
		{ "tadoMiniGameObj", "ObjTadoGame" },
		{ "tadoMiniGame", "ObjTadoGame" },
		{ "pauseGameobj", "ObjPuaseMenu" },
		{ "gameOverobj", "ObjGameOver" },
		{ "gameWinobj", "ObjGamewin" },
		{ "settingGameobj", "ObjSettingMenu" },
	};

	/// <summary>Children that scripts read by index: object, path of child indices, component the last one carries.</summary>
	static readonly (string obj, int[] path, Type component)[] children = {
		("objMellerexMission", new[] { 2, 3, 2 }, typeof(Text)),
		("objInappPurchase", new[] { 5, 2 }, typeof(Text)),
		("objInappPurchase", new[] { 1, 1 }, typeof(Text)),
		("objStore", new[] { 5, 2 }, typeof(Text)),
		("settingGameobj", new[] { 4, 0, 0, 1 }, typeof(Text)),
		("settingGameobj", new[] { 4, 0, 1, 1 }, typeof(Text)),
		("settingGameobj", new[] { 4, 0, 2, 1 }, typeof(Text)),
		("ObjSettingMenu", new[] { 1, 0, 0, 1 }, typeof(Text)),
		("ObjSettingMenu", new[] { 1, 0, 1, 1 }, typeof(Text)),
		("ObjSettingMenu", new[] { 1, 0, 2, 1 }, typeof(Text)),
		("objMissions", new[] { 1 }, typeof(Image)),
		("objMissions", new[] { 1, 0 }, typeof(Text)),
		("objMissions", new[] { 1, 1 }, null),
		("objMissions", new[] { 2 }, typeof(Image)),
		("objMissions", new[] { 2, 0 }, typeof(Text)),
		("objMissions", new[] { 2, 1 }, null),
		("chancesObj", new[] { 1 }, typeof(Text)),
		("reqAmt", new[] { 1 }, typeof(Text)),
		("status", new[] { 1 }, typeof(Text)),
		("giftBoxheader", new[] { 0 }, typeof(Image)),
		("giftBoxheader", new[] { 1 }, typeof(Text)),
		("giftBoxheader", new[] { 2 }, typeof(Text)),
		("glass", new[] { 1 }, null),
		("cup1", new[] { 1 }, null),
		("winObj", new[] { 0 }, null),
		("loseObj", new[] { 0 }, null),
	};

	/// <summary>Components that objects carry besides the one their field names, added when the object is made.</summary>
	static readonly Dictionary<string, Type[]> carries = new Dictionary<string, Type[]> {
		{ "menuBg", new[] { typeof(Image) } },
		{ "musicIcon", new[] { typeof(Image) } },
		{ "glass", new[] { typeof(Image), typeof(cupHandler) } },
		{ "cup1", new[] { typeof(Image), typeof(cupHandlerBall) } },
		{ "paperObj", new[] { typeof(Animation), typeof(PaperObjectHandler) } },
	};

	/// <summary>Props, named as the story files name them.</summary>
	public static readonly string[] Props = { "Menu", "Cake" };

	/// <summary>Objects that scripts find by tag, and the scene they sit in when their users do not say.</summary>
	static readonly (string tag, string obj, string scene)[] tagged = {
		("chance", "chancesObj", null), ("status", "status", "objMinigameFindBall"), ("continue", "continueObj", null), ("continue", "ballContinueObj", null),
	};

	/// <summary>Expression objects of every character, named as the scripts and the story files name them.</summary>
	public static readonly string[] Expressions = { "Normal", "Smile", "Talk", "Angry", "Happy", "Sad",
		"Mellerex_NormalGlance", "Chiku_Normal", "Chiku_kissed", "Waiter_Normal", "ThakurMall", "ChaukaBoring" };

	/// <summary>Objects that start hidden besides the menus and scenes of StartGame and startMissions.</summary>
	static readonly HashSet<string> hidden = new HashSet<string> { "optionRect", "introOptionRect", "giftObj", "glass", "cup1", "giftBoxheader", "continueObj", "retryObj",
		"ballContinueObj", "ballRetryObj", "loadingGameobj" };

	static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
	static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
	/// <summary>The objects whose scripts reference each named object; it is placed under what they have in common.</summary>
	static readonly Dictionary<string, List<GameObject>> users = new Dictionary<string, List<GameObject>>();
	static GameObject root;
	static int places;
	/// <summary>The menus, panels and scenes, listed by Show when active.</summary>
	static readonly HashSet<string> screens = new HashSet<string>();

	/// <summary>Builds the scene inactive, wires every field, then activates it, so scripts wake as Unity wakes a loaded scene.</summary>
	public static GameObject Build()
	{
		objects.Clear();
		scripts.Clear();
		users.Clear();
		places = 0;
		screens.Clear();
		root = new GameObject("Scene", typeof(RectTransform));
		root.SetActive(false);
		foreach (var h in hosts)
		{
			GameObject host = Get(h.host, h.parent == null ? root : Get(h.parent, root));
			if (h.script != null && host.GetComponent(h.script) == null) scripts.Add((MonoBehaviour)host.AddComponent(h.script));
			screens.Add(h.host);
		}
		foreach (string scene in objects.Keys.Where(k => k.StartsWith("obj", StringComparison.OrdinalIgnoreCase) && k != "ObjFaderHandler" || k == "introScene1" || k == "chatScene" || k == "scene1"))
			objects[scene].SetActive(false);
		foreach (var t in tagged.Where(t => t.scene != null)) users[t.obj] = new List<GameObject> { objects[t.scene] };
		foreach (MonoBehaviour script in scripts)
			foreach (FieldInfo f in Fields(script))
				if (!users.TryGetValue(ObjectName(script, f), out List<GameObject> list)) users[ObjectName(script, f)] = new List<GameObject> { script.gameObject };
				else list.Add(script.gameObject);
		for (int i = 0; i < scripts.Count; i++) Wire(scripts[i]);
		foreach (var c in children)
			if (objects.TryGetValue(c.obj, out GameObject o))
			{
				GameObject leaf = Child(o, c.path);
				if (c.component != null && leaf.GetComponent(c.component) == null) leaf.AddComponent(c.component);
			}
		foreach (Text label in objects["settingGameobj"].GetComponentsInChildren<Text>()) label.text = "ON";
		foreach (var t in tagged) objects[t.obj].tag = t.tag;
		root.SetActive(true);
		return root;
	}

	/// <summary>The scene's object of that name.</summary>
	public static GameObject Named(string name)
	{
		return objects[name];
	}

	static GameObject Get(string name, GameObject parent)
	{
		if (!objects.TryGetValue(name, out GameObject o))
		{
			o = new GameObject(name, typeof(RectTransform));
			o.transform.SetParent(parent.transform);
			objects[name] = o;
			if (carries.TryGetValue(name, out Type[] types))
				foreach (Type t in types)
					if (o.AddComponent(t) is MonoBehaviour mb) scripts.Add(mb);
		}
		return o;
	}

	static GameObject Child(GameObject o, int[] path)
	{
		foreach (int index in path)
		{
			while (o.transform.childCount <= index) new GameObject(o.name + "/" + o.transform.childCount, typeof(RectTransform)).transform.SetParent(o.transform);
			o = o.transform.GetChild(index).gameObject;
		}
		return o;
	}

	static IEnumerable<FieldInfo> Fields(MonoBehaviour script)
	{
		return script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.DeclaringType.Assembly == script.GetType().Assembly);
	}

	static string ObjectName(MonoBehaviour script, FieldInfo f)
	{
		if (sameObject.TryGetValue(script.GetType().Name + "." + f.Name, out string name)) return name;
		if (!(script is StartGame) && sameObject.TryGetValue(f.Name, out name)) return name;
		return f.FieldType == typeof(GameObject[]) ? f.Name + "[]" : f.Name;
	}

	/// <summary>The deepest object that holds every one of these.</summary>
	static GameObject Common(List<GameObject> holders)
	{
		GameObject common = holders[0];
		while (common != root && holders.Any(h => !Under(h, common))) common = common.transform.parent.gameObject;
		return common;
	}

	static bool Under(GameObject o, GameObject ancestor)
	{
		for (Transform t = o.transform; t != null; t = t.parent) if (t.gameObject == ancestor) return true;
		return false;
	}

	/// <summary>Under what its users have in common; the glass games hold only their cups (they destroy every other child).</summary>
	static GameObject Place(string name, MonoBehaviour script)
	{
		GameObject place = users.TryGetValue(name, out List<GameObject> holders) ? Common(holders) : script.gameObject;
		return place.GetComponent<Cups>() != null || place.GetComponent<CupsBall>() != null ? place.transform.parent?.gameObject ?? root : place;
	}

	static void Wire(MonoBehaviour script)
	{
		bool panels = script is StartGame || script is startMissions;
		foreach (FieldInfo f in Fields(script))
		{
			object value = f.GetValue(script);
			string name = ObjectName(script, f);
			Type t = f.FieldType;
			if (t == typeof(Color) && ((Color)value).a == 0) f.SetValue(script, Color.black);
			if (value != null && !(value is ICollection empty && empty.Count == 0)) continue;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				bool known = objects.ContainsKey(name), startsHidden = panels || hidden.Contains(name);
				GameObject o = Get(name, Place(name, script));
				if (!known && startsHidden) o.SetActive(false);
				if (startsHidden || name.StartsWith("obj", StringComparison.OrdinalIgnoreCase)) screens.Add(name);
				if (t == typeof(GameObject)) { f.SetValue(script, o); continue; }
				Component c = o.GetComponent(t) ?? o.AddComponent(t);
				// Marks the scripts read as places (where characters walk to) stand apart, each 100 further right.
				if (!known && t == typeof(Transform)) o.transform.localPosition = new Vector3(100 * ++places, 0, 0);
				if (c is MonoBehaviour mb && !scripts.Contains(mb)) scripts.Add(mb);
				f.SetValue(script, c);
			}
			else if (t == typeof(GameObject[]))
				f.SetValue(script, Array(name, script));
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				List(script, f.Name, (IList)value, t.GetGenericArguments()[0]);
			else if (t == typeof(AudioClip[]))
				f.SetValue(script, Enumerable.Range(0, 4).Select(i => AudioClip.Create(f.Name + i, 44100, 1, 44100, false)).ToArray());
			else if (t == typeof(Sprite))
				f.SetValue(script, new Sprite { name = name });
			else if (t == typeof(Sprite[]))
				f.SetValue(script, Enumerable.Range(0, 5).Select(i => new Sprite { name = name + i }).ToArray());
			else if (typeof(Texture).IsAssignableFrom(t))
				f.SetValue(script, new Texture2D(4, 4) { name = name });
		}
	}

	/// <summary>Bubbles (three styles, text three levels down), expressions (named as the stories name them;
	/// Chiku's carry whether he looks at Mellerex, as the tado game reads it),
	/// option templates (carrying options, text in child 0) and three of anything else.</summary>
	static GameObject[] Array(string name, MonoBehaviour script)
	{
		if (objects.TryGetValue(name, out GameObject shared)) return shared.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
		GameObject holder = Get(name, Place(name, script));
		name = name.TrimEnd('[', ']');
		bool expressions = name.EndsWith("Expressions") || name.EndsWith("Expression");
		string[] names = name.StartsWith("props") ? Props : Expressions;
		int count = expressions ? names.Length : name == "OptionObj" ? 1 : 3;
		var items = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			items[i] = new GameObject(expressions ? names[i] : name + i, typeof(RectTransform));
			items[i].transform.SetParent(holder.transform);
			if (name.EndsWith("Bubbles"))
			{
				items[i].SetActive(false);
				Child(items[i], new[] { 0, 0, 0 }).AddComponent<Text>();
				Child(items[i], new[] { 0, 1, 0 }).AddComponent<Text>();
			}
			else if (name == "OptionObj")
			{
				items[i].SetActive(false);
				items[i].AddComponent<options>();
				Child(items[i], new[] { 0 }).AddComponent<Text>();
			}
			else if (name == "chikuExpressions")
			{
				var look = items[i].AddComponent<ChikuLookAtMellerex>();
				look.isLookingAtMellerex = names[i] == "Smile" || names[i] == "Angry";
				scripts.Add(look);
			}
			else if (name == "arrow")
			{
				items[i].SetActive(false);
				screens.Add(items[i].name);
			}
		}
		return items;
	}

	/// <summary>Six of each (doors and their places, a door's states), numbered from 1, under the script's own object.</summary>
	static void List(MonoBehaviour script, string name, IList list, Type item)
	{
		GameObject holder = new GameObject(name + "[]", typeof(RectTransform));
		holder.transform.SetParent(script.transform);
		for (int i = 1; i <= 6; i++)
		{
			GameObject o = new GameObject(name + i, typeof(RectTransform));
			o.transform.SetParent(holder.transform);
			o.transform.localPosition = new Vector3(100 * i, 0, 0);
			if (item == typeof(GameObject)) { list.Add(o); continue; }
			Component c = o.GetComponent(item) ?? o.AddComponent(item);
			if (c is DoorWindowHandler door) door.doorNum = i;
			if (c is MonoBehaviour mb) scripts.Add(mb);
			list.Add(c);
		}
	}

	/// <summary>The live component of a script by name (the n-th one when several are live), as a button wired to it reaches it.</summary>
	public static MonoBehaviour Live(string scriptName, int n = 0)
	{
		return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetType().Name == scriptName).Skip(n).FirstOrDefault();
	}

	/// <summary>Calls a public method of a live script, converting the argument to the parameter's type.</summary>
	public static void Click(string target, string argument = null)
	{
		string[] parts = target.Split('.');
		string[] script = parts[0].Split('#');
		MonoBehaviour b = Live(script[0], script.Length > 1 ? int.Parse(script[1]) : 0);
		if (b == null) { Console.WriteLine("no live " + parts[0]); return; }
		MethodInfo m = b.GetType().GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public);
		if (m == null) { Console.WriteLine("no method " + target); return; }
		ParameterInfo[] ps = m.GetParameters();
		object[] args = ps.Length == 0 ? null : new[] { Convert.ChangeType(argument, ps[0].ParameterType) };
		try { m.Invoke(b, args); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
	}

	/// <summary>The active objects (scenes and panels, two levels down), what the GUI drew, the texts on screen,
	/// the expressions shown and the balance.</summary>
	public static string Show()
	{
		var lines = new List<string>();
		Func<Transform, IEnumerable<Transform>> shown = t => t.Cast<Transform>().Where(c => c.gameObject.activeSelf)
			.SelectMany(c => c.name.EndsWith("[]") ? c.Cast<Transform>().Where(e => e.gameObject.activeSelf && !c.name.Contains("Expression")) : new[] { c });
		lines.Add("active: " + string.Join(", ", shown(root.transform).Where(t => screens.Contains(t.name)).Select(t => t.name)
			.Concat(UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.gameObject != root).Select(t => t.name))));
		foreach (Transform top in shown(root.transform))
			if (screens.Contains(top.name) && shown(top).Any()) lines.Add("  " + top.name + ": " + string.Join(", ", shown(top).Select(c => c.name)));
		foreach (var drawn in GUI.drawn)
			if (drawn.what is string caption) lines.Add("  GUI: \"" + caption + "\" alpha " + drawn.color.a.ToString("F2"));
		foreach (Text text in root.GetComponentsInChildren<Text>())
			if (text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text)) lines.Add("  \"" + text.text + "\" (" + text.transform.parent.name + ")");
		lines.Add("expressions: " + string.Join(", ", objects.Where(o => o.Key.Contains("Expression") && o.Value.activeInHierarchy)
			.Select(o => new { name = o.Key.Substring(0, o.Key.IndexOf("Expression")), on = o.Value.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList() })
			.Where(e => e.on.Count < Expressions.Length).Select(e => e.name + "=" + string.Join("/", e.on.Select(t => t.name)))));
		DoorWindowHandler[] doors = UnityEngine.Object.FindObjectsOfType<DoorWindowHandler>();
		if (doors.Length > 0) lines.Add("doors: " + string.Join(", ", doors.Select(d => d.doorNum + "=" + (d.currentDoorObj != DoorObj.NONE ? d.currentDoorObj.ToString() : d.currentDoorState.ToString()))));
		foreach (TadoGameHandler tado in UnityEngine.Object.FindObjectsOfType<TadoGameHandler>())
			lines.Add("tado meter: " + tado.tadoMeter.sprite.name + ", Chiku looking: " + UnityEngine.Object.FindObjectsOfType<ChikuLookAtMellerex>().Any(c => c.isLookingAtMellerex));
		lines.Add("balance: " + StartGame.totalCurrency);
		return string.Join(Environment.NewLine, lines);
	}
}
