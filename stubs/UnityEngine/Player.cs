// Stand-in for the Unity player's loop and the player's touch: reads commands (wait, click, drag,
// type, select, pause, resume, screen, quit) and runs frames of 1/30 s of game time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        const float FRAME = 1f / 30;

        /// <summary>Runs each command of the input in turn, echoed first, until quit or the end.</summary>
        public static void Run(TextReader input)
        {
            StreamWriter output = new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false));
            Console.SetOut(output);
            Scene.RunPendingStarts();
            output.Flush();
            string line;
            while (!Application.quitting && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                Console.Out.WriteLine("> " + line);
                try
                {
                    if (!Execute(line)) break;
                }
                catch (Exception e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
                output.Flush();
            }
            output.Flush();
        }

        static bool Execute(string line)
        {
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                case "wait":
                    int frames = (int)Math.Round(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) / FRAME);
                    for (int i = 0; i < frames && !Application.quitting; i++) Scene.Step(FRAME);
                    return true;
                case "click":
                    Click(words[1]);
                    return true;
                case "drag":
                    Drag(words[1], words[2]);
                    return true;
                case "type":
                    Find<InputField>(words[1]).text = words.Length > 2 ? words[2] : "";
                    return true;
                case "select":
                    Find<Dropdown>(words[1]).value = int.Parse(words[2]);
                    return true;
                case "pause":
                case "resume":
                    foreach (MonoBehaviour mb in Scene.behaviours.ToArray())
                        if (mb.isActiveAndEnabled) Messages.Send(mb, "OnApplicationPause", words[0] == "pause");
                    return true;
                case "screen":
                    Screen();
                    return true;
                case "quit":
                    return false;
                default:
                    Console.Out.WriteLine("unknown command " + words[0]);
                    return true;
            }
        }

        static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        /// <summary>Active objects whose path ends with the given one, the topmost (last drawn) first.</summary>
        static IEnumerable<GameObject> Matches(string path) =>
            Scene.AllInDrawOrder().Where(go => go.activeInHierarchy).Reverse()
                .Where(go => { string p = PathOf(go); return p == path || p.EndsWith("/" + path); });

        static T Find<T>(string path) where T : Component
        {
            T found = Matches(path).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
            if (found == null) throw new Exception("no " + typeof(T).Name + " at " + path);
            return found;
        }

        static void Click(string path)
        {
            Scene.RunPendingStarts();
            GameObject go = Matches(path).FirstOrDefault(g => g.GetComponent<Button>() != null || g.GetComponent<Toggle>() != null);
            if (go == null)
            {
                Console.Out.WriteLine("nothing to click at " + path);
                return;
            }
            Button button = go.GetComponent<Button>();
            if (button != null && button.interactable) button.Press();
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn;
        }

        static void Drag(string fromPath, string toPath)
        {
            Scene.RunPendingStarts();
            GameObject from = Matches(fromPath).FirstOrDefault();
            GameObject to = Matches(toPath).FirstOrDefault();
            if (from == null || to == null)
            {
                Console.Out.WriteLine("nothing to drag from " + fromPath + " to " + toPath);
                return;
            }
            int depth = 0;
            for (Transform t = to.transform.parent; t != null; t = t.parent) depth++;
            PointerEventData data = new PointerEventData
            {
                position = to.transform.position,
                pointerCurrentRaycast = new RaycastResult { gameObject = to, depth = depth },
            };
            Transform handler = from.transform;
            while (handler != null && handler.gameObject.GetComponent<IBeginDragHandler>() == null) handler = handler.parent;
            if (handler == null) return;
            GameObject target = handler.gameObject;
            target.GetComponent<IBeginDragHandler>().OnBeginDrag(data);
            target.GetComponent<IDragHandler>()?.OnDrag(data);
            target.GetComponent<IEndDragHandler>()?.OnEndDrag(data);
        }

        static void Screen()
        {
            Console.Out.WriteLine("== screen ==");
            foreach (GameObject go in Scene.AllInDrawOrder().Where(g => g.activeInHierarchy).Reverse())
            {
                string path = PathOf(go);
                foreach (Component c in go.components)
                {
                    switch (c)
                    {
                        case Text text when text.text != "":
                            Console.Out.WriteLine(path + ": " + text.text);
                            break;
                        case Button button:
                            Console.Out.WriteLine(path + " [button" + (button.interactable ? "]" : ", off]"));
                            break;
                        case Toggle toggle:
                            Console.Out.WriteLine(path + (toggle.isOn ? " [on]" : " [off]"));
                            break;
                        case InputField field:
                            Console.Out.WriteLine(path + " [input] " + field.text);
                            break;
                        case Dropdown dropdown:
                            Console.Out.WriteLine(path + " [dropdown " + dropdown.value + "]");
                            break;
                        case Image image when image.fillAmount < 1:
                            Console.Out.WriteLine(path + " [fill " + image.fillAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "]");
                            break;
                    }
                }
            }
            Console.Out.WriteLine("== end ==");
        }
    }
}
