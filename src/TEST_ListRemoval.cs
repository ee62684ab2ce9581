/*
 * Times four ways to remove the same items: List.IndexOf lookups, List.Remove by item,
 * List.RemoveAt by index on a copy, and HashSet.Remove. Create fills a list and a hash set with
 * length objects and marks every removenth one, by item and by index. Walk runs each pass under
 * its own stopwatch measurement, then logs the last IndexOf result so the lookups have an
 * observable use.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

using meldefen;

public class TEST_ListRemoval : MonoBehaviour
{
	public int length = 10000;

	public int removeCount = 100;

	List<TestClass> list;

	HashSet<TestClass> hashSet;

	List<TestClass> itemsToRemove;

	List<int> indicesToRemove;

	int meaninglessValue;

	private void Awake()
	{
		Create();
	}

	void Create()
	{
		list = new List<TestClass>(length);

		hashSet = new HashSet<TestClass>(length);

		itemsToRemove = new List<TestClass>();

		indicesToRemove = new List<int>();

		// Length 10000 and removeCount 100 give 100, marking indices 0, 100, up to 9900. Max keeps
		// the step at least 1 when removeCount exceeds length, so 50 items with removeCount 100
		// mark every item.
		var removenth = Mathf.Max(1, Mathf.FloorToInt((float)length / removeCount));
		for (int i = 0; i < length; i++)
		{
			var test = new TestClass();
			test.val = UnityEngine.Random.Range(0, 10);
			list.Add(test);
			hashSet.Add(test);

			if (i % removenth == 0)
			{
				indicesToRemove.Add(i);
				itemsToRemove.Add(test);
			}
		}
	}

	/// <summary>
	/// List.Remove and HashSet use default equality, which is reference equality for this class, so
	/// CompareTo plays no part in these removals.
	/// </summary>
	class TestClass : IComparable<TestClass>
	{
		public int val;

		public int CompareTo(TestClass obj)
		{
			if (this.val == obj.val)
			{
				return 0;
			}
			else if (this.val <= obj.val)
			{
				return -1;
			}

			return 1;
		}
	}

	void Walk()
	{
		DebugStopwatch stopwatch = new DebugStopwatch("", DebugStopwatch.StopwatchMode.STARTSTOP);

		// The copy is taken before any removal, so the stored indices still match listB.
		var listB = list.ToList();

		stopwatch.StartMeasure("List - IndexOf");
		for (int i = 0; i < itemsToRemove.Count; i++)
		{
			meaninglessValue = list.IndexOf(itemsToRemove[i]);
		}
		stopwatch.StopAndReport();

		stopwatch.StartMeasure("List - Remove");
		for (int i = 0; i < itemsToRemove.Count; i++)
		{
			list.Remove(itemsToRemove[i]);
		}
		stopwatch.StopAndReport();

		stopwatch.StartMeasure("List - RemoveAt");
		// Removing from the back keeps the remaining indices valid; removing index 0 first would
		// move the item at 100 to 99.
		for (int i = (indicesToRemove.Count - 1); i >= 0; i--)
		{
			listB.RemoveAt(indicesToRemove[i]);
		}
		stopwatch.StopAndReport();

		stopwatch.StartMeasure("HashSet - Remove");
		for (int i = 0; i < itemsToRemove.Count; i++)
		{
			hashSet.Remove(itemsToRemove[i]);
		}
		stopwatch.StopAndReport();

		Read();
	}

	void Read()
	{
		Debug.Log(meaninglessValue);
	}
}
