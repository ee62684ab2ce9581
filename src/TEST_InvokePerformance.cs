/*
 * Compares calling DoStuff through a SimpleEventList's Invoke with calling it directly in a list
 * loop. Awake creates count Callable objects and adds each to the list and its DoStuff to the
 * event list, so both paths reach the same objects. Each Update runs the event list's Invoke and
 * then the direct loop.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using meldefen;

using Unity.Profiling;

public class TEST_InvokePerformance : MonoBehaviour
{
	public int count = 10000;

	public SimpleEventList<Action> eventList;
	public List<Callable> regularList;

    private void Awake()
    {
        regularList = new List<Callable>();
        eventList = new SimpleEventList<System.Action>();

        for (int i = 0; i < count; i++)
        {
        	var callable = new Callable();
        	regularList.Add(callable);
			eventList.Add(callable.DoStuff);
        }
    }

    protected readonly static ProfilerMarker eventMarker = new ProfilerMarker("TEST_InvokePerformance.InvokeCall");
    protected readonly static ProfilerMarker listMarker = new ProfilerMarker("TEST_InvokePerformance.FunctionCall");

    private void Update()
    {
    	eventList.Invoke();

        for (int i = 0; i < regularList.Count; i++)
        {
        	regularList[i].DoStuff();
        }
    }

    /// <summary>
    /// Counts its own DoStuff calls; Report logs the count.
    /// </summary>
    public class Callable
    {
    	int callCounter;

		public void DoStuff()
    	{
    		callCounter++;
    	}

    	public void Report()
    	{
    		Debug.Log(callCounter);
    	}
    }
}
