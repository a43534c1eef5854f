// Stand-in for the iTween plug-in: MoveTo over the engine's clock, then the oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInQuad }

    Hashtable args;
    Vector3 from, to;
    float time, elapsed;
    bool easeInQuad;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    /// <summary>Moves target to args["position"] (world space) in args["time"] seconds.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tw = target.AddComponent<iTween>();
        tw.args = args;
        tw.from = target.transform.position;
        tw.to = (Vector3)args["position"];
        // Only position, time, easetype and the oncomplete keys are read here. iTween also honours
        // keys such as delay, speed and islocal.
        tw.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tw.easeInQuad = args["easetype"] is EaseType e && e == EaseType.easeInQuad;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = time <= 0 ? 1 : Math.Min(1, elapsed / time);
        if (easeInQuad) p *= p;
        transform.position = new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
        if (elapsed < time) return;
        Destroy(this);
        if (!(args["oncomplete"] is string method)) return;
        var receiver = args["oncompletetarget"] as GameObject ?? gameObject;
        if (args.ContainsKey("oncompleteparams")) receiver.SendMessage(method, args["oncompleteparams"]);
        else receiver.SendMessage(method);
    }
}
