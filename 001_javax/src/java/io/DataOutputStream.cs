/*
 * Writes Java primitive values as big-endian bytes to a wrapped OutputStream, one byte at a time
 * through write(int). Floating values go out as their raw bit patterns, and strings as a
 * length-prefixed modified UTF-8 form.
 */
using System;
using java.lang;

namespace java.io
{
	public class DataOutputStream : OutputStream, DataOutput
	{
		protected OutputStream m_out;

		public DataOutputStream(OutputStream outs)
		{
			m_out = outs;
		}

		public override void close()
		{
			m_out.close();
			// After close the wrapper holds no stream, so no further call may be made on it.
			m_out = null;
		}

		public override void flush()
		{
			m_out.flush();
		}

		public override void write(sbyte[] b, int off, int len)
		{
			m_out.write(b, off, len);
		}

		public override void write(int b)
		{
			m_out.write(b);
		}

		
		public void writeBoolean(bool v)
		{
			write(v ? 1 : 0);
		}

		public void writeByte(int v)
		{
			write(v);
		}

		public void writeChar(int v)
		{
			// High byte first: 0x1234 writes 0x12 then 0x34.
			write((255 & (v >> 8)));
			write(255 & v);
		}

		public void writeChars(java.lang.String s)
		{
			for(int i = 0; i < s.length(); i++)
			{
				writeChar(s.charAt(i));
			}
		}

		public void writeDouble(double v)
		{
			// BitConverter reads back the bytes it just produced, so val holds the IEEE 754 bit
			// pattern, which writeLong emits high byte first.
			long val = BitConverter.ToInt64(BitConverter.GetBytes(v), 0);
			writeLong(val);
		}

		public void writeFloat(float v)
		{
			int val = BitConverter.ToInt32(BitConverter.GetBytes(v), 0);
			writeInt(val);
		}

		public void writeInt(int v)
		{
			// For example, 0x01020304 writes 1, 2, 3, 4 in that order.
			write((255 & (v >> 24)));
			write((255 & (v >> 16)));
			write((255 & (v >> 8)));
			write((255 & v));
		}

		public void writeLong(long v)
		{
			write((int)(255 & (v >> 56)));
			write((int)(255 & (v >> 48)));
			write((int)(255 & (v >> 40)));
			write((int)(255 & (v >> 32)));
			write((int)(255 & (v >> 24)));
			write((int)(255 & (v >> 16)));
			write((int)(255 & (v >> 8)));
			write((int)(255 & v));
		}

		public void writeShort(int v)
		{
			write((255 & (v >> 8)));
			write(255 & v);
		}

		public void writeUTF(java.lang.String str)
		{
			char[] chars = str.toCharArray();
			ByteArrayOutputStream @out = new ByteArrayOutputStream(chars.Length);
			for(int i = 0; i < chars.Length; i++)
			{
				// Characters 2048 and above take three bytes. Those from 128 to 2047, and NUL,
				// take two, so NUL never appears as a zero byte; for example, 'é' (233) becomes
				// 195, 169.
				if(chars[i] >= 2048)
				{
					@out.write(224 | (15 & (chars[i] >> 12)));
					@out.write(128 | (63 & (chars[i] >> 6)));
					@out.write(128 | (63 & chars[i]));
				}
				else if(chars[i] >= 128 || chars[i] == 0)
				{
					@out.write(192 | (31 & (chars[i] >> 6)));
					@out.write(128 | (63 & chars[i]));
				}
				else
				{
					@out.write(chars[i]);
				}
			}
			
			// The prefix is the encoded byte count, not the char count, and it precedes the bytes.
			writeShort(@out.size());
			sbyte[] bytes = @out.toByteArray();
			for(int j = 0; j < bytes.Length; j++)
			{
				write(bytes[j]);
			}
		}
	}
}
