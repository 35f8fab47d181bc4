/*
 * Builds the game's screen in code as an object tree, feeds it typed commands and prints what it
 * shows. Build hangs every part under one root while the root is switched off, fills the scripts'
 * fields and records each button as a command word, its object and its action; switching the root
 * on then wakes all scripts at once. Command turns a line into one of those actions, or into a row
 * check, a drag or a wait. It runs the action, lets 0.1 seconds of frames pass and returns the
 * text from Screen. Screen walks the canvas depth first and prints each visible text and sprite,
 * one numbered line for each list row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game: builds the scene in code as a scene file would set it,
/// turns typed commands into presses of the scene's buttons, runs the frames and prints the screen.
/// </summary>
public class Scene {
	private static readonly string[] colorNames = { "Red", "Blue", "Green", "Yellow", "Purple", "Orange", "Pink", "Cyan", "Brown", "Grey" };
	private static readonly Color[] colors = {
		new Color(1, 0, 0), new Color(0, 0.4f, 1), new Color(0, 0.8f, 0), new Color(1, 0.9f, 0), new Color(0.6f, 0, 0.8f),
		new Color(1, 0.5f, 0), new Color(1, 0.5f, 0.7f), new Color(0, 0.9f, 0.9f), new Color(0.5f, 0.3f, 0.1f), new Color(0.5f, 0.5f, 0.5f)
	};
	private static readonly string[] signNames = { "Star", "Moon", "Sun", "Cross", "Ring", "Wave", "Bolt", "Leaf", "Drop", "Key" };

	public readonly GameObject root = new GameObject("Scene");
	public GameController gameController;
	public RegisterView registerView;
	public GameView gameView;
	private Transform canvas;
	/// <summary>
	/// The same command word may be listed more than once, as "repair" is. Command presses the
	/// first entry whose object is active in the hierarchy at that moment.
	/// </summary>
	private readonly List<(string command, GameObject button, Action press)> buttons = new List<(string, GameObject, Action)>();

	/// <summary>
	/// Wires the scene while it is off, then switches it on and runs a few frames, so Awake,
	/// OnEnable and Start see it whole before the first press.
	/// </summary>
	public static Scene Build() {
		Scene scene = new Scene();
		// While the root is off, AddComponent's refresh finds nothing active, so no Awake or
		// OnEnable runs before the fields below are filled.
		scene.root.SetActive(false);
		Transform root = scene.root.transform;
		// Add puts each component on a new child object named after its type, so every part has
		// its own object in the tree.
		GameController gameController = scene.gameController = Add<GameController>(root);

		PlayerIdFactory factory = Add<PlayerIdFactory>(root);
		factory.playerColors = colorNames.Select((name, i) => new PlayerColor { name = name, color = colors[i], sound = new AudioClip(name, 1f) }).ToArray();
		factory.playerSigns = signNames.Select(name => new PlayerSign { name = name, sign = new Sprite(name), sound = new AudioClip(name, 1f) }).ToArray();
		factory.factionSaboteuer = new Sprite("Saboteur");
		factory.factionScientist = new Sprite("Scientist");
		factory.soundSaboteursWin = new AudioClip("Saboteurs win", 2f);
		factory.soundNextOperator = new AudioClip("Next operator", 1f);
		// The SoundManager goes on the AudioSource's own object, so the two share it.
		Add<AudioSource>(root).gameObject.AddComponent<SoundManager>();

		scene.canvas = Child(root, "Canvas").transform;
		GameView view = scene.gameView = Add<GameView>(scene.canvas);
		RegisterView register = scene.registerView = Add<RegisterView>(scene.canvas);
		PlayerCountView count = Add<PlayerCountView>(scene.canvas);
		count.gameController = gameController;
		count.registerViewController = register;
		AddText(count.transform, "Players:");
		count.number = AddText(count.transform, "");
		scene.AddButton("less", count.transform, () => count.ChangePlayerNum(-1));
		scene.AddButton("more", count.transform, () => count.ChangePlayerNum(1));
		scene.AddButton("start", count.transform, count.StartGame);

		// The register and game views start switched off, so after Build only the player count
		// view and its buttons are on screen.
		register.gameObject.SetActive(false);
		register.gameController = gameController;
		register.gameView = view;
		Transform pre = (register.preRegister = Child(register.transform, "PreRegister")).transform;
		register.nameText = AddText(pre, "");
		register.signImage = Add<Image>(pre);
		// One button object carries both words: the label reads "[hold / release]", and "release"
		// is listed directly so that no second button is made.
		GameObject fingerprint = scene.AddButton("hold", pre, register.StartFingerprint, "hold / release");
		scene.buttons.Add(("release", fingerprint, register.EndFingerprint));
		// The object is made with a RectTransform as its transform, so GetComponent<RectTransform>
		// finds its anchors.
		register.scanLine = new GameObject("Scanline", typeof(RectTransform));
		register.scanLine.transform.SetParent(pre);
		register.scanLine.AddComponent<Scanline>();
		register.scanLine.AddComponent<Image>().sprite = new Sprite("scan line");
		Transform result = (register.registerResult = Child(register.transform, "RegisterResult")).transform;
		register.factionImage = Add<Image>(result);
		register.factionText = AddText(result, "");
		register.factionSubtitle = AddText(result, "");
		register.traitorTeamInfo = AddText(result, "");
		scene.AddButton("ok", result, register.PlayerFactionConfirm);

		view.gameObject.SetActive(false);
		view.gameController = gameController;
		view.oxygenText = AddText(view.transform, "");
		Transform confirm = (view.playerConfirm = Child(view.transform, "PlayerConfirm")).transform;
		view.titleText = AddText(confirm, "");
		view.nameText = AddText(confirm, "");
		view.signImage = Add<Image>(confirm);
		scene.AddButton("confirm", confirm, view.PlayerConfirm);
		view.StatusCheckOverview = Child(view.transform, "StatusCheckOverview");
		view.roomButtonList = Add<VerticalLayoutGroup>(view.StatusCheckOverview.transform);
		Transform mission = (view.SetupMission = Child(view.transform, "SetupMission")).transform;
		view.roomMissionButtonList = Add<VerticalLayoutGroup>(mission);
		view.missionVoteButton = scene.AddButton("vote", mission, view.DoVote).GetComponent<Button>();
		view.missionAcceptButton = scene.AddButton("accept", mission, view.ConfirmPlan).GetComponent<Button>();
		view.missionDeniedButton = scene.AddButton("deny", mission, view.CancelMission).GetComponent<Button>();
		Transform action = (view.DoAction = Child(view.transform, "DoAction")).transform;
		view.roomActionName = AddText(action, "");
		view.roomActionInstructions = AddText(action, "");
		view.roomActionStatus = AddText(action, "");
		view.buttonSabotage = scene.AddButton("sabotage", action, view.PlayerCorrupts).GetComponent<Button>();
		view.buttonSabotageRepair = scene.AddButton("repair", action, view.PlayerRepairs).GetComponent<Button>();
		// This is listed after buttonSabotageRepair, so when both are active "repair" presses that
		// one. This one is pressed only when it alone is showing.
		view.buttonRepairSingle = scene.AddButton("repair", action, view.PlayerRepairs).GetComponent<Button>();
		view.GameResults = Child(view.transform, "GameResults");
		view.gameResultText = AddText(view.GameResults.transform, "");

		// The row prefabs wait under an inactive holder, as assets outside the screen.
		GameObject prefabs = Child(root, "Prefabs");
		// With the holder off, scripts on the rows never become live. The rows keep activeSelf
		// true, so copies made from them with Instantiate start out active.
		prefabs.SetActive(false);
		CheckRoomButton checkRow = view.roomButtonPrefabs = Add<CheckRoomButton>(prefabs.transform);
		checkRow.gameObject.AddComponent<Button>();
		checkRow.roomNameText = AddText(checkRow.transform, "");
		checkRow.corruptedText = AddText(checkRow.transform, "");
		checkRow.repairedText = AddText(checkRow.transform, "");
		MissionRoomButton missionRow = view.roomMissionButtonPrefabs = Add<MissionRoomButton>(prefabs.transform);
		missionRow.roomNameText = AddText(missionRow.transform, "");
		// Each slot sits on its own Image container after the room name text, so in a printed row
		// cell 0 is the name and cells 1 to 5 are the slots in order.
		missionRow.playerSlots = new PlayerSlot[5];
		for (int i = 0; i < missionRow.playerSlots.Length; i++) {
			Image container = Add<Image>(missionRow.transform);
			PlayerSlot slot = missionRow.playerSlots[i] = container.gameObject.AddComponent<PlayerSlot>();
			slot.signImage = Add<Image>(container.transform);
			DropMe drop = container.gameObject.AddComponent<DropMe>();
			drop.containerImage = container;
			drop.receivingSlot = slot;
		}

		// Switching the root on sends Awake and OnEnable through the whole tree. Running 0.1
		// seconds, which is two frames of 0.05, then sends Start and one Update before the first
		// command.
		scene.root.SetActive(true);
		Engine.Run(0.1f);
		return scene;
	}

	/// <summary>
	/// Carries out one typed command and returns the screen after it, or says why nothing was done.
	/// </summary>
	public string Command(string line) {
		// An empty line leaves name as "", which matches no button, so it is reported as an
		// unknown command.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string name = words.Length > 0 ? words[0] : "";
		// The wait needs exactly two words and a number in invariant-culture form. "wait 1" runs
		// 20 frames and prints the screen without the extra 0.1 seconds that a press gets.
		if (name == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			Engine.Run(seconds);
			return Screen();
		}
		// A button matches only a single word and only while its object is active in the
		// hierarchy. With no match, the default tuple gives a null press.
		Action press = buttons.FirstOrDefault(b => b.command == name && words.Length == 1 && b.button.activeInHierarchy).press;
		// "check N" uses the same row number, counting from 1, as the printed list, and replaces
		// any button match.
		if (name == "check" && words.Length == 2) {
			CheckRoomButton row = Row(gameView.roomButtonList, words[1])?.GetComponent<CheckRoomButton>();
			if (row != null)
				press = row.Confirm;
		}
		else if (name == "drag" && words.Length == 5) {
			PlayerSlot from = Slot(words[1], words[2]);
			PlayerSlot to = Slot(words[3], words[4]);
			if (from != null && to != null)
				press = () => Drag(from, to.GetComponent<DropMe>());
		}
		if (press == null) {
			// Words that exist but whose buttons or rows are not on screen get a different message
			// from words that exist nowhere.
			bool known = name == "check" || name == "drag" || name == "wait" || buttons.Any(b => b.command == name);
			return (known ? "Not on screen now: " : "Unknown command: ") + line + "\n";
		}
		try {
			// An exception in the handler is only logged, so the frames still run and the screen
			// is still printed.
			press();
		}
		catch (Exception e) {
			// As the engine does with an exception in a button's handler, log it and go on.
			Console.Error.WriteLine(e);
		}
		// Two frames let due Invoke calls and coroutines step and carry out pending Destroy calls
		// before the screen is read.
		Engine.Run(0.1f);
		return Screen();
	}

	/// <summary>
	/// Calls the target's handlers in the order that a pointer carrying the dragged slot would
	/// reach them: enter, drop, then exit.
	/// </summary>
	private static void Drag(PlayerSlot from, DropMe target) {
		PointerEventData data = new PointerEventData { pointerDrag = from.gameObject };
		target.OnPointerEnter(data);
		target.OnDrop(data);
		target.OnPointerExit(data);
	}

	private static GameObject Row(VerticalLayoutGroup list, string number) {
		// The number counts every child of the list, active or not, but a row that is switched off
		// is returned as null.
		if (!int.TryParse(number, out int row) || row < 1 || row > list.transform.childCount)
			return null;
		GameObject found = list.transform.GetChild(row - 1).gameObject;
		return found.activeInHierarchy ? found : null;
	}

	private PlayerSlot Slot(string room, string number) {
		// Resolves the row in the mission list first. A missing row or a slot number outside 1 to
		// 5 gives null.
		PlayerSlot[] slots = Row(gameView.roomMissionButtonList, room)?.GetComponent<MissionRoomButton>().playerSlots;
		if (slots == null || !int.TryParse(number, out int slot) || slot < 1 || slot > slots.Length)
			return null;
		return slots[slot - 1];
	}

	/// <summary>
	/// Each active Text and each active Image's sprite in the hierarchy's order, with the colour
	/// where it is not white; a list's rows are numbered, a row a line.
	/// </summary>
	public string Screen() {
		StringBuilder screen = new StringBuilder("----\n");
		Show(canvas, screen);
		return screen.ToString();
	}

	/// <summary>
	/// A switched-off object hides its whole subtree. Under a VerticalLayoutGroup, each active
	/// child is printed as one numbered line instead of being walked normally.
	/// </summary>
	private static void Show(Transform item, StringBuilder screen) {
		if (!item.gameObject.activeSelf)
			return;
		string shown = Shown(item.gameObject);
		if (shown != null)
			screen.AppendLine(shown);
		bool list = item.GetComponent<VerticalLayoutGroup>() != null;
		int row = 0;
		foreach (Transform child in item) {
			if (!list) {
				Show(child, screen);
			}
			else if (child.gameObject.activeSelf) {
				row++;
				// An empty cell prints as "-", so a row always keeps one cell per child and the
				// cells can be counted by position.
				screen.AppendLine(row + ": " + string.Join(" | ", Cells(child).Select(cell => cell.Length > 0 ? cell : "-")));
			}
		}
	}

	private static IEnumerable<string> Cells(Transform row) {
		foreach (Transform cell in row) {
			StringBuilder shown = new StringBuilder();
			Show(cell, shown);
			// The cell's whole subtree is flattened into one line, with its texts joined by
			// spaces.
			yield return shown.ToString().Trim().Replace("\n", " ");
		}
	}

	private static string Shown(GameObject item) {
		Text text = item.GetComponent<Text>();
		Image image = item.GetComponent<Image>();
		// A Text wins over an Image on the same object. An Image with no sprite prints nothing.
		if (text != null)
			return text.text.Trim() + Tint(text.color);
		if (image != null && image.sprite != null)
			return "<" + image.sprite.name + ">" + Tint(image.color);
		return null;
	}

	private static string Tint(Color color) {
		// Equals compares alpha as well, so white at half alpha still prints " #FFFFFF"; alpha
		// itself is never printed.
		if (color.Equals(Color.white))
			return "";
		// Orange (1, 0.5, 0) gives 0.5 × 255 = 127.5, which Math.Round rounds to the even value
		// 128, so it prints " #FF8000".
		return string.Format(" #{0:X2}{1:X2}{2:X2}", (int)Math.Round(color.r * 255), (int)Math.Round(color.g * 255), (int)Math.Round(color.b * 255));
	}

	private GameObject AddButton(string command, Transform parent, Action press, string label = null) {
		GameObject button = Add<Button>(parent).gameObject;
		// The label is shown in brackets, so the screen shows "[accept]" for the "accept" command.
		AddText(button.transform, "[" + (label ?? command) + "]");
		buttons.Add((command, button, press));
		return button;
	}

	private static Text AddText(Transform parent, string text) {
		Text added = Add<Text>(parent);
		added.text = text;
		return added;
	}

	private static T Add<T>(Transform parent) where T : Component, new() {
		return Child(parent, typeof(T).Name).AddComponent<T>();
	}

	private static GameObject Child(Transform parent, string name) {
		// A new GameObject first registers as a root; SetParent removes it from the roots and
		// refreshes it under its new parent.
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent);
		return child;
	}
}
