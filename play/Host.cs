using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player's commands: click, drag, key, wait and show, each run as frames of the engine. The
/// tests drive the same commands.
/// </summary>
public static class Host {
	public const float dt = 1 / 64f;

	public static void Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.FirstOrDefault();
		if (command == null) {
			return;
		} else if (command == "show") {
			Show();
		} else if (words.Length < 2) {
			Console.WriteLine("commands: click NAME, drag NAME ZONE..., key K, wait S, show");
		} else if (command == "click") {
			Click(words[1]);
		} else if (command == "drag") {
			Drag(words[1], words.Skip(2).ToArray());
		} else if (command == "key") {
			Input.keys.Add(words[1]);
			Engine.Frame(dt);
		} else if (command == "wait") {
			for (int i = Mathf.RoundToInt(float.Parse(words[1], CultureInfo.InvariantCulture) / dt); i > 0; i--) {
				Engine.Frame(dt);
			}
		} else {
			Console.WriteLine("unknown command: " + line);
		}
	}

	static GameObject Find(string name) {
		GameObject gameObject = GameObject.Find(name);
		if (gameObject == null) {
			Console.WriteLine("no " + name + " here");
		}
		return gameObject;
	}

	/// <summary>
	/// Press over the object: OnMouseDown goes to the object with a collider under that point.
	/// On release its button is clicked, if enabled then and on no canvas hidden when the press began.
	/// </summary>
	static void Click(string name) {
		GameObject target = Find(name);
		if (target == null) {
			return;
		}
		Button button = target.GetComponent<Button>();
		bool visible = button && !Hidden(button.transform);
		Input.mousePosition = target.transform.position;
		Input.mouseButton = true;
		Engine.Frame(dt);
		Engine.Frame(dt, () => {
			if (visible && button && button.enabled) {
				button.onClick.Invoke();
			}
		});
	}

	static bool Hidden(Transform transform) {
		for (; transform != null; transform = transform.parent) {
			Canvas canvas = transform.GetComponent<Canvas>();
			if (canvas != null && !canvas.enabled) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Begins a drag of what lies under the object, moves it over each zone in turn, drops it on
	/// the last and ends the drag.
	/// </summary>
	static void Drag(string name, string[] zoneNames) {
		GameObject from = Find(name);
		if (from == null) {
			return;
		}
		GameObject dragged = Engine.Under(from.transform.position).FirstOrDefault(g => g.GetComponent<IBeginDragHandler>() != null);
		if (dragged == null) {
			Console.WriteLine("nothing to drag at " + name);
			return;
		}
		PointerEventData data = new PointerEventData { pointerDrag = dragged, position = from.transform.position };
		Input.mousePosition = from.transform.position;
		Input.mouseButton = true;
		Engine.Frame(dt, () => Send<IBeginDragHandler>(dragged, h => h.OnBeginDrag(data)));
		GameObject over = null;
		foreach (GameObject zone in zoneNames.Select(Find).Where(z => z != null)) {
			GameObject left = over;
			Engine.Frame(dt, () => {
				data.position = zone.transform.position;
				Send<IPointerExitHandler>(left, h => h.OnPointerExit(data));
				Send<IDragHandler>(dragged, h => h.OnDrag(data));
				Send<IPointerEnterHandler>(zone, h => h.OnPointerEnter(data));
			});
			over = zone;
		}
		Engine.Frame(dt, () => {
			Send<IDropHandler>(over, h => h.OnDrop(data));
			Send<IEndDragHandler>(dragged, h => h.OnEndDrag(data));
		});
	}

	static void Send<T>(GameObject gameObject, Action<T> action) {
		T handler = gameObject ? gameObject.GetComponent<T>() : default;
		if (handler != null) {
			action(handler);
		}
	}

	/// <summary>
	/// Prints the screen: time, window, visible texts, canvases and images, the hand, the units,
	/// the previews of what comes next, and the other things on the field.
	/// </summary>
	static void Show() {
		Console.WriteLine(F($"time {Time.time:0.##} scale {Time.timeScale}"));
		Console.WriteLine($"window {Screen.width}x{Screen.height}");
		foreach (GameObject gameObject in Engine.objects.ToList()) {
			string name = gameObject.name;
			Vector3 at = gameObject.transform.position;
			Text text = gameObject.GetComponent<Text>();
			Image image = gameObject.GetComponent<Image>();
			CardSlot slot = gameObject.GetComponent<CardSlot>();
			Unit unit = gameObject.GetComponent<Unit>();
			SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
			if (gameObject.GetComponent<Canvas>() is Canvas canvas && canvas.enabled) {
				Console.WriteLine("canvas " + name);
			} else if (text != null && text.enabled && !Hidden(text.transform)) {
				Console.WriteLine("text " + name + ": " + text.text.Replace("\n", "\\n"));
			} else if (image != null && image.enabled && !Hidden(image.transform)) {
				Console.WriteLine("image " + name + (image.sprite ? " " + image.sprite.name : "") + (image.color.a < 1 ? F($" alpha {image.color.a:0.##}") : ""));
			} else if (slot != null) {
				Console.WriteLine("slot " + name + ": " + Hand(slot));
			} else if (unit != null) {
				Console.WriteLine(F($"unit {name} lane {unit.lane} hp {unit.health}/{unit.maxHealth} atk {unit.attack} at {at.x:0.##},{at.y:0.##}") + (unit.invisible ? " invisible" : ""));
			} else if (gameObject.GetComponent<HealthBar>() != null && gameObject.transform.parent == null) {
				Console.WriteLine(F($"bar {name} {gameObject.transform.Find("Bar").localScale.x:0.##}"));
			} else if (name == "New Game Object" && sprite != null) {
				Console.WriteLine(F($"preview {sprite.sprite} at {at.x:0.##},{at.y:0.##} scale {gameObject.transform.localScale.x:0.##}"));
			} else if (name.EndsWith("(Clone)") && gameObject.GetComponent<Card>() == null) {
				Console.WriteLine(F($"object {name} at {at.x:0.##},{at.y:0.##}"));
			}
		}
	}

	static string Hand(CardSlot slot) {
		if (slot.card) {
			return slot.card.title + (slot.card == Controller.Instance.selectedCard ? " (selected)" : "");
		}
		Sprite next = slot.transform.Find("PreviewSprite").GetComponent<SpriteRenderer>().sprite;
		float bar = slot.transform.Find("HealthBar").Find("Bar").localScale.x;
		return next ? F($"next {next.name}, bar {bar:0.##}") : "empty";
	}

	static string F(FormattableString text) {
		return text.ToString(CultureInfo.InvariantCulture);
	}
}
