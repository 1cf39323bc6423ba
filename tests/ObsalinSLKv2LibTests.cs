/*
 * Checks the wrapper against a stub set of lights: the library version, the device count and index
 * range, a repeated close, the identity strings, and a write-then-read round trip for each of the
 * three colour stores.
 */
using System;
using System.Text;
using Xunit;
using static FenveZo.ObsalinSLKv2Lib;

namespace FenveZo.Tests;

public class ObsalinSLKv2LibTests
{
    /// <summary>
    /// Func cannot declare a ref parameter, so this delegate lets SetAndRead take getters that
    /// return the colour by reference.
    /// </summary>
    private delegate int ColorGetter(IntPtr handle, ref LED_LIGHT_COLOR color);

    /// <summary>
    /// xUnit creates a new instance for each test, so every test opens device index 1 afresh.
    /// </summary>
    private readonly IntPtr handle = ObsalinSLKv2_OpenDevice(1);

    private string Text(Func<IntPtr, StringBuilder, int> get)
    {
        var text = new StringBuilder(256);
        get(handle, text);
        return text.ToString();
    }

    /// <summary>
    /// Writes the expected colour through set, reads the same store back through get into a zeroed
    /// local, and asserts the two match.
    /// </summary>
    private void SetAndRead(Func<IntPtr, LED_LIGHT_COLOR, int> set, ColorGetter get, LED_LIGHT_COLOR expected)
    {
        LED_LIGHT_COLOR color = 0;
        set(handle, expected);
        get(handle, ref color);
        Assert.Equal(expected, color);
    }

    [Fact]
    public void ReadsLibraryVersion() => Assert.Equal("2.0.0-stub", Text((_, text) => ObsalinSLKv2_GetLibraryVersion(text)));

    [Fact]
    public void CountsOpensAndClosesLights()
    {
        Assert.Equal(2, ObsalinSLKv2_GetDeviceCount());
        // With a count of two, the valid indices are 0 and 1, so index 2 must yield a zero handle.
        Assert.Equal(IntPtr.Zero, ObsalinSLKv2_OpenDevice(2));
        Assert.Equal(0, ObsalinSLKv2_CloseDevice(handle));
        // A second close of the same handle must report a nonzero result.
        Assert.NotEqual(0, ObsalinSLKv2_CloseDevice(handle));
    }

    [Fact]
    public void ReadsIdentity()
    {
        int vid = 0, pid = 0;
        ObsalinSLKv2_GetVidPid(handle, ref vid, ref pid);
        Assert.Equal((0x2E8A, 0x0102), (vid, pid));
        Assert.Equal("SLK v2 Mini", Text(ObsalinSLKv2_GetProductString));
        Assert.Equal("Obsalin", Text(ObsalinSLKv2_GetManufacturerString));
        Assert.Equal("SLK2-0002", Text(ObsalinSLKv2_GetSerialNumber));
        Assert.Equal("1-1.3", Text(ObsalinSLKv2_GetUSBPortLocation));
    }

    [Fact]
    public void SetsAndReadsShownColor() => SetAndRead(ObsalinSLKv2_SetLightColor, ObsalinSLKv2_GetLightColor, LED_LIGHT_COLOR.LED_LIGHT_RED);

    [Fact]
    public void SetsAndReadsVolatileRAMColor() => SetAndRead(ObsalinSLKv2_SetColorToVolatileRAM, ObsalinSLKv2_GetColorFromVolatileRAM, LED_LIGHT_COLOR.LED_LIGHT_CYAN);

    [Fact]
    public void SetsAndReadsNVRAMColor() => SetAndRead(ObsalinSLKv2_SetColorToNVRAM, ObsalinSLKv2_GetColorFromNVRAM, LED_LIGHT_COLOR.LED_LIGHT_BLUE);
}
