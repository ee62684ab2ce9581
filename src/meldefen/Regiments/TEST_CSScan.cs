/*
 * Runs a three-kernel bucketed scan on the GPU over 100 random 0/1 values and reads the result
 * into outputSequence. Each call to Test rebuilds the input and all buffers and then calls
 * Execute. Execute scans within buckets, runs the bucket-result kernel in a single group, and then
 * adds that auxiliary result back into the first result. The exclusive flag picks which in-bucket
 * kernel runs.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace meldefen.Regiments
{
    public class TEST_CSScan : MonoBehaviour
    {
        public ComputeShader csScan;
        public bool exclusive = true;
        public int[] inputSequence;
        public int[] outputSequence;

        /// <summary>
        /// Sizes the dispatch at one group per 512 elements.
        /// </summary>
        private const int threadsPerGroup = 512;

        private ComputeBuffer inputBuffer;
        private ComputeBuffer resultBuffer;
        private ComputeBuffer countBuffer;
        private ComputeBuffer auxBuffer;

        private void Test()
        {
            // Buffers from a previous run are released before new ones replace them in the fields.
            if (inputBuffer != null) inputBuffer.Release();
            if (resultBuffer != null) resultBuffer.Release();
            if (countBuffer != null) countBuffer.Release();
            if (auxBuffer != null) auxBuffer.Release();

            inputSequence = new int[100];

            for (int ii = 0; ii < inputSequence.Length; ii++) 
            {
                // Each element is 1 or 0 with roughly even odds.
                inputSequence[ii] = Random.value > 0.5f ? 1 : 0;
            }

            outputSequence = new int[100];

            inputBuffer = new ComputeBuffer(inputSequence.Length, 4);
            resultBuffer = new ComputeBuffer(inputSequence.Length, 4);
            countBuffer = new ComputeBuffer(inputSequence.Length, 4);
            auxBuffer = new ComputeBuffer(inputSequence.Length, 4);

            inputBuffer.SetData(inputSequence);

            Execute(csScan, inputSequence.Length, exclusive);

            // GetData waits for the GPU work, so outputSequence holds the final pass's output.
            resultBuffer.GetData(outputSequence);
        }

        private void OnDestroy()
        {
            if (inputBuffer != null) inputBuffer.Release();
            if (resultBuffer != null) resultBuffer.Release();
            if (countBuffer != null) countBuffer.Release();
            if (auxBuffer != null) auxBuffer.Release();
        }

        private void Execute(ComputeShader computeShader, int count, bool exclusive = true)
        {
            int kExclusive = computeShader.FindKernel("ScanInBucketExclusive");
            int kInclusive = computeShader.FindKernel("ScanInBucketInclusive");
            int kScanBucket = computeShader.FindKernel("ScanBucketResult");
            int kScanAdd = computeShader.FindKernel("ScanAddBucketResult");

            int inputID = Shader.PropertyToID("_Input");
            int resultID = Shader.PropertyToID("_Result");

            // With 100 elements and 512 per group this gives 1 group; 1000 elements would give 2.
            int groupCount = Mathf.CeilToInt(count / (float)threadsPerGroup);
            int kAccumulation = exclusive ? kExclusive : kInclusive;

            // Perform initial scan
            computeShader.SetBuffer(kAccumulation, inputID, inputBuffer);
            computeShader.SetBuffer(kAccumulation, resultID, resultBuffer);
            // Pass one reads _Input from inputBuffer and writes per-bucket results into
            // resultBuffer.
            computeShader.Dispatch(kAccumulation, groupCount, 1, 1);

            // Perform scan on auxiliary buffer array
            computeShader.SetBuffer(kScanBucket, inputID, resultBuffer);
            computeShader.SetBuffer(kScanBucket, resultID, auxBuffer);
            // Pass two reads resultBuffer and writes auxBuffer, with a single group dispatched
            // regardless of the bucket count.
            computeShader.Dispatch(kScanBucket, 1, 1, 1);

            // Add auxiliary array into the first buffer
            computeShader.SetBuffer(kScanAdd, inputID, auxBuffer);
            computeShader.SetBuffer(kScanAdd, resultID, resultBuffer);
            // Pass three reads auxBuffer and writes back into resultBuffer over the same group
            // count as pass one, so the finished values end up in resultBuffer. The three
            // dispatches run in the order they are issued.
            computeShader.Dispatch(kScanAdd, groupCount, 1, 1);
        }
    }
}
