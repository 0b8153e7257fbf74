using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Converter;
using TormeraComponents.MM;

internal static unsafe class Program
{
	private static readonly object consoleLock = new object();

	private static void Print(string name, object[] args)
	{
		string text = string.Join(" ", args.Select(Format));
		lock (consoleLock)
		{
			Console.WriteLine(name + (text.Length > 0 ? " " + text : ""));
		}
	}

	private static string Format(object value)
	{
		if (value == null || value is IntPtr)
		{
			return value == null ? "null" : "buffer";
		}
		if (value.GetType().IsEnum || value.GetType().Namespace.StartsWith("System"))
		{
			return value.ToString();
		}
		IEnumerable<string> members = value.GetType().GetFields().Select(f => f.Name + "=" + f.GetValue(value))
			.Concat(value.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(value)));
		return "{" + string.Join(" ", members) + "}";
	}

	private static void SubscribeAll(object hub)
	{
		MethodInfo print = typeof(Program).GetMethod(nameof(Print), BindingFlags.NonPublic | BindingFlags.Static);
		foreach (EventInfo info in hub.GetType().GetEvents())
		{
			ParameterExpression[] parameters = info.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
			Expression call = Expression.Call(print, Expression.Constant(info.Name), Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object)))));
			info.AddEventHandler(hub, Expression.Lambda(info.EventHandlerType, call, parameters).Compile());
		}
	}

	private static void PrintOptions(ConverterServiceConfig config)
	{
		Print("Options", config.GetType().GetProperties().Where(p => p.CanRead).Select(p => (object)(p.Name + "=" + Format(p.GetValue(config)))).ToArray());
	}

	private static bool SetOption(ConverterServiceConfig config, string assignment)
	{
		string[] parts = assignment.Split(new[] { '=' }, 2);
		PropertyInfo property = config.GetType().GetProperty(parts[0]);
		if (parts.Length < 2 || property == null)
		{
			Console.Error.WriteLine("Unknown option assignment: " + assignment);
			return false;
		}
		Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
		object value = parts[1] == "null" ? null : type.IsEnum ? Enum.Parse(type, parts[1]) : System.Convert.ChangeType(parts[1], type);
		property.SetValue(config, value);
		return true;
	}

	private static int Main(string[] args)
	{
		MusicOrganizer organizer = new MusicOrganizer();
		organizer.TormeraSessionEnded += sessionId => Print("MusicOrganizer.EndTormeraSession", new object[] { sessionId });
		MMHolder.MusicOrganizer = organizer;
		ConversionEngine.NestedConvertSessionStarted += sessionId => Print("NestedConvertSessionStarted", new object[] { sessionId });
		ConversionEngine.NestedConvertSessionEnded += () => Print("NestedConvertSessionEnded", new object[0]);

		ITormeraManager* manager = TormeraHost.CreateManager();
		new ConverterServiceEnvironment().Init(manager);
		ConverterBusinessLogic logic = new ConverterBusinessLogic();
		foreach (object hub in new object[] { logic, logic.GetConfig(), logic.GetTrackCollection(), logic.GetTrackConversionProgress(), logic.GetTrackConversionPreview(), logic.GetVcdw() })
		{
			SubscribeAll(hub);
		}
		if (!logic.Init(manager, TormeraHost.CreateFeatures(), TormeraHost.CreatePostProcessor()))
		{
			Console.Error.WriteLine("The converter could not be initialized");
			return 1;
		}

		List<string> files = new List<string>();
		List<string> sets = new List<string>();
		List<string> removals = new List<string>();
		bool clear = false, vcd = false, dvd = false;
		for (int i = 0; i < args.Length; i++)
		{
			if ((args[i] == "--set" || args[i] == "--remove") && i + 1 == args.Length)
			{
				Console.Error.WriteLine(args[i] + " needs a value");
				return 2;
			}
			switch (args[i])
			{
				case "--set": sets.Add(args[++i]); break;
				case "--remove": removals.Add(args[++i]); break;
				case "--clear": clear = true; break;
				case "--vcd": vcd = true; break;
				case "--dvd": dvd = true; break;
				default: files.Add(args[i]); break;
			}
		}

		ConverterServiceConfig config = logic.GetConfig();
		PrintOptions(config);
		if (!sets.All(assignment => SetOption(config, assignment)))
		{
			return 2;
		}
		PrintOptions(config);

		if (files.Count > 0)
		{
			ConversionEngine.AddFiles(files.ToArray());
			if (vcd)
			{
				ConversionEngine.BurnVcd();
			}
			else
			{
				ConversionEngine.Convert();
			}
		}
		if (dvd)
		{
			ConversionEngine.BackupDvd((page, ratio) => Print("DvdBackup", new object[] { "page=" + page, "progress=" + ratio }));
		}
		removals.ForEach(ConversionEngine.RemoveFile);
		if (clear)
		{
			ConversionEngine.Clear();
		}
		return 0;
	}
}
