// Stand-in for the iTween tweening library (iTween): plain, each tween is a component that runs on the engine stand-in's frames, linear easing.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInSine, easeInCubic, easeOutCirc, easeInOutQuad }
    public enum LoopType { none, loop, pingPong }

    string method;
    Hashtable args;
    float time, delay, elapsed;
    bool local, running, stopped, reverse;
    LoopType loopType;
    Vector3 from, to, last;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        // A last key with no value is dropped here, whereas iTween.Hash logs an error and returns
        // null for an odd count.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "moveto"); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, "moveadd"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scaleto"); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

    public static void Stop(GameObject target) { Stop(target, false); }
    public static void Stop(GameObject target, bool includechildren)
    {
        foreach (iTween t in target.GetComponents<iTween>()) { t.stopped = true; Destroy(t); }
        if (includechildren) foreach (Transform child in target.transform) Stop(child.gameObject, true);
    }

    // Keys are read case-blind, as iTween does.
    static void Launch(GameObject target, Hashtable args, string method)
    {
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in args) a[((string)e.Key).ToLowerInvariant()] = e.Value;
        iTween t = target.AddComponent<iTween>();
        t.method = method;
        t.args = a;
        // Only time sets the length, and iTween's speed key is not read.
        t.time = a.Contains("time") ? Convert.ToSingle(a["time"]) : 1f;
        t.delay = a.Contains("delay") ? Convert.ToSingle(a["delay"]) : 0f;
        t.local = a.Contains("islocal") && (bool)a["islocal"];
        t.loopType = a.Contains("looptype") ? (LoopType)a["looptype"] : LoopType.none;
    }

    Vector3 Position
    {
        get { return local ? transform.localPosition : transform.position; }
        set { if (local) transform.localPosition = value; else transform.position = value; }
    }

    Vector3 Axes(string vectorKey, Vector3 start)
    {
        Vector3 v = args.Contains(vectorKey) ? (Vector3)args[vectorKey] : start;
        if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
        if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
        return v;
    }

    // As iTween does: a new tween replaces a running one of the same kind, unless it is identical (a call repeated every frame).
    bool Begin()
    {
        if (method != "value")
            foreach (iTween t in GetComponents<iTween>())
                if (t != this && t.running && !t.stopped && t.method == method)
                {
                    if (t.args.Count == args.Count && args.Keys.Cast<object>().All(k => t.args.Contains(k) && Equals(t.args[k], args[k]))) { stopped = true; Destroy(this); return false; }
                    t.stopped = true; Destroy(t);
                }
        running = true;
        switch (method)
        {
            case "moveto": from = Position; to = Axes("position", from); break;
            case "moveadd": from = last = Position; to = from + Axes("amount", Vector3.zero); break;
            case "scaleto": from = transform.localScale; to = Axes("scale", from); break;
            case "shake": from = Position; to = Axes("amount", Vector3.zero); break;
            // Only single numbers are read as from and to here, whereas iTween.ValueTo also tweens
            // Vector3, Color and Rect values.
            case "value": from = new Vector3(Convert.ToSingle(args["from"]), 0f); to = new Vector3(Convert.ToSingle(args["to"]), 0f); break;
        }
        return true;
    }

    void Apply(float p)
    {
        Vector3 v = from + (to - from) * (reverse ? 1f - p : p);
        switch (method)
        {
            case "moveto": Position = v; break;
            case "moveadd": Position += v - last; last = v; break; // by steps, so other moves of the object add up
            case "scaleto": transform.localScale = v; break;
            case "shake":
                Position = p >= 1f ? from : from + new Vector3(to.x * UnityEngine.Random.Range(-1f, 1f), to.y * UnityEngine.Random.Range(-1f, 1f), to.z * UnityEngine.Random.Range(-1f, 1f)) * (1f - p);
                break;
            // onupdate goes out only for value tweens, with the value, whereas iTween sends it for
            // every tween with onupdateparams.
            case "value": Send("onupdate", v.x); break;
        }
    }

    void Send(string key, object value)
    {
        string name = args[key] as string;
        if (name == null) return;
        GameObject target = args[key + "target"] as GameObject ?? gameObject;
        target.SendMessage(name, value, SendMessageOptions.DontRequireReceiver);
    }

    void Update()
    {
        if (stopped) return;
        // This always uses scaled time, and the ignoretimescale key that iTween offers is not
        // read.
        elapsed += Time.deltaTime;
        if (!running)
        {
            if (elapsed < delay) return;
            elapsed -= delay;
            if (!Begin()) return;
        }
        Apply(time > 0f ? Mathf.Clamp01(elapsed / time) : 1f);
        if (elapsed < time) return;
        elapsed = time > 0f ? elapsed - time : 0f;
        if (loopType == LoopType.none) { stopped = true; Destroy(this); }
        else if (loopType == LoopType.pingPong) reverse = !reverse;
        Send("oncomplete", args["oncompleteparams"]);
    }
}
