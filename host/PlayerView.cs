// The snail as the screen shows it: prints its side of the curve and its shield when they change.
using System;
using UnityEngine;

public class PlayerView : MonoBehaviour
{
    private CurveFollower _player;
    private GameObject _shield;
    private CurvePosType _side;
    private bool _shielded;

    private void Start()
    {
        _player = GetComponent<CurveFollower>();
        _shield = GetComponent<SkinAnimation>().m_shield;
        _side = _player.m_type;
        _shielded = _shield.activeSelf;
    }

    private void LateUpdate()
    {
        if(_player.m_type != _side) {
            _side = _player.m_type;
            Console.WriteLine("Player: " + _side);
        }
        if(_shield.activeSelf != _shielded) {
            _shielded = _shield.activeSelf;
            Console.WriteLine("Shield: " + (_shielded ? "on" : "lost"));
        }
    }
}
