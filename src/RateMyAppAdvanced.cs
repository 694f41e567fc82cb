using UnityEngine;

using VoxelBusters.NativePlugins;

public class RateMyAppAdvanced : MonoBehaviour, IRateMyAppDelegate {

	// Awake is called when the script instance is being loaded.
	void Awake ()
	{
		// Assign delegate
		NPBinding.Utility.RateMyApp.Delegate	= this;
	}

	#region IRateMyAppDelegate implementation

    public bool CanShowRateMyAppDialog()
	{
        return true;
	}

	public void OnBeforeShowingRateMyAppDialog()
	{
		// Localise message.
		NPSettings.Utility.RateMyApp.Message	= "My own localised message";
	}

	#endregion
}
