/*
 * Declares P/Invoke bindings to a native library, with every import using the stdcall convention.
 * A caller gets a handle from ObsalinSLKv2_OpenDevice for a device index, passes it to the query
 * and color functions, and releases it with ObsalinSLKv2_CloseDevice. String results come back by
 * filling a caller-supplied StringBuilder, and scalar results come back through ref parameters.
 * Every function except ObsalinSLKv2_OpenDevice returns an int whose meaning the native side
 * defines.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// This file includes a mapping to native methods exported from unmanaged ObsalinSLKv2Lib.dll.
/// </summary>
namespace FenveZo
{
    class ObsalinSLKv2Lib
    {
        /// <summary>
        /// The name has no directory, so the runtime's normal library search finds the file when
        /// any import is first called.
        /// </summary>
        private const string DllPath = "ObsalinSLKv2Lib.dll";

        /// <summary>
        /// The colors are bit flags over an int, so the mixed colors are unions of the three
        /// primaries: yellow is 0x0080 | 0x0001 = 0x0081, and white is 0x0181. Because the enum is
        /// an int, it marshals as a 32-bit value whether it is passed by value or through ref.
        /// </summary>
        public enum LED_LIGHT_COLOR
        {
            LED_LIGHT_NONE = 0,
            LED_LIGHT_RED = 0x0001,
            LED_LIGHT_GREEN = 0x0080,
            LED_LIGHT_BLUE = 0x0100,
            LED_LIGHT_YELLOW = LED_LIGHT_GREEN | LED_LIGHT_RED,
            LED_LIGHT_CYAN = LED_LIGHT_BLUE | LED_LIGHT_GREEN,
            LED_LIGHT_MAGENTA = LED_LIGHT_BLUE | LED_LIGHT_RED,
            LED_LIGHT_WHITE = LED_LIGHT_BLUE | LED_LIGHT_GREEN | LED_LIGHT_RED,
        }

        /// <summary>
        /// CharSet.Unicode marshals the buffer as UTF-16 text. No length is passed, so the
        /// StringBuilder's Capacity alone sets how large a buffer the native code gets. This holds
        /// for every StringBuilder import below.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_GetLibraryVersion(StringBuilder version);

        [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_GetDeviceCount();

        /// <summary>
        /// The returned IntPtr is the handle that the functions below take as their first argument.
        /// The caller owns it until it is passed to ObsalinSLKv2_CloseDevice.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ObsalinSLKv2_OpenDevice(UInt32 index);

        [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_CloseDevice(IntPtr handle);

        /// <summary>
        /// Both ref ints are passed by pointer, so the native code writes the IDs back into the
        /// caller's variables.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_GetVidPid(IntPtr devHandle, ref int VID, ref int PID);

        [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_GetProductString(IntPtr handle, StringBuilder szProductString);

        [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_GetManufacturerString(IntPtr handle, StringBuilder szManufacturerString);

        [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_GetSerialNumber(IntPtr handle, StringBuilder szSerialNumber);

        [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_GetUSBPortLocation(IntPtr handle, StringBuilder szUSBPortLocation);

        /// <summary>
        /// The ref enum passes a pointer to a 32-bit slot that receives the current color.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_GetLightColor(IntPtr handle, ref LED_LIGHT_COLOR color);

        [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_SetLightColor(IntPtr handle, LED_LIGHT_COLOR color);

        [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_GetColorFromVolatileRAM(IntPtr handle, ref LED_LIGHT_COLOR color);

        [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_SetColorToVolatileRAM(IntPtr handle, LED_LIGHT_COLOR color);

        /// <summary>
        /// This follows the same pattern as the pair above: the getter fills a ref enum, and the
        /// setter takes the color by value.
        /// </summary>
        [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_GetColorFromNVRAM(IntPtr handle, ref LED_LIGHT_COLOR color);

        [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int ObsalinSLKv2_SetColorToNVRAM(IntPtr handle, LED_LIGHT_COLOR color);
    }
}
