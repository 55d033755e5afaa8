// Stand-in for the handheld's hardware id library: gives a stable id of this machine.
using System;
using System.IO;

namespace DeviceID
{
    public static class DeviceID
    {
        public static string GetDeviceID()
        {
            const string machineId = "/etc/machine-id";
            if (File.Exists(machineId))
                return File.ReadAllText(machineId).Trim();
            return Environment.MachineName;
        }
    }
}
