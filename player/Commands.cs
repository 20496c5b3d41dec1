// The player's commands, one a line: wait, tap, drag, hold, key, show, quit. A tap or drag goes to a
// UI Button's onClick, to the drag handlers of a UI control, or as a finger on the object's
// collider through the camera of the scene's touch agent that sees it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public class Commands
    {
        /// <summary>Runs one command; false once the player should stop.</summary>
        public bool Run(string line)
        {
            // Splits on single spaces and drops the empty pieces, so "  tap   Play Button " gives
            // tap, Play, Button. The name is later rejoined with one space, so an object whose
            // name holds two spaces in a row can't be reached.
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // A blank line, or one whose first word starts with #, is a comment; returning true
            // keeps the reading going.
            if (words.Length == 0 || words[0].StartsWith("#"))
                return true;
            switch (words[0])
            {
                case "wait":
                    // Seconds parse with the invariant culture, so "0.5" reads the same on every
                    // system locale; a bare "wait" has no second word and throws.
                    Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "tap":
                    // Every word after the command is the name: "tap Play Button" taps the object
                    // named "Play Button".
                    Tap(string.Join(" ", words.Skip(1)));
                    break;
                case "drag":
                    // The last two words are dx and dy and everything between is the name: "drag
                    // Turbo Slot 0 40" has five words, so Skip(1).Take(2) gives "Turbo Slot", dx 0
                    // and dy 40.
                    Drag(string.Join(" ", words.Skip(1).Take(words.Length - 3)),
                        float.Parse(words[words.Length - 2], CultureInfo.InvariantCulture),
                        float.Parse(words[words.Length - 1], CultureInfo.InvariantCulture));
                    break;
                case "hold":
                    // The last word is the seconds: "hold Johnny 1.5" gives the name "Johnny" and
                    // 1.5 seconds.
                    Hold(string.Join(" ", words.Skip(1).Take(words.Length - 2)),
                        float.Parse(words[words.Length - 1], CultureInfo.InvariantCulture));
                    break;
                case "key":
                    KeyCode key;
                    // A key the game reads nothing from is pressed all the same: nothing happens.
                    if (Enum.TryParse(words[1], true, out key))
                        Host.Key(key);
                    // The key name matches ignoring case, so "space" finds KeyCode.Space; this
                    // step runs whether or not the name matched.
                    Host.Step();
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    // Returning false ends Main's reading loop, and any lines after it go unread.
                    return false;
                default:
                    // An unknown command is reported and still returns true, so a script carries
                    // on past it.
                    Host.Output("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Scans all of Host.Objects and keeps the last active match, so of two active objects with
        /// one name the later one wins. Names compare exactly, case included, and the result is
        /// null when nothing matches.
        /// </summary>
        public static GameObject FindActive(string name)
        {
            GameObject found = null;
            foreach (GameObject go in Host.Objects)
            {
                if (go.name == name && go.activeInHierarchy)
                    found = go;
            }
            return found;
        }

        /// <summary>The active object of that name, or null, said so.</summary>
        static GameObject Target(string name)
        {
            GameObject target = FindActive(name);
            if (target == null)
                Host.Output("nothing active named " + name);
            return target;
        }

        public static void Tap(string name)
        {
            GameObject target = Target(name);
            if (target == null)
                return;
            // A UI Button comes before everything else: its onClick listeners are invoked
            // directly, with no screen point, so no touch camera needs to see the button.
            Button button = target.GetComponent<Button>();
            if (button != null)
            {
                button.onClick.Invoke();
                Host.Step();
                return;
            }
            // Otherwise the tap is finger 0 going down and up at the same screen point, each phase
            // followed by its own step, so the game sees the press and the release in different
            // steps.
            Vector2 point;
            if (!ScreenPoint(target, out point))
                return;
            Host.Touch(0, TouchPhase.Began, point);
            Host.Step();
            Host.Touch(0, TouchPhase.Ended, point);
            Host.Step();
        }

        public static void Drag(string name, float dx, float dy)
        {
            GameObject target = Target(name);
            if (target == null)
                return;
            // The move is sent in six equal parts: dx 60 and dy -30 give a delta of (10, -5) per
            // part.
            const int steps = 6;
            Vector2 delta = new Vector2(dx / steps, dy / steps);
            // Only MonoBehaviours on the target itself that implement IDragHandler count. Begin
            // and end handlers are picked from that same set, so a component with
            // IBeginDragHandler but no IDragHandler is never called.
            IDragHandler[] handlers = target.GetComponents<MonoBehaviour>().OfType<IDragHandler>().ToArray();
            if (handlers.Length > 0)
            {
                // The event data's position starts at zero and gains the delta each part, so six
                // parts of (10, -5) leave it at (60, -30): an offset, not the target's screen
                // place.
                PointerEventData data = new PointerEventData(null);
                foreach (IBeginDragHandler h in handlers.OfType<IBeginDragHandler>())
                    h.OnBeginDrag(data);
                for (int i = 0; i < steps; i++)
                {
                    data.delta = delta;
                    data.position += delta;
                    foreach (IDragHandler h in handlers)
                        h.OnDrag(data);
                    // One step after each OnDrag and one after OnEndDrag, so a handler drag takes
                    // seven steps.
                    Host.Step();
                }
                foreach (IEndDragHandler h in handlers.OfType<IEndDragHandler>())
                    h.OnEndDrag(data);
                Host.Step();
                return;
            }
            // With no drag handler, the finger goes down at the collider's screen point, moves six
            // times and lifts at that point plus (dx, dy) in screen pixels, taking eight steps in
            // all.
            Vector2 point;
            if (!ScreenPoint(target, out point))
                return;
            Host.Touch(0, TouchPhase.Began, point);
            Host.Step();
            for (int i = 0; i < steps; i++)
            {
                point += delta;
                Host.Touch(0, TouchPhase.Moved, point);
                Host.Step();
            }
            Host.Touch(0, TouchPhase.Ended, point);
            Host.Step();
        }

        /// <summary>Touches the object and keeps the finger on it for that many seconds.</summary>
        public static void Hold(string name, float seconds)
        {
            // When the target is missing or no camera sees it, nothing is touched and no time
            // passes.
            GameObject target = Target(name);
            Vector2 point;
            if (target != null && ScreenPoint(target, out point))
            {
                Host.Touch(0, TouchPhase.Began, point);
                // The finger stays down through the whole Host.Run, with no Moved phase sent, then
                // lifts at the same point.
                Host.Run(seconds);
                Host.Touch(0, TouchPhase.Ended, point);
                Host.Step();
            }
        }

        /// <summary>
        /// The screen point of the object's collider centre, through the camera of an enabled
        /// touch agent that sees it.
        /// </summary>
        static bool ScreenPoint(GameObject target, out Vector2 point)
        {
            // With a Collider2D the aim is its bounds centre, so a box offset upwards is hit in
            // its middle; without one, the object's own position is used.
            Vector3 world = target.transform.position;
            Collider2D col = target.GetComponent<Collider2D>();
            if (col != null)
                world = col.bounds.center;
            // Agents are tried in Host.Objects order, then component order on each object; the
            // first enabled one whose camera holds the point inside its viewport, edges 0 and 1
            // included, gives the screen point. Agents on inactive objects are skipped.
            foreach (GameObject go in Host.Objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (TouchAgent agent in go.GetComponents<TouchAgent>())
                {
                    Camera cam = agent.TouchingCamera;
                    if (!agent.enabled || cam == null)
                        continue;
                    Vector3 view = cam.WorldToViewportPoint(world);
                    if (view.x >= 0 && view.x <= 1 && view.y >= 0 && view.y <= 1)
                    {
                        // The Vector3 screen point loses its z in the conversion to Vector2.
                        point = cam.WorldToScreenPoint(world);
                        return true;
                    }
                }
            }
            // Reaching here means no agent qualified; callers get false and send no touch.
            Host.Output("no touch camera sees " + target.name);
            point = Vector2.zero;
            return false;
        }

        static void Show()
        {
            // Lists the loaded scene, then each active object's text: UI Text only when enabled
            // and not empty, TextMesh whenever not empty, each on its own line indented two spaces
            // under the object's name.
            Host.Output("scene: " + Application.loadedLevelName);
            foreach (GameObject go in Host.Objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Text t in go.GetComponents<Text>())
                    if (t.enabled && !string.IsNullOrEmpty(t.text))
                        Host.Output("  " + go.name + ": " + t.text);
                foreach (TextMesh t in go.GetComponents<TextMesh>())
                    if (!string.IsNullOrEmpty(t.text))
                        Host.Output("  " + go.name + ": " + t.text);
            }
        }
    }
}
