using UnityEngine;

public static class Util {

    /// <summary>
    /// Recording while playing needs at least 2 GB of memory and two cores.
    /// </summary>
    public static bool IsHighEndDevice() {
        return SystemInfo.systemMemorySize >= 2048 && SystemInfo.processorCount >= 2;
    }
}
