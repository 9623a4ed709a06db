namespace com.welbetix.waveout
{
	using System;

	using static WaveDevice;

	public class WAVReader
	{
		/// <summary>
		/// Each tag is four ASCII bytes read as a little-endian uint32. The bytes 52 49 46 46 read
		/// as 0x46464952.
		/// </summary>
		private enum Tag : uint
		{
			RIFF		= 0x46464952,
			RIFX		= 0x58464952,
			WAVE		= 0x45564157,
			fmt_		= 0x20746D66,
			data		= 0x61746164
		}

		private byte[] m_bytes;
		private int m_dataSize;
		private int m_startOffset;
		private int m_nextOffset;
		private int m_format = -1;
		private int m_data = -1;

		public WAVReader(byte[] bytes)
		{
			m_bytes = bytes;

			// The RIFF tag is at offset 0 and WAVE at offset 8, and chunks begin at offset 12.
			if (BitConverter.ToUInt32(m_bytes, 0) == (uint) Tag.RIFX)
			{
				throw new FormatException("Big-endian format not supported");
			}
			else if (BitConverter.ToUInt32(m_bytes, 0) != (uint) Tag.RIFF)
			{
				throw new FormatException("Not a RIFF file");
			}
			else if (BitConverter.ToUInt32(m_bytes, 8) != (uint) Tag.WAVE)
			{
				throw new FormatException("Not a WAV file");
			}

			int firstTagOffset = 12;

			// find first chunks
			m_format = findTag(Tag.fmt_, firstTagOffset);
			// Throws unless both an fmt and a data chunk are present.
			m_data = findTag(Tag.data, firstTagOffset);

			if (m_format == -1 || m_data == -1)
			{
				throw new FormatException("Invalid WAV file");
			}

			// set up format and data start
			m_dataSize = BitConverter.ToInt32(m_bytes, m_data + 4);
			// The payload follows the 8-byte chunk header of tag and size.
			m_startOffset = m_data + 8;
			m_nextOffset = m_startOffset;
		}

		public WAVEFORMATEX getFormat()
		{
			WAVEFORMATEX format = new WAVEFORMATEX();
			// Format fields start after the 8-byte chunk header.
			int offset = m_format + 8;

			format.wFormatTag = BitConverter.ToUInt16(m_bytes, offset);
			format.nChannels = BitConverter.ToUInt16(m_bytes, offset + 2);
			format.nSamplesPerSec = BitConverter.ToUInt32(m_bytes, offset + 4);
			format.nAvgBytesPerSec = BitConverter.ToUInt32(m_bytes, offset + 8);
			format.nBlockAlign = BitConverter.ToUInt16(m_bytes, offset + 12);
			format.wBitsPerSample = BitConverter.ToUInt16(m_bytes, offset + 14);
			format.cbSize = BitConverter.ToUInt16(m_bytes, offset + 16);

			// Throws only when the format is not PCM (tag 1) and cbSize is non-zero.
			if (format.wFormatTag != 1 && format.cbSize != 0)
			{
				throw new FormatException("Unsupported encoding");
			}

			return format;
		}

		/// <summary>
		/// Returns how many times this call reaches the end of the data; loops is how many more
		/// times it may start again from the beginning (-1: always). For example, with 100 data
		/// bytes, position 80 and a 50-byte buffer, 20 bytes are copied. With a loop left, 30 more
		/// come from the start and the next read begins there (data shorter than the rest repeats,
		/// a loop each time, until the buffer is full); with none, the rest is zero-filled.
		/// </summary>
		public int getNextBytes(byte[] bytes, int loops)
		{
			int		ends = 0;
			int		validBytes;

			validBytes = Math.Max(0, Math.Min(bytes.Length, m_startOffset + m_dataSize - m_nextOffset));

			if (validBytes > 0)
			{
				Array.Copy(m_bytes, m_nextOffset, bytes, 0, validBytes);
			}
			m_nextOffset += validBytes;

			for (int n; validBytes < bytes.Length; validBytes += n, loops--)
			{
				ends++;
				if (loops == 0)
				{
					Array.Clear(bytes, validBytes, bytes.Length - validBytes);
					break;
				}
				n = Math.Min(m_dataSize, bytes.Length - validBytes);
				Array.Copy(m_bytes, m_startOffset, bytes, validBytes, n);
				m_nextOffset = m_startOffset + n;
			}

			return ends;
		}

		public void reset()
		{
			m_nextOffset = m_startOffset;
		}

		/// <summary>
		/// Each chunk is 8 header bytes plus its size. An fmt chunk at 12 with size 16 means the
		/// next chunk is at 36.
		/// </summary>
		private int findTag(Tag tag, int firstTagOffset)
		{
			int tagSize = BitConverter.ToInt32(m_bytes, firstTagOffset + 4);

			for (int offset = firstTagOffset; offset < m_bytes.Length; offset += (8 + BitConverter.ToInt32(m_bytes, offset + 4)))
			{
				if (BitConverter.ToUInt32(m_bytes, offset) == (uint) tag)
				{
					return offset;
				}
			}

			return -1;
		}
	}
}
