/*
 * Subclass of NPDisabledFeatureDemo that adds no members of its own.
 */
using UnityEngine;

using VoxelBusters.NativePlugins;

namespace VoxelBusters.NativePlugins.Demo
{
	public class BillingDemo : NPDisabledFeatureDemo 
	{
		#region Properties
		
        #endregion
	}
}
