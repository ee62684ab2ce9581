/*
 * Times count calls to a non-virtual method against count calls to a virtual one, both appending
 * an identity matrix to their own list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TEST_VirtualCallPerformance : MonoBehaviour
{
    public int count = 10000;

    void Run()
    {
        // Capacity equals the number of adds, so neither list reallocates during timing.
        List<Matrix4x4> matrices1 = new List<Matrix4x4>(count);
        List<Matrix4x4> matrices2 = new List<Matrix4x4>(count);

        DebugStopwatch watch = new DebugStopwatch("", DebugStopwatch.StopwatchMode.ManualOnly);

        watch.StartMeasure("Direct Call");

        for (int i = 0; i < count; i++)
        {
            Add(matrices1);
        }

        watch.StopAndReport();

        watch.StartMeasure("Virtual Call");

        for (int i = 0; i < count; i++)
        {
            AddVirtual(matrices2);
        }
        watch.StopAndReport();
    }

    void Add(List<Matrix4x4> list)
    {

        list.Add(Matrix4x4.identity);
    }

    protected virtual void AddVirtual(List<Matrix4x4> list)
    {
        list.Add(Matrix4x4.identity);

    }
}
