/*
 * Times reading one field from every element of a List by index, a Dictionary, and a HashSet, all
 * filled in Awake with the same length objects. Walk adds val from each collection into
 * meaninglessValue and logs it, so the reads have an observable result.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using meldefen;

public class TEST_ListVsDictWalk : MonoBehaviour
{
	public int length = 10000;

	List<TestClass> list;

	Dictionary<Guid, TestClass> dictionary;

	HashSet<TestClass> hashSet;

	int meaninglessValue;

	private void Awake()
	{
		Create();
	}

	void Create()
	{
		list = new List<TestClass>(length);

		dictionary = new Dictionary<Guid, TestClass>(length);

		hashSet = new HashSet<TestClass>(length);

		for (int i = 0; i < length; i++)
		{
			var test = new TestClass();
			// Random.Range with ints excludes the maximum, so val is 0 to 5.
			test.val = UnityEngine.Random.Range(0, 6);
			list.Add(test);
			// Fresh Guids only serve as distinct keys.
			dictionary.Add(Guid.NewGuid(), test);
			hashSet.Add(test);
		}
	}

	class TestClass
	{
		public int val;
	}

	void Walk()
	{
		DebugStopwatch stopwatch = new DebugStopwatch("", DebugStopwatch.StopwatchMode.STARTSTOP);

		stopwatch.StartMeasure("List");
		for (int i = 0; i < length; i++)
		{
			// meaninglessValue is never reset, so repeated Walks keep accumulating.
			meaninglessValue += list[i].val;
		}
		stopwatch.StopAndReport();

		stopwatch.StartMeasure("Dictionary");
		foreach (var item in dictionary)
		{
			meaninglessValue += item.Value.val;
		}
		stopwatch.StopAndReport();

		stopwatch.StartMeasure("HashSet");
		foreach (var item in hashSet)
		{
			meaninglessValue += item.val;
		}
		stopwatch.StopAndReport();

		Read();
	}

	void Read()
	{
		Debug.Log(meaninglessValue);
	}
}
