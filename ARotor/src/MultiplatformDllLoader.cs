/*
 * Loads a native library from an x64 or x86 subfolder beside this assembly, chosen by the process
 * bitness, through kernel32 LoadLibrary.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ARotor
{
    public static class MultiplatformDllLoader
    {
        [DllImport("kernel32.dll", EntryPoint = "SetDllDirectory", CharSet = CharSet.Auto)]
        private static extern void SetDllDirectory(string lpPathName);

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto)]
        private static extern IntPtr LoadLibrary(string lpFileName);

        public static void InitializeUnmanagedLibrary(string filename)
        {
            LoadLibrary(CurrentPath + ArchSpecificPath + filename);
        }

        /// <summary>
        /// CodeBase is a file URI, and unescaping its AbsolutePath turns escapes such as "%20" back
        /// into spaces.
        /// </summary>
        private static readonly string CurrentPath = Uri.UnescapeDataString(
            new Uri(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase)).AbsolutePath);

        private static readonly string ArchSpecificPath = Environment.Is64BitProcess ? "/x64/" : "/x86/";
    }
}
