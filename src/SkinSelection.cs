/*
 * Lets a cell select the skin given through SetSetting, only if the user owns it; it then turns
 * off random selection, stores the id and publishes a SkinSelectionEvent with false.
 */
using UnityEngine;

public class SkinSelection : MonoBehaviour
{
    private SkinSetting _setting;

	// Use this for initialization
	void Start()
    {
        NotificationSystem.Subscribe(this);
	}

    public void SetSetting(SkinSetting p_setting)
    {
        _setting = p_setting;
    }

    /// <summary>
    /// SetSetting must have run first.
    /// </summary>
    public void Select()
    {
        if(Obdevel.Game.User.m_skins.Contains(_setting.m_id))
        {
            Obdevel.Game.User.m_randomSelection = false;
            Obdevel.Game.User.m_skinSelected = _setting.m_id;
            NotificationSystem.Publish(new SkinSelectionEvent(_setting, false));
        }      
    }
}
