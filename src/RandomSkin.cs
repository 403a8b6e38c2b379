/*
 * Picks a skin at random, weighted by SkinSetting.Rate, from either the skins the user owns or the
 * ones they lack. Each GetRandom call first rebuilds both candidate lists and their weight totals
 * in InitThreshold, in static fields shared by all calls, then walks the chosen list's running sum
 * until it reaches a random draw.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class RandomSkin
{
    private static float _totalUserSkins = 0f;
    private static float _totalNewSkins = 0f;
    private static List<SkinSetting> _userSkins;
    private static List<SkinSetting> _newSkins;

    /// <summary>
    /// Skins in p_excludeSkinId are skipped, and so are non-MiniGame skins when p_miniGameOnly is
    /// set; a null list excludes nothing. Only positive rates are kept.
    /// </summary>
    private static void InitThreshold(bool p_miniGameOnly, List<int> p_excludeSkinId)
    {
        _totalNewSkins = 0f;
        _totalUserSkins = 0f;

        if (_userSkins == null)
        {
            _userSkins = new List<SkinSetting>();
        }
        else
        {
            _userSkins.Clear();
        }

        if (_newSkins == null)
        {
            _newSkins = new List<SkinSetting>();
        }
        else
        {
            _newSkins.Clear();
        }

        //count all the probability total for each category
        for (int i = 0; i < Obdevel.Game.Data.m_skins.Count; i++)
        {
            SkinSetting skin = Obdevel.Game.Data.m_skins[i];
            float rate = skin.Rate;

            if (p_excludeSkinId == null || !p_excludeSkinId.Contains(skin.m_id))
            {
                if (!p_miniGameOnly || skin.m_availability == Availability.MiniGame)
                {
                    if (Obdevel.Game.User.m_skins.Contains(skin.m_id))
                    {
                        if (rate > 0f)
                        {
                            _userSkins.Add(skin);
                            _totalUserSkins += rate;
                        }
                    }
                    else
                    {
                        if (rate > 0f)
                        {
                            _newSkins.Add(skin);
                            _totalNewSkins += rate;
                        }
                    }
                }
            }           
        }
    }

    public static SkinSetting GetRandom(bool p_new, bool p_miniGameOnly, List<int> p_excludeSkinId = null)
    {
        InitThreshold(p_miniGameOnly, p_excludeSkinId);

        float total = 0f;
        // Returned when the chosen list is empty: the total is then 0, the draw is 0 and no loop
        // runs.
        SkinSetting winner = Obdevel.Game.Data.m_skins[0];

        // Example: unowned rates 10, 25 and 10 give a total of 45; a draw of 30 passes 10 but not
        // 35, so the second skin wins.
        float random = p_new ? UnityEngine.Random.Range(0f, _totalNewSkins) : UnityEngine.Random.Range(0f, _totalUserSkins);

        if(p_new)
        {
            for (int i = 0; i < _newSkins.Count; ++i)
            {
                SkinSetting skin = _newSkins[i];

                total += skin.Rate;

                if (random <= total)
                {
                    winner = skin;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < _userSkins.Count; ++i)
            {
                SkinSetting skin = _userSkins[i];

                total += skin.Rate;

                if (random <= total)
                {
                    winner = skin;
                    break;
                }
            }
        }

        return winner;
    }
}
