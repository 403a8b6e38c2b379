/*
 * Asset that lists environment presets, each holding two background gradient colours, a glow
 * colour, a curve texture and a music name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Obdevel {
	[CreateAssetMenu]
	public class EnvironmentData : ScriptableObject {

		[SerializeField]
		public List<Environment> m_environments;

	}

	[System.Serializable]
	public class Environment {
		public Color m_backgroundTop;
		public Color m_backgroundBottom;
		public Color m_glow;
		public Texture m_curve;
		public string m_audio;
	}
}
