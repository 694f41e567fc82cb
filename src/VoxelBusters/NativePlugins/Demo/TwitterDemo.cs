/*
 * Declares inspector-editable share content: an image, a default message and a default URL, with
 * no methods of its own.
 */
using UnityEngine;

using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class TwitterDemo : NPDisabledFeatureDemo 
	{
		#region Properties

		[SerializeField]
		private Texture2D m_shareImage;

		[SerializeField]
		private string m_shareMessage		 = "this is what I wanted to share";

		[SerializeField]
		private string m_shareURL			 = "http://www.voxelbusters.com";

		#endregion
	}
}
