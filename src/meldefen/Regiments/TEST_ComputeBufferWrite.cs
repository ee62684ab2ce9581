/*
 * Writes 100 random floats each frame into a GPU buffer created for sub-updates, opening the write
 * in Update and committing it in LateUpdate. The NativeArray returned by BeginWrite is only valid
 * until EndWrite, so all writes must fall between the two calls. EndWrite(100) commits all 100
 * elements.
 */
using UnityEngine;
using Unity.Collections;

namespace meldefen.Regiments
{
    public class TEST_ComputeBufferWrite : MonoBehaviour
    {
        private ComputeBuffer buffer;
        private NativeArray<float> values;

        private void Start()
        {
            // SubUpdates mode is what lets BeginWrite and EndWrite be used on this buffer.
            buffer = new ComputeBuffer(100, 4, ComputeBufferType.Default, ComputeBufferMode.SubUpdates);
        }

        private void Update()
        {
            values = buffer.BeginWrite<float>(0, 100);

            for (int ii = 0; ii < 100; ii++)
            {
                values[ii] = Random.value;
            }
        }

        private void LateUpdate()
        {
            buffer.EndWrite<float>(100);
        }

        private void OnDestroy()
        {
            if (buffer != null) buffer.Release();
        }

        private void DoWrite()
        {
            values = buffer.BeginWrite<float>(0, 100);
            values = buffer.BeginWrite<float>(0, 100);

            for (int ii = 0; ii < 100; ii++)
            {
                values[ii] = Random.value;
            }

            buffer.EndWrite<float>(100);
        }
    }
}
