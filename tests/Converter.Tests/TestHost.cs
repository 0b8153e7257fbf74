using System;
using System.Collections.Generic;
using System.IO;
using Converter;
using TormeraComponents.MM;

internal static unsafe class TestHost
{
	internal static readonly MusicOrganizer Organizer = new MusicOrganizer();

	internal static ConverterBusinessLogic Start()
	{
		MMHolder.MusicOrganizer = Organizer;
		ConverterBusinessLogic logic = new ConverterBusinessLogic();
		logic.Init(TormeraHost.CreateManager(), TormeraHost.CreateFeatures(), TormeraHost.CreatePostProcessor());
		return logic;
	}

	internal static ITotalConversionProgressListener* LastSessionListener()
	{
		int[] listeners = Module1.listenersOf((int*)((byte*)Module1.getConversionProgressReporter() + 60));
		return (ITotalConversionProgressListener*)listeners[listeners.Length - 1];
	}

	internal static string Wav(int seconds)
	{
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav");
		using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
		{
			writer.Write(new[] { 'R', 'I', 'F', 'F' });
			writer.Write(36 + seconds * 8000);
			writer.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
			writer.Write(16);
			writer.Write((short)1);
			writer.Write((short)1);
			writer.Write(8000);
			writer.Write(8000);
			writer.Write((short)1);
			writer.Write((short)8);
			writer.Write(new[] { 'd', 'a', 't', 'a' });
			writer.Write(seconds * 8000);
			writer.Write(new byte[seconds * 8000]);
		}
		return path;
	}

	internal static string Mp4(int seconds)
	{
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mp4");
		byte[] box = new byte[28];
		for (int i = 0; i < 4; i++)
		{
			box[i] = (byte)"mvhd"[i];
		}
		box[19] = 1;
		box[23] = (byte)seconds;
		File.WriteAllBytes(path, box);
		return path;
	}

	internal static void Convert(params string[] paths)
	{
		ConversionEngine.AddFiles(paths);
		try
		{
			ConversionEngine.Convert();
		}
		finally
		{
			ConversionEngine.Clear();
		}
	}

	internal static void Add<T>(List<T> list, T value)
	{
		lock (list)
		{
			list.Add(value);
		}
	}
}
