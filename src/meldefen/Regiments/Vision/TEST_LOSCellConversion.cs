/*
 * Context-menu tool for checking LOSCell's byte round trip. ConvertByteArray packs the eight
 * inspector bools into one byte and builds losCell from it. ConvertCell turns losCell back into a
 * byte and logs its bits.
 */
using meldefen.Mapping;
using UnityEngine;

namespace meldefen.Regiments.Vision
{
    public class TEST_LOSCellConversion : MonoBehaviour
    {
        public bool b7;
        public bool b6;
        public bool b5;
        public bool b4;
        public bool b3;
        public bool b2;
        public bool b1;
        public bool b0;

        public LOSCell losCell;

        [ContextMenu(nameof(ConvertByteArray))]
        private void
        ConvertByteArray() {
            byte byteVal = 0x00;

            // b7 sets the high bit and b0 the low bit. For example, only b7 and b0 true gives
            // 0x81, which is 129.
            byteVal |= (byte)((b7 ? 1 : 0) << 7);
            byteVal |= (byte)((b6 ? 1 : 0) << 6);
            byteVal |= (byte)((b5 ? 1 : 0) << 5);
            byteVal |= (byte)((b4 ? 1 : 0) << 4);
            byteVal |= (byte)((b3 ? 1 : 0) << 3);
            byteVal |= (byte)((b2 ? 1 : 0) << 2);
            byteVal |= (byte)((b1 ? 1 : 0) << 1);
            byteVal |= (byte)((b0 ? 1 : 0));

            losCell = new LOSCell(byteVal);
        }

        [ContextMenu(nameof(ConvertCell))]
        private void
        ConvertCell() {
            // Editing losCell in the inspector and running ConvertCell shows which bits that cell
            // produces.
            byte byteVal = this.losCell.ToByte();

            Debug.Log("Byte: " + byteVal.ToBitString());
        }
    }
}
