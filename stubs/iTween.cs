// Stand-in for the iTween plug-in: MoveFrom and ScaleFrom start the object at the given value and
// bring it back to where it was over the time given; ScaleTo takes it to the value. A tween is a
// part of its object that moves it each frame; a hidden object takes its tween's end at once.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool scale;
    Vector3 from, to;
    float time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Launch(target, false, (Vector3)args["position"], target.transform.position, Convert.ToSingle(args["time"]));
    }

    public static void ScaleFrom(GameObject target, Vector3 scale, float time) => Launch(target, true, scale, target.transform.localScale, time);

    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Launch(target, true, target.transform.localScale, scale, time);

    static void Launch(GameObject target, bool scale, Vector3 from, Vector3 to, float time)
    {
        var tween = target.AddComponent<iTween>();
        tween.scale = scale;
        tween.from = from;
        tween.to = to;
        tween.time = time;
        tween.Apply(from);
    }

    void Apply(Vector3 value)
    {
        if (scale)
            transform.localScale = value;
        else
            transform.position = value;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        Apply(Vector3.Lerp(from, to, elapsed / time));
        if (elapsed >= time)
            Destroy(this);
    }

    void OnDisable()
    {
        Apply(to);
        Destroy(this);
    }
}
