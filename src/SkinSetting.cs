/*
 * Holds one skin's data as a ScriptableObject asset, and derives values from it: a localized hint
 * for special ids, a weight for random picks, and a localized rarity label with its colour.
 */
using UnityEngine;

[CreateAssetMenu]
public class SkinSetting : ScriptableObject
{
    public string m_name;
    public int m_id;
    public int m_currencyPrice;
    public Availability m_availability;
    public Rarity m_rarity;
    public Texture m_alphaTex;
    public Sprite m_icon;
    public string m_url;
    public string m_urlAndroid;

    public string Hint
    {
        get
        {
            string hint = string.Empty;

            // Only ids that are values of SpecialSkin get a hint, with a key built from the
            // lowercase enum name; other ids get an empty string.
            if(System.Enum.IsDefined(typeof(SpecialSkin), m_id))
            {
                SpecialSkin skinEnum = (SpecialSkin)m_id;

                hint = LanguageManager.GetStringForKey("info.special." + skinEnum.ToString().ToLower());
            }

            return hint;
        }
    }

    public float Rate
    {
        get
        {
            // MiniGame skins weigh 25 against 10 for the rest, which makes them 2.5 times as
            // likely in RandomSkin.
            return m_availability == Availability.MiniGame ? 25 : 10;
        }
    }

    public string LocalizedRarity
    {
        get
        {
            if(m_rarity == Rarity.Common)
            {
                return string.Empty;
            }
            else if(m_rarity == Rarity.Rare)
            {
                return LanguageManager.GetStringForKey("rarity.rare");
            }
            else if (m_rarity == Rarity.Legendary)
            {
                return LanguageManager.GetStringForKey("rarity.legendary");
            }
            else
            {
                // Any rarity other than Common, Rare or Legendary gets the special label;
                // ColorRarity falls through the same way.
                return LanguageManager.GetStringForKey("rarity.special");
            }
        }
    }

    public Color ColorRarity
    {
        get
        {
            if (m_rarity == Rarity.Common)
            {
                return Color.white;
            }
            else if (m_rarity == Rarity.Rare)
            {
                return Obdevel.Game.Data.m_colorRare;
            }
            else if (m_rarity == Rarity.Legendary)
            {
                return Obdevel.Game.Data.m_colorLegendary;
            }
            else
            {
                return Obdevel.Game.Data.m_colorSpecial;
            }
        }
    }
}
