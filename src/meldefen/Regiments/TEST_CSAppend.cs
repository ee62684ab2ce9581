/*
 * Fills a GPU buffer with random integers, runs the CSMain kernel of the assigned compute shader
 * with an append buffer as output, and reads back both the appended values and their count. The
 * append counter is reset before dispatch and then copied into an indirect-arguments buffer, whose
 * first element becomes bufferCount. A CPU count of inputs above 10 is kept in testCount alongside
 * it. Prepare must run before Test so that the arrays and buffers exist.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System.Linq;
using System;

namespace meldefen.Regiments
{
    public class TEST_CSAppend : MonoBehaviour
    {
        public ComputeShader csScan;
        public int count = 100;
        public int[] inputSequence;
        public int testCount;
        public int[] outputSequence;
        public int bufferCount;

        private ComputeBuffer inputBuffer;
        private ComputeBuffer resultBuffer;
        private ComputeBuffer argBuffer;

        private void Prepare()
        {
            // Release previous buffers
            if (inputBuffer != null) inputBuffer.Release();
            if (resultBuffer != null) resultBuffer.Release();
            if (argBuffer != null) argBuffer.Release();

            // Build input data and buffers
            inputSequence = new int[count];
            outputSequence = new int[count];

            // A stride of 4 bytes holds one 32-bit int per element.
            inputBuffer = new ComputeBuffer(count, 4);
            // The append buffer can hold at most count elements, one per input.
            resultBuffer = new ComputeBuffer(count, 4, ComputeBufferType.Append);
            // Four ints of storage, of which only the first receives the copied counter.
            argBuffer = new ComputeBuffer(4, 4, ComputeBufferType.IndirectArguments);
        }

        private void Test()
        {
            int kernelID = csScan.FindKernel("CSMain");

            // Index 0 is later overwritten by CopyCount and is the only value read back.
            int[] args = new[] { 0, 1, 0, 0 };
            argBuffer.SetData(args);

            // Fill up input data
            for (int ii = 0; ii < count; ii++)
            {
                // Values run from 0 to 19, because integer Random.Range excludes the upper bound.
                inputSequence[ii] = Random.Range(0, 20);
            }

            inputBuffer.SetData(inputSequence);

            for (int ii = 0; ii < count; ii++)
            {
                outputSequence[ii] = 0;
            }

            
            // Zero-out data  
            resultBuffer.SetCounterValue(0);

            // Set data
            csScan.SetInt("_Count", count);
            csScan.SetBuffer(kernelID, "InputBuffer", inputBuffer);
            csScan.SetBuffer(kernelID, "OutputBuffer", resultBuffer);

            // Dispatch
            csScan.GetKernelThreadGroupSizes(kernelID, out uint ts, out uint w, out uint h);
            // One thread group per ts inputs, rounded up. With count 100 and a group size of 64,
            // that is 2 groups.
            csScan.Dispatch(kernelID, Mathf.CeilToInt((float)count / ts), 1, 1);

            // Validate
            testCount = inputSequence.Count(i => i > 10f);

            // Get results
            resultBuffer.GetData(outputSequence);
            // CopyCount writes the append counter into argBuffer at byte offset 0, because GetData
            // on the data does not return the counter.
            ComputeBuffer.CopyCount(resultBuffer, argBuffer, 0);
            argBuffer.GetData(args);
            // Only the first bufferCount entries of outputSequence come from this run's appends.
            bufferCount = args[0];
        }

        private void OnDestroy()
        {
            // Compute buffers hold GPU memory that the garbage collector does not free, so each is
            // released here.
            if (inputBuffer != null) inputBuffer.Release();
            if (resultBuffer != null) resultBuffer.Release();
            if (argBuffer != null) argBuffer.Release();
        }
    }
}
