// The player's input, one command a line (see README.md): the host stands for the event system,
// the pointer and the renderer. A command of the pointer or the mouse is followed by a frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Commands
{
    internal static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        if (words[0] == "wait")
        {
            for (int i = (int)Math.Round(Number(words[1]) / Time.deltaTime); i > 0; i--)
                Engine.Frame();
            return;
        }
        if (words[0] == "show")
        {
            GameObject root = words.Length > 1 ? Find(words[1]) : null;
            if (words.Length > 1 && root == null)
                Console.WriteLine("no such object: " + line);
            else
                Show(root);
            return;
        }
        if (words[0] == "mouse")
        {
            if (words.Length > 3)
                Input.mousePosition = new Vector3(Number(words[2]), Number(words[3]), 0);
            Input.pressed |= words[1] == "down";
            Input.released |= words[1] == "up";
            Engine.Frame();
            return;
        }

        GameObject go = words.Length > 1 ? Find(words[1]) : null;
        GameObject target = words.Length > 2 && words[0] == "drag" ? Find(words[2]) : go;
        if (go == null || target == null)
        {
            Console.WriteLine("no such object: " + line);
            return;
        }
        if (!go.activeInHierarchy)
        {
            Console.WriteLine(words[1] + " is hidden");
            return;
        }
        var data = new PointerEventData { pointerEnter = go, pointerDrag = go, position = new Vector2(target.transform.position.x, target.transform.position.y) };
        switch (words[0])
        {
            case "click":
                Deliver<IPointerClickHandler>(go, h => h.OnPointerClick(data));
                break;
            case "slide":
                go.GetComponent<Slider>().value = Number(words[2]);
                break;
            case "enter":
                Deliver<IPointerEnterHandler>(go, h => h.OnPointerEnter(data));
                break;
            case "exit":
                Deliver<IPointerExitHandler>(go, h => h.OnPointerExit(data));
                break;
            case "drag":
                Deliver<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
                Deliver<IDragHandler>(go, h => h.OnDrag(data));
                Deliver<IDropHandler>(target, h => h.OnDrop(data));
                Deliver<IEndDragHandler>(go, h => h.OnEndDrag(data));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Engine.Frame();
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    // As the event system does: the nearest object up the hierarchy that handles the event.
    static void Deliver<T>(GameObject go, Action<T> action)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T[] handlers = t.gameObject.components.OfType<T>().ToArray();
            foreach (T handler in handlers)
                Engine.Call(() => action(handler));
            if (handlers.Length > 0)
                return;
        }
    }

    static IEnumerable<GameObject> Roots() => Engine.objects.Where(g => g.transform.parent == null && Engine.InScene(g));

    // Names from a root joined by /; a step may be the child's index.
    static GameObject Find(string path)
    {
        GameObject go = null;
        foreach (string step in path.Split('/'))
        {
            GameObject[] candidates = go == null ? Roots().ToArray() : go.transform.children.Select(t => t.gameObject).ToArray();
            go = candidates.FirstOrDefault(g => g.name == step)
                ?? (int.TryParse(step, out int i) && i >= 0 && i < candidates.Length ? candidates[i] : null);
            if (go == null)
                return null;
        }
        return go;
    }

    static string PathOf(Transform t) => t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;

    // The renderer's stand-in: each active object with its place and its parts' state.
    static void Show(GameObject root)
    {
        foreach (GameObject top in root != null ? new[] { root } : Roots().ToArray())
            foreach (Transform t in top.transform.Subtree().Where(t => t.gameObject.activeInHierarchy))
            {
                var parts = new List<string> { "pos=" + t.position, "scale=" + t.localScale };
                foreach (Component c in t.gameObject.components)
                {
                    if (c is TMP_Text text)
                        parts.Add("text=\"" + text.text + "\"");
                    if (c is Image image)
                        parts.Add(string.Format("fill={0:F2} color={1}", image.fillAmount, image.color));
                    if (c is Slider slider)
                        parts.Add(string.Format("value={0:F2}", slider.value));
                    if (c is AudioSource sound)
                        parts.Add(string.Format("sound={0} volume={1:F2}", sound.isPlaying ? "playing" : "stopped", sound.volume));
                    if (c is ParticleSystem particles)
                        parts.Add("particles=" + (particles.isPlaying ? "playing" : "stopped"));
                    if (c is Renderer renderer)
                        parts.Add((renderer.enabled ? "" : "hidden ") + "material" + string.Concat(renderer.material.colors.Select(p => " " + p.Key + "=" + p.Value)));
                    if (c is Rigidbody body)
                        parts.Add("velocity=" + body.velocity);
                }
                Console.WriteLine(PathOf(t) + " " + string.Join(" ", parts));
            }
    }
}
