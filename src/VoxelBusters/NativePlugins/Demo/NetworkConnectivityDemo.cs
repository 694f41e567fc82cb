/*
 * Extends NPDisabledFeatureDemo with an empty Properties region and no members.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class NetworkConnectivityDemo : NPDisabledFeatureDemo 
	{
		#region Properties

		#endregion
	}
}
