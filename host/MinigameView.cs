// The minigame as the screen shows it: where each crossing skin is from the hook, in whole units, and what the hook caught.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MinigameView : MonoBehaviour
{
    private MinigameSystem _system;
    private Dictionary<MinigameSkin, int> _places = new Dictionary<MinigameSkin, int>();
    private float _hookY;
    private bool _lowering;

    private void Start()
    {
        _system = GetComponent<MinigameSystem>();
        _hookY = _system.m_hook.position.y;
    }

    // After the skins and the hook have moved.
    private void LateUpdate()
    {
        Transform hook = _system.m_hook;
        foreach(MinigameSkin skin in FindObjectsOfType<MinigameSkin>()) {
            int place = (int)(skin.m_transform.position.x - hook.position.x);
            int old;
            if(!skin.m_catched && (!_places.TryGetValue(skin, out old) || old != place)) {
                _places[skin] = place;
                Console.WriteLine(skin.m_setting.m_name + ": " + (place == 0 ? "under the hook" : Math.Abs(place) + (place < 0 ? " left" : " right") + " of the hook"));
            }
        }
        // The catch is decided at the ground, where the hook turns back up.
        float y = hook.position.y;
        if(y < _hookY) {
            _lowering = true;
        } else if(y > _hookY && _lowering) {
            _lowering = false;
            MinigameSkin caught = Array.Find(FindObjectsOfType<MinigameSkin>(), s => s.m_catched);
            Console.WriteLine("Hook: " + (caught != null ? "caught " + caught.m_setting.m_name : "missed"));
        }
        _hookY = y;
    }
}
