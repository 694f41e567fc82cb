/*
 * Declares only fields for a contacts demo: contact records, pictures, a scroll view, a 150 row
 * height and a 50 contact limit.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class AddressBookDemo : NPDisabledFeatureDemo 
	{
		#region Properties

		private float m_eachColumnWidth;
        private AddressBookContact[] m_contactsInfo;
		private Texture[] m_contactPictures;
        private GUIScrollView m_contactsScrollView;

        private float m_eachRowHeight = 150f;

        private int m_maxContactsToRender = 50;

		#endregion
	}
}
