using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    private static int* optionGroups;

    internal const int MaxAllowedSimultaneousEncodings = 4;

    internal static int* OptionGroups()
    {
        if (optionGroups == null)
        {
            optionGroups = (int*)@new(24u);
        }
        return optionGroups;
    }

    internal static CConvertFilesConfig* property_CppCConvertFilesConfig_Instance()
    {
        return (CConvertFilesConfig*)OptionGroups();
    }

    internal static CFileOutputOptions* property_CppCFileOutputOptions_FileOutputOptions()
    {
        return (CFileOutputOptions*)((byte*)OptionGroups() + 12);
    }

    internal static CPostProcessingConfig* getPostProcessingConfig()
    {
        return (CPostProcessingConfig*)((byte*)OptionGroups() + 20);
    }

    internal static bool ReadOption(void* group, string key, int defaultValue)
    {
        return rsConfigRead((RSConfig*)*(int*)group, key, defaultValue) != 0;
    }

    internal static void WriteOption(void* group, string key, bool value)
    {
        rsConfigWrite((RSConfig*)*(int*)group, key, value ? 1 : 0);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool property_CppCConvertFilesConfigImpl_ShutdownPcWhenFinished(CConvertFilesConfig* f)
    {
        return ReadOption(f, "ShutdownPcWhenFinished", 0);
    }

    internal static void property_CppCConvertFilesConfigImpl_ShutdownPcWhenFinished(CConvertFilesConfig* f, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        WriteOption(f, "ShutdownPcWhenFinished", value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool property_CppCConvertFilesConfigImpl_VideoAsAudio(CConvertFilesConfig* f)
    {
        return ReadOption(f, "VideoAsAudio", 0);
    }

    internal static void property_CppCConvertFilesConfigImpl_VideoAsAudio(CConvertFilesConfig* f, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        WriteOption(f, "VideoAsAudio", value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool property_CppCConvertFilesConfigImpl_UseGPUEncoding(CConvertFilesConfig* f)
    {
        return ReadOption(f, "UseGPUEncoding", 0);
    }

    internal static void property_CppCConvertFilesConfigImpl_UseGPUEncoding(CConvertFilesConfig* f, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        WriteOption(f, "UseGPUEncoding", value);
    }

    internal static void property_CppCConvertFilesConfigImpl_ProtectedVideoPlayer(CConvertFilesConfig* f, [MarshalAs(UnmanagedType.U1)] bool isProtectedPlayer)
    {
        WriteOption(f, "ProtectedVideoPlayer", isProtectedPlayer);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool property_CppPcastOptions_SearchCoverId3TagsAndLyrics()
    {
        return ReadOption((byte*)OptionGroups() + 4, "SearchCoverId3TagsAndLyrics", 0);
    }

    internal static void property_CppPcastOptions_SearchCoverId3TagsAndLyrics([MarshalAs(UnmanagedType.U1)] bool value)
    {
        WriteOption(((byte*)OptionGroups() + 4), "SearchCoverId3TagsAndLyrics", value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool property_CppCAudioOptions_IsPerfectAudio()
    {
        return ReadOption((byte*)OptionGroups() + 8, "IsPerfectAudio", 0);
    }

    internal static void property_CppCAudioOptions_IsPerfectAudio([MarshalAs(UnmanagedType.U1)] bool value)
    {
        WriteOption(((byte*)OptionGroups() + 8), "IsPerfectAudio", value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool property_CppCFileOutputOptions_IsSaveToOriginalFolder(CFileOutputOptions* f)
    {
        return ReadOption(f, "IsSaveToOriginalFolder", 0);
    }

    internal static void property_CppCFileOutputOptions_IsSaveToOriginalFolder(CFileOutputOptions* f, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        WriteOption(f, "IsSaveToOriginalFolder", value);
    }

    internal static uint property_CppCBackgroundThreads_ThreadCount(CFileOutputOptions* f)
    {
        return (uint)rsConfigRead((RSConfig*)*(int*)((byte*)f + 4), "ThreadCount", 1);
    }

    internal static void property_CppCBackgroundThreads_ThreadCount(CFileOutputOptions* f, uint value)
    {
        rsConfigWrite((RSConfig*)*(int*)((byte*)f + 4), "ThreadCount", (int)value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isPostProcessingBusy(CPostProcessingConfig* f)
    {
        return ReadOption(f, "PostProcessingBusy", 0);
    }

    internal static void bindConvertFilesConfig(RSConfig* pConfig)
    {
        *(int*)property_CppCConvertFilesConfig_Instance() = (int)pConfig;
    }

    internal static void bindPcastOptions(RSConfig* pConfig, [MarshalAs(UnmanagedType.U1)] bool readOnly)
    {
        *(int*)((byte*)OptionGroups() + 4) = (int)pConfig;
    }

    internal static void bindAudioOptions(RSConfig* pConfig)
    {
        *(int*)((byte*)OptionGroups() + 8) = (int)pConfig;
    }

    internal static void bindFileOutputOptions(RSConfig* pConfig)
    {
        *(int*)property_CppCFileOutputOptions_FileOutputOptions() = (int)pConfig;
    }

    internal static void bindBackgroundThreads(RSConfig* pConfig)
    {
        *(int*)((byte*)property_CppCFileOutputOptions_FileOutputOptions() + 4) = (int)pConfig;
    }

    internal static void bindPostProcessingConfig(RSConfig* pConfig)
    {
        *(int*)getPostProcessingConfig() = (int)pConfig;
    }

    internal static void ddh(RSConfig* pConfig)
    {
    }
}
