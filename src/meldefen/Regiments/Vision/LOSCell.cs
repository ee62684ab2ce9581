using System;

namespace meldefen.Regiments.Vision
{
	/// <summary>
	/// One cell of the line-of-sight grid: whether sight is blocked toward each of its eight
	/// neighbours. Packed in a byte from bit 7 (north) clockwise to bit 0 (north-west).
	/// </summary>
	[Serializable]
	public struct LOSCell
	{
		public bool n, ne, e, se, s, sw, w, nw;

		public LOSCell( byte packed )
		{
			n = ( packed & 1 << 7 ) != 0;
			ne = ( packed & 1 << 6 ) != 0;
			e = ( packed & 1 << 5 ) != 0;
			se = ( packed & 1 << 4 ) != 0;
			s = ( packed & 1 << 3 ) != 0;
			sw = ( packed & 1 << 2 ) != 0;
			w = ( packed & 1 << 1 ) != 0;
			nw = ( packed & 1 ) != 0;
		}

		public byte ToByte()
		{
			return (byte) ( ( n ? 1 << 7 : 0 ) | ( ne ? 1 << 6 : 0 ) | ( e ? 1 << 5 : 0 ) | ( se ? 1 << 4 : 0 ) |
			                ( s ? 1 << 3 : 0 ) | ( sw ? 1 << 2 : 0 ) | ( w ? 1 << 1 : 0 ) | ( nw ? 1 : 0 ) );
		}
	}
}
