// Stands in for the cloud-save service. There is no cloud here: whoever waits for the cloud data
// is told at once that it could not be loaded, so the game falls back to its local save.
using System;

public class CloudSaveManager : ICloudSave<SavedProperties>
{
	public event Action<LoadMessages> onCloudLoadingDone
	{
		add { value (LoadMessages.SAVE_CORRUPTED); }
		remove { }
	}
}
