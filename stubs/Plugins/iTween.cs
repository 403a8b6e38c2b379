// Stand-in for the iTween plug-in: ShakePosition only.
using System;
using System.Collections;
using UnityEngine;

public static class iTween {
    // Shakes by "amount" (or "x"/"y"/"z") for "time" seconds, in local space when "islocal" is true.
    public static void ShakePosition(GameObject p_target, Hashtable p_args) {
        Func<string, float> get = k => p_args.Contains(k) ? Convert.ToSingle(p_args[k]) : 0f;
        // A running shake restarts; one that has just ended is being removed, so a new one starts.
        var shake = p_target.GetComponent<iTweenShake>();
        if(shake == null || shake.m_elapsed >= shake.m_time) {
            shake = p_target.AddComponent<iTweenShake>();
        }
        shake.m_amount = p_args.Contains("amount") ? (Vector3)p_args["amount"] : new Vector3(get("x"), get("y"), get("z"));
        shake.m_time = p_args.Contains("time") ? get("time") : 1f;
        shake.m_local = p_args.Contains("islocal") && (bool)p_args["islocal"];
        shake.m_elapsed = 0f;
    }
}

// Moves its object by a random offset that dies down over m_time, then takes the offset back and removes itself.
public class iTweenShake : MonoBehaviour {
    public Vector3 m_amount;
    public float m_time;
    public bool m_local;
    public float m_elapsed;
    private Vector3 _offset;

    private void Update() {
        m_elapsed += Time.deltaTime;
        float k = 1f - m_elapsed / m_time;
        Vector3 pos = (m_local ? transform.localPosition : transform.position) - _offset;
        _offset = Vector3.zero;
        if(k > 0f) {
            Vector3 jitter = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
            _offset = Vector3.Scale(m_amount * k, jitter);
        }
        if(m_local) {
            transform.localPosition = pos + _offset;
        } else {
            transform.position = pos + _offset;
        }
        if(k <= 0f) {
            Destroy(this);
        }
    }
}
