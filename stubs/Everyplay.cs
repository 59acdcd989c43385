// Stand-in for the Everyplay recording service: the device is always ready and supported, and each
// request prints what it does. Nothing is recorded or shared. Not the real service.
using System;

public static class Everyplay {

	/// <summary>A new handler is called at once with true: the device is ready.</summary>
	public static event Action<bool> ReadyForRecording {
		add { value(true); }
		remove { }
	}

	public static bool IsRecordingSupported () {
		return true;
	}

	public static void StartRecording () {
		Console.WriteLine("[everyplay] recording started");
	}

	public static void StopRecording () {
		Console.WriteLine("[everyplay] recording stopped");
	}

	public static void SetMetadata (string key, object value) {
		Console.WriteLine("[everyplay] metadata " + key + " = " + value);
	}

	public static void ShowSharingModal () {
		Console.WriteLine("[everyplay] sharing offered");
	}
}
