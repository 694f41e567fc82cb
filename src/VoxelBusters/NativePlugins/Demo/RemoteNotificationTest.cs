/*
 * Declares just one serialized NotificationType field, shown in the inspector as a flag mask
 * through EnumMaskField.
 */
using UnityEngine;

using VoxelBusters.NativePlugins.Internal;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class RemoteNotificationTest : NPDisabledFeatureDemo 
	{
		#region Properties

		[SerializeField, EnumMaskField(typeof(NotificationType))]
		private NotificationType m_notificationType;

		#endregion

	}
}
