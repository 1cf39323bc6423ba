/*
 * Parses colour names from the command line, writes them to every light the library reports, then
 * prints each light's identity strings and its three stored colours as read back.
 */
using System;
using System.Text;
using static FenveZo.ObsalinSLKv2Lib;

// Sets shown, volatile RAM and NVRAM colours: red cyan blue
var colors = new LED_LIGHT_COLOR[args.Length];
for (int i = 0; i < args.Length; i++)
{
    // Adding the prefix and ignoring case lets an argument such as cyan match LED_LIGHT_CYAN; any
    // unmatched name exits with code 1 before any light is opened.
    if (!Enum.TryParse("LED_LIGHT_" + args[i], true, out colors[i]))
    {
        Console.Error.WriteLine($"Unknown colour: {args[i]}");
        return 1;
    }
}
Func<IntPtr, LED_LIGHT_COLOR, int>[] setters = { ObsalinSLKv2_SetLightColor, ObsalinSLKv2_SetColorToVolatileRAM, ObsalinSLKv2_SetColorToNVRAM };
var text = new StringBuilder(256);
ObsalinSLKv2_GetLibraryVersion(text);
Console.WriteLine($"Library version: {text}");
for (uint index = 0; index < ObsalinSLKv2_GetDeviceCount(); index++)
{
    IntPtr handle = ObsalinSLKv2_OpenDevice(index);
    // Argument position picks the store: the first goes to the shown colour, the second to
    // volatile RAM, the third to NVRAM; arguments past three are ignored.
    for (int i = 0; i < Math.Min(colors.Length, setters.Length); i++)
        setters[i](handle, colors[i]);
    // Every read reuses the one buffer, so each string is copied out before the next call fills
    // it.
    string Read(Func<IntPtr, StringBuilder, int> get)
    {
        get(handle, text);
        return text.ToString();
    }
    int vid = 0, pid = 0;
    ObsalinSLKv2_GetVidPid(handle, ref vid, ref pid);
    Console.WriteLine($"Light {index}: VID {vid:X4}, PID {pid:X4}, {Read(ObsalinSLKv2_GetProductString)} by {Read(ObsalinSLKv2_GetManufacturerString)}, serial {Read(ObsalinSLKv2_GetSerialNumber)}, USB port {Read(ObsalinSLKv2_GetUSBPortLocation)}");
    LED_LIGHT_COLOR shown = 0, ram = 0, nvram = 0;
    ObsalinSLKv2_GetLightColor(handle, ref shown);
    ObsalinSLKv2_GetColorFromVolatileRAM(handle, ref ram);
    ObsalinSLKv2_GetColorFromNVRAM(handle, ref nvram);
    Console.WriteLine($"  shown {shown}, volatile RAM {ram}, NVRAM {nvram}");
    ObsalinSLKv2_CloseDevice(handle);
}
return 0;
