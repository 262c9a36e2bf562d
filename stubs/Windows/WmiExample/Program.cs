// Example for Garranix.Classes.WMI, which nothing in the suite calls: prints what its
// wrappers read. On Linux it runs on the System.Management stand-in in stubs/Windows.
using System;
using Garranix.Classes.WMI;

internal static class Program
{
    private static void Main()
    {
        foreach (var cs in Win32_ComputerSystem.Get())
            Console.WriteLine("ComputerSystem: {0} ({1}), {2} processor(s), {3} logical, {4} bytes, {5}, {6}",
                              cs.Name, cs.Domain, cs.NumberOfProcessors, cs.NumberOfLogicalProcessors, cs.TotalPhysicalMemory, cs.SystemType, cs.UserName);
        foreach (var cpu in Win32_Processor.Get())
            Console.WriteLine("Processor {0}: {1} {2}, {3} cores, {4} logical, {5} MHz, L2 {6} KB, L3 {7} KB, {8}-bit",
                              cpu.DeviceID, cpu.Manufacturer, cpu.Name, cpu.NumberOfCores, cpu.NumberOfLogicalProcessors, cpu.MaxClockSpeed, cpu.L2CacheSize, cpu.L3CacheSize, cpu.AddressWidth);
        foreach (var mem in Win32_PhysicalMemory.Get())
            Console.WriteLine("PhysicalMemory {0}: {1} bytes in {2}", mem.Tag, mem.Capacity, mem.DeviceLocator);
        foreach (var cd in Win32_CDROMDrive.Get())
            Console.WriteLine("CDROMDrive {0}: {1} {2}, media loaded: {3}", cd.Drive, cd.Manufacturer, cd.Name, cd.MediaLoaded);
        foreach (var video in Win32_VideoController.Get())
            Console.WriteLine("VideoController {0}: {1} {2} {3}x{4}", video.DeviceID, video.Name, video.PNPDeviceID, video.CurrentHorizontalResolution, video.CurrentVerticalResolution);
        foreach (var ts in Win32_TerminalServiceSetting.Get())
            Console.WriteLine("TerminalServiceSetting {0}: mode {1}, licensing {2} ({3}), AllowTSConnections {4}",
                              ts.ServerName, ts.TerminalServerMode, ts.LicensingType, ts.LicensingName, ts.AllowTSConnections);
    }
}
