/*
 * Times invoking the same delegate through a FastAccessArray and through a SimpleEventList. Awake
 * fills both with length entries of Write. Walk invokes every entry of each container under its
 * own stopwatch measurement, then logs the counter that Write raises, so the calls have a visible
 * effect. Walk relies on Create having run.
 */
using System;

using UnityEngine;

using meldefen;

public class TEST_FastAccessArray : MonoBehaviour
{
	public int length = 10000;

	FastAccessArray<System.Action> faa;

	SimpleEventList<Action> evlist;

	int meaninglessValue;

	private void Awake()
	{
		Create();
	}

	void Create()
	{
		faa = new FastAccessArray<System.Action>(length);

		evlist = new SimpleEventList<System.Action>(length);

		// The index Add reports is not kept.
		int tempIdx;
		for (int i = 0; i < length; i++)
		{
			var test = new TestClass();
			test.val = UnityEngine.Random.Range(0, 6);

			faa.Add(Write, out tempIdx);
			evlist.Add(Write);
		}
	}

	void Walk()
	{
		DebugStopwatch stopwatch = new DebugStopwatch("", DebugStopwatch.StopwatchMode.STARTSTOP);

		stopwatch.StartMeasure("FAA");
		for (int i = 0; i < length; i++)
		{
			faa[i].Invoke();
		}
		stopwatch.StopAndReport();

		stopwatch.StartMeasure("EvList");

		for (int i = 0; i < length; i++)
		{
			evlist[i].Invoke();
		}
		stopwatch.StopAndReport();

		// Logging happens after both measurements, so it is not timed; with length 10000, one Walk
		// leaves the counter at 20000.
		Read();
	}

	void Write()
	{
		meaninglessValue++;
	}

	void Read()
	{
		Debug.Log(meaninglessValue);
	}

	class TestClass
	{
		public int val;
	}
}
