using UnityEngine;

public static class DeviceChecking
{
	// High quality needs at least this much video memory (MB).
	private const int highQualityMemory = 256;

	public static bool GPUCapability ()
	{
		return SystemInfo.graphicsMemorySize >= highQualityMemory;
	}
}
