using System;

public interface ICloudSave<T>
{
	//raised when the cloud data has been loaded, or failed to load
	event Action<LoadMessages> onCloudLoadingDone;
}
