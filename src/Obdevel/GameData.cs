using System.Collections.Generic;
using UnityEngine;

namespace Obdevel {
	/// <summary>
	/// Made from Unity's Create menu. The game's skins, missions, rarity colours and shared UI art.
	/// </summary>
	[CreateAssetMenu]
	public class GameData : ScriptableObject {
		public List<SkinSetting> m_skins;
		public List<MissionData> m_missions;
		public GameObject m_shareSkin;
		public Color m_colorRare;
		public Color m_colorLegendary;
		public Color m_colorSpecial;
		public int m_priceMinigame;
		public Sprite m_button;
		public Sprite m_buttonLarge;
		public Sprite m_buttonDisabled;
		public Sprite m_buttonLargeDisabled;
		public Texture m_defaultAlpha;
	}
}
