using System.Diagnostics;

/// <summary>
/// Times pieces of code and reports each measure to the console.
/// </summary>
public class DebugStopwatch
{
	public enum StopwatchMode
	{
		/// <summary>Timing starts with the stopwatch; each StartMeasure restarts it.</summary>
		STARTSTOP,
		/// <summary>Nothing is timed outside StartMeasure and StopAndReport.</summary>
		ManualOnly,
		/// <summary>As ManualOnly, the report indented one step for each measure still open around it.</summary>
		INDENT_FROM_LAST
	}

	private static int openMeasures;

	private readonly string name;
	private readonly StopwatchMode mode;
	private readonly Stopwatch watch = new Stopwatch();
	private string label = "";
	private int depth;
	private bool measuring;

	public DebugStopwatch(string name, StopwatchMode mode)
	{
		this.name = name;
		this.mode = mode;
		if (mode == StopwatchMode.STARTSTOP) watch.Start();
	}

	public void StartMeasure(string label)
	{
		this.label = label;
		if (!measuring)
		{
			depth = openMeasures++;
			measuring = true;
		}
		watch.Restart();
	}

	public void StopAndReport()
	{
		watch.Stop();
		if (measuring)
		{
			openMeasures--;
			measuring = false;
		}
		string indent = mode == StopwatchMode.INDENT_FROM_LAST ? new string('\t', depth) : "";
		UnityEngine.Debug.Log(indent + name + label + ": " + watch.Elapsed.TotalMilliseconds.ToString("F3", System.Globalization.CultureInfo.InvariantCulture) + " ms");
	}
}
