/*
 * Declares two event types: an empty DisplayCollectionEvent, and a SkinSelectionEvent that carries
 * a skin setting and a collection flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DisplayCollectionEvent
{

}

public class SkinSelectionEvent
{
    public SkinSetting m_setting;
    public bool m_collection;

    public SkinSelectionEvent(SkinSetting p_setting, bool p_collection)
    {
        m_setting = p_setting;
        m_collection = p_collection;
    }
}
