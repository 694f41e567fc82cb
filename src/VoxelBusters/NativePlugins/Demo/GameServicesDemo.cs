/*
 * Declares fields for a leaderboard and achievement demo: a serialized time scope and score limit
 * (20), plus current selections.
 */
using UnityEngine;
using VoxelBusters.NativePlugins.Internal;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class GameServicesDemo : NPDisabledFeatureDemo 
	{
		#region Properties

		[SerializeField, Header("Leaderboard Properties")]
		private eLeaderboardTimeScope m_timeScope;

		[SerializeField]
        private int m_maxScoreResults									 = 20;

		private Leaderboard m_curLeaderboard;
		private string m_curLeaderboardGID								 = null;
		/// <summary>
		/// Indices start at -1 and IDs at null; the ID lists start empty rather than null.
		/// </summary>
		private int m_curLeaderboardGIDIndex							 = -1;
		private string[] m_leaderboardGIDList							 = new string[0];

		private string m_curAchievementGID								 = null;
		private int m_curAchievementGIDIndex							 = -1;
		private string[] m_achievementGIDList							 = new string[0];

		#endregion
	}
}
