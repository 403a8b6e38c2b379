/*
 * Once per enable, when the player comes within m_offsetTrigger percent of the host CurveObject,
 * takes m_prefab from the pool and places it ahead, mirrored about the object. The spawn percent
 * is the object's percent plus its distance from the player. For example, an object at 50, a
 * trigger of 10 and a player at 40 give 60. Any CurveFollower or CurveObject on the spawned object
 * gets the player's controller, that percent and the host's side; the CurveObject also copies the
 * index and block.
 */
using UnityEngine;

public class CurveSpawner : MonoBehaviour
{
    public GameObject m_prefab;
    public CurveObject m_curveObject;
    public float m_offsetTrigger;

    bool _triggered;

    private void OnEnable()
    {
        // Reset on enable, so that a pooled spawner can fire again.
        _triggered = false;
    }

    // Update is called once per frame
    void Update ()
    {
        if(!_triggered)
        {
            if(GameController.Player.m_percent >= m_curveObject.Percent - m_offsetTrigger)
            {
                _triggered = true;
                Vector3 _spawnPos = Vector3.zero;
                float _spawnPercent = m_curveObject.Percent + (m_curveObject.Percent - GameController.Player.m_percent);
                GameController.Player.m_controller.Pos(_spawnPercent, out _spawnPos, m_curveObject.Type);

                GameObject _gameObject = PoolManager.SpawnObject(m_prefab, _spawnPos, Quaternion.identity);

                CurveFollower _follower = _gameObject.GetComponent<CurveFollower>();
                if (_follower != null)
                {
                    _follower.m_controller = GameController.Player.m_controller;
                    _follower.m_percent = _spawnPercent;
                    _follower.m_type = m_curveObject.Type;
                }

                CurveObject _object = _gameObject.GetComponent<CurveObject>();
                if (_object != null)
                {
                    _object.SetIndex(m_curveObject.Index, m_curveObject.IndexBlock, _spawnPercent, GameController.Player.m_controller, m_curveObject.Type);
                }
            }
        }
	}
}
