using System.Collections.Generic;
using UnityEngine;

	/// <summary>
	/// One obstacle slot per side for a single row of a pattern.
	/// </summary>
	[System.Serializable]
	public class ObstacleLine
	{
		// The enum item for left and right obstacle.
		public ObstacleType m_left;
		public ObstacleType m_right;
	}

	[System.Serializable]
	public class ObstaclePattern
	{
		// The id for the pattern.
		public int m_id;
		// The pattern difficulty.
		public PatternDifficulty m_difficulty;
		// List containing all lines. A line is composed of two enum (left & right). 
		public List<ObstacleLine> m_lines;

		// Default constructor that adds 8 lines in the list.
		public ObstaclePattern()
		{
			// Unity's serializer replaces this list from the asset, but every pattern must still
			// hold at least _nbBlock (8) lines, because GenerateObstacles reads m_lines[0..7].
			m_lines = new List<ObstacleLine>();

			// _nbBlock = 8.
			m_lines.Add(new ObstacleLine());
			m_lines.Add(new ObstacleLine());
			m_lines.Add(new ObstacleLine());
			m_lines.Add(new ObstacleLine());
			m_lines.Add(new ObstacleLine());
			m_lines.Add(new ObstacleLine());
			m_lines.Add(new ObstacleLine());
			m_lines.Add(new ObstacleLine());
		}
	}
	[CreateAssetMenu]
	public class PatternData : ScriptableObject
	{
		// Contains all obstacle patterns.
		public List<ObstaclePattern> m_patterns;
	}

	public class ObstacleController : MonoBehaviour
	{
		/// <summary>
		/// Lines per pattern; every pattern in m_data must have at least this many lines.
		/// </summary>
		private int _nbBlock = 8;

		public List<GameObject> m_warmPool;

		// all obstacle prefabs with a CurveObject component attached.
		public List<GameObject> m_obstacles;

		public CurveController m_controller;

		// ScriptableObject containing all generation patterns.
		public PatternData m_data;


		// A list of all patterns of a specific difficulty.
		private List<ObstaclePattern> _veryEasy;
		private List<ObstaclePattern> _easy;
		private List<ObstaclePattern> _medium;
		private List<ObstaclePattern> _hard;
		private List<ObstaclePattern> _veryHard;


		// The weight of each difficulty to take account during pattern generation.
		public float m_weightVeryEasy;
		public float m_weightEasy;
		public float m_weightMedium;
		public float m_weightHard;
		public float m_weightVeryHard;

		/// <summary>
		/// Increment per blocks.
		/// 1 / _nbBlock.
		/// </summary>
		private float _step;

		/// <summary>
		/// Default time before a bonus appear
		/// </summary>
		public float m_bonusDelay;
		/// <summary>
		/// Cooldown after a bonus has appeared
		/// </summary>
		public float m_bonusCooldown;
		/// <summary>
		/// Random offset added to the cooldown to keep generation unpreditable
		/// </summary>
		public float m_randomCooldown;
		/// <summary>
		/// Current cooldown
		/// </summary>
		private float _bonusCooldown;

		// Timeline use to animate the level.
		public Animation m_timeline;

		void Awake()
		{
			// Since we have 8 lines -> 100 % / 8.
			_step = 1.0f / _nbBlock;

			// Use standard refresh rate for mobiles.
			Application.targetFrameRate = 60;

			NotificationSystem.Subscribe(this);

			// Any difficulty that can be rolled needs at least one pattern here, or its index
			// lookup throws.
			_veryEasy = m_data.m_patterns.FindAll(p => p.m_difficulty == PatternDifficulty.VeryEasy);
			_easy = m_data.m_patterns.FindAll(p => p.m_difficulty == PatternDifficulty.Easy);
			_medium = m_data.m_patterns.FindAll(p => p.m_difficulty == PatternDifficulty.Medium);
			_hard = m_data.m_patterns.FindAll(p => p.m_difficulty == PatternDifficulty.Hard);
			_veryHard = m_data.m_patterns.FindAll(p => p.m_difficulty == PatternDifficulty.VeryHard);

			// Start the bonus cooldown with a random offset
			_bonusCooldown = m_bonusDelay + Random.Range(-m_randomCooldown, m_randomCooldown);

			for (int i = 0; i < m_obstacles.Count; ++i)
				PoolManager.WarmPool(m_obstacles[i], 20, false);

			for (int i = 0; i < m_warmPool.Count; ++i)
				PoolManager.WarmPool(m_warmPool[i], 10, false);
		}

		public void HandleEvent(StartGameEvent p_event)
		{
			if (!p_event.m_delay)
			{
				// The level start now.
				m_timeline.Play();

				// Nodes 0 to 3 get no obstacles and the last node is skipped; a CurveRecycleEvent
				// later fills Count - 2.
				for (int i = 4; i < m_controller.NodeObjects.Count - 1; ++i)
				{
					GenerateObstacles(i);
				}
			}
		}

		public void HandleEvent(PauseEvent p_event)
		{
			if (p_event.m_state == PauseState.Game)
			{
				m_timeline["Level"].speed = 1.0f;
				m_timeline.Play();
			}
			else
			{
				// Speed 0 holds the Level clip in place, so Pause and Resuming both freeze it and
				// Game continues from the same time.
				m_timeline["Level"].speed = 0.0f;
			}
		}

		public void HandleEvent(CurveRecycleEvent p_event)
		{
			// Only generate if the level is started.
			if(GameController.Started)
			GenerateObstacles(m_controller.NodeObjects.Count - 2);
		
		}
		/// <summary>
		/// The bonus countdown only runs while a started game is unpaused.
		/// </summary>
		void Update()
		{
			if (_bonusCooldown > 0.0f && !GameController.IsPaused && GameController.Started)
				_bonusCooldown -= Time.deltaTime;
		}

		/// <summary>
		/// Generate obstacles.
		/// </summary>
		/// <param name="p_index">The index for the curve object.</param>
		void GenerateObstacles(int p_index)
		{
			ObstaclePattern pattern = null;

			// Weights are compared cumulatively. With weights 4, 3, 2, 1, 0 the total is 10, and a
			// roll of 6.5 is above 4 but not above 7, so an Easy pattern is used.
			float tmpWeightTotal = m_weightVeryEasy + m_weightEasy + m_weightMedium + m_weightHard + m_weightVeryHard;
			float tmpRoll = Random.Range(0f, tmpWeightTotal);
			if(tmpRoll <= m_weightVeryEasy)
			{
				pattern = _veryEasy[Random.Range(0, _veryEasy.Count)];
			}
			else if(tmpRoll <= m_weightVeryEasy+m_weightEasy)
			{
				pattern = _easy[Random.Range(0, _easy.Count)];
			}
			else if(tmpRoll <= m_weightVeryEasy+m_weightEasy+m_weightMedium)
			{
				pattern = _medium[Random.Range(0, _medium.Count)];
			}
			else if(tmpRoll <= m_weightVeryEasy+m_weightEasy+m_weightMedium+m_weightHard)
			{
				pattern = _hard[Random.Range(0, _hard.Count)];
			}
			else
			{
				pattern = _veryHard[Random.Range(0, _veryHard.Count)];
			}

			// Randomly reverse left and right side.
			bool tmpReverse = Random.Range(0, 2) == 0;

			for (int i=0; i<_nbBlock; ++i)
			{
				float tmpPercent = _step * i;
				// Position along the curve is the node start plus this line's share of one node.
				// With Step 0.1, node 5 and line 3 this gives 0.5 + 0.375 × 0.1 = 0.5375.
				float tmpCalcPercent = p_index * m_controller.Step + tmpPercent * m_controller.Step;

				ObstacleLine line = pattern.m_lines[i];

				if (line.m_left != ObstacleType.None)
				{
					GenerateObstacle(p_index, i, tmpCalcPercent, tmpReverse,
						line.m_left, CurvePosType.Left);
				}

				if (line.m_right != ObstacleType.None)
				{
					GenerateObstacle(p_index, i, tmpCalcPercent, tmpReverse,
						line.m_right, CurvePosType.Right);
				}
			}
		}

		// will spawn a bonus obstacle depending on the delay between the apparition 
		/// of the last bonus and the random timer
		void GenerateObstacle(int p_index, int p_indexBlock, float p_percent, bool p_reverse,ObstacleType p_type, CurvePosType p_posType)
		{
			// Spawn a bonus depending on the cooldown
			if (p_type == ObstacleType.Currency && _bonusCooldown <= 0.0f)
			{
				// Only a Currency slot can become a Bonus, and the first one generated after the
				// countdown ends takes it.
				p_type = ObstacleType.Bonus;
				// The next countdown comes from this range; cooldown 20 and random 5 give 15 to 25
				// seconds.
				_bonusCooldown = m_bonusCooldown + Random.Range(-m_randomCooldown, m_randomCooldown);
			}

			CurvePosType tmpOutPos = p_posType;

			// Reversal swaps Left and Right only; Center keeps its side.
			if (p_reverse)
			{
				if (tmpOutPos == CurvePosType.Left)
				{
					tmpOutPos = CurvePosType.Right;
				}
				else if (tmpOutPos == CurvePosType.Right)
				{
					tmpOutPos = CurvePosType.Left;
				}
			}

			// The prefab is m_obstacles[(int)type - 1], so Spike is index 0 and Bonus index 8, and
			// the list must follow ObstacleType order without None.
			GameObject tmpObstaclePrefab = GetObstaclePrefab(p_type);
			
			// Spawn the obstacle.
			GameObject tmpInst = PoolManager.SpawnObject(tmpObstaclePrefab);

			CurveObject tmpCurveObject = tmpInst.GetComponent<CurveObject>();

			// Prefabs without a CurveObject are spawned but never placed on the curve.
			if (tmpCurveObject != null)
				tmpCurveObject.SetIndex(p_index, p_indexBlock, p_percent, m_controller, tmpOutPos);
		}

		// Method to return the prefab depending of an index.
		GameObject GetObstaclePrefab(ObstacleType p_type)
		{
			// All types other than zero obstacles.
			GameObject tmpOut = m_obstacles[(int)p_type - 1];

			return tmpOut;
		}
	}
