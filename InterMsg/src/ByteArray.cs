/*
 * Keeps bytes in a buffer that grows as writes need room, with one cursor shared by reading and
 * writing. Writes go at the cursor and raise the length when they pass it. Reads start at the
 * cursor and throw once fewer bytes than asked remain. Numbers pass through put and take, which
 * order their bytes by the chosen endian, big by default.
 */
using System;
using System.Text;

namespace InterMsg
{
	/// <summary>Growable byte buffer with a read/write cursor; numbers in the chosen byte order.</summary>
	public class ByteArray
	{
		private byte[] mBuffer;
		private int mLength;
		private int mPosition;
		private Endian mEndian = Endian.BIG_ENDIAN;

		public ByteArray()
		{
			mBuffer = new byte[64];
		}

		public ByteArray(byte[] data)
		{
			// The buffer holds at least 64 bytes; the cursor starts at 0, so the copied data is
			// read from its start.
			mBuffer = new byte[Math.Max(64, data.Length)];
			Buffer.BlockCopy(data, 0, mBuffer, 0, data.Length);
			mLength = data.Length;
		}

		public Endian endian
		{
			get { return mEndian; }
			set { mEndian = value; }
		}

		public int position
		{
			get { return mPosition; }
			set { mPosition = value; }
		}

		public int length
		{
			get { return mLength; }
		}

		public int bytesAvailable
		{
			get { return mLength > mPosition ? mLength - mPosition : 0; }
		}

		private void ensure(int count)
		{
			int need = mPosition + count;
			if (need > mBuffer.Length)
			{
				// Doubles until the write fits: with capacity 64 and position 60, writing 8 bytes
				// needs 68, so the buffer becomes 128. Only the first mLength bytes are copied
				// over.
				int size = mBuffer.Length * 2;
				while (size < need) size *= 2;
				byte[] nb = new byte[size];
				Buffer.BlockCopy(mBuffer, 0, nb, 0, mLength);
				mBuffer = nb;
			}
		}

		private void put(ulong v, int count)
		{
			ensure(count);
			for (int i = 0; i < count; i++)
			{
				// Big endian stores the highest byte first: writeShort(0x1234) stores 0x12, then
				// 0x34.
				int shift = mEndian == Endian.LITTLE_ENDIAN ? i * 8 : (count - 1 - i) * 8;
				mBuffer[mPosition + i] = (byte)(v >> shift);
			}
			mPosition += count;
			if (mPosition > mLength) mLength = mPosition;
		}

		private ulong take(int count)
		{
			// When this throws, the cursor stays where it was.
			if (bytesAvailable < count) throw new IndexOutOfRangeException("End of ByteArray");
			ulong v = 0;
			for (int i = 0; i < count; i++)
			{
				int shift = mEndian == Endian.LITTLE_ENDIAN ? i * 8 : (count - 1 - i) * 8;
				v |= (ulong)mBuffer[mPosition + i] << shift;
			}
			mPosition += count;
			return v;
		}

		public void writeShort(int value) { put((ulong)(ushort)value, 2); }

		public void writeInt(int value) { put((ulong)(uint)value, 4); }

		public void writeUnsignedInt(uint value) { put(value, 4); }

		public void writeBytes(byte[] bytes, int offset, int count)
		{
			ensure(count);
			Buffer.BlockCopy(bytes, offset, mBuffer, mPosition, count);
			mPosition += count;
			if (mPosition > mLength) mLength = mPosition;
		}

		public short readShort() { return (short)take(2); }

		public ushort readUnsignedShort() { return (ushort)take(2); }

		/// <summary>
		/// Casting through uint lets a top bit of 1 come back as a negative int.
		/// </summary>
		public int readInt() { return (int)(uint)take(4); }

		public uint readUnsignedInt() { return (uint)take(4); }

		public byte[] readBytes(int count)
		{
			if (bytesAvailable < count) throw new IndexOutOfRangeException("End of ByteArray");
			byte[] b = new byte[count];
			Buffer.BlockCopy(mBuffer, mPosition, b, 0, count);
			mPosition += count;
			return b;
		}

		public string readUTFBytes(int count)
		{
			return Encoding.UTF8.GetString(readBytes(count));
		}

		public byte[] ToArray()
		{
			byte[] b = new byte[mLength];
			Buffer.BlockCopy(mBuffer, 0, b, 0, mLength);
			return b;
		}

		public void Clear()
		{
			// The buffer keeps its size, and old bytes stay until they are overwritten.
			mLength = 0;
			mPosition = 0;
		}
	}
}
