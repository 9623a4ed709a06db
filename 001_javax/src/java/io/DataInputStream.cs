/*
 * Decodes Java-style binary data from another InputStream. Stream operations such as read, mark,
 * reset, skip and available are passed straight to the wrapped stream. The typed readers build
 * each value from successive single-byte reads, most significant byte first. Floating-point values
 * are read as the integer of the same width and have their bits reinterpreted. Strings are a
 * two-byte byte count followed by modified UTF-8.
 */
using System;
using IO = System.IO;

namespace java.io
{

/// <summary>
/// Reads big-endian primitives from the wrapped stream. Apart from readByte, readFully and readUTF,
/// these methods do not check for end of stream, so a -1 from read() becomes part of the value.
/// </summary>
public class DataInputStream : InputStream, DataInput
{
    protected InputStream m_in;

    public DataInputStream(InputStream ins)
    {
		m_in = ins;
    }

    public override int available()
    {
		return m_in.available();
    }

    public override void close()
    {
		m_in.close();
		m_in = null;
    }

    public override void mark(int readlimit)
    {
		m_in.mark(readlimit);
    }

    public override bool markSupported()
    {
		return m_in.markSupported();
    }

    public override int read()
    {
		return m_in.read();
    }

    public override int read(sbyte[] b)
    {
		return m_in.read(b);
    }

    public override int read(sbyte[] b, int off, int len)
    {
		return m_in.read(b, off, len);
    }

    public bool readBoolean()
    {
        // Any nonzero byte reads as true.
        return (m_in.read() != 0);
    }

    public sbyte readByte()
    {
        int val = m_in.read();
        if (val < 0)
            throw new EOFException();
        return (sbyte)val;
    }

    public char readChar()
    {
        // The bytes 0x12 0x34 give the char 0x1234.
        return (char)((m_in.read() << 8) | (m_in.read() & 0xFF));
    }

    public int readInt()
    {
        // Each byte is masked to 0..255 before shifting. For example, 0x00 0x00 0x01 0x02 gives
        // 258.
        return ((m_in.read() & 0xFF) << 24) |
               ((m_in.read() & 0xFF) << 16) |
               ((m_in.read() & 0xFF) << 8) |
               (m_in.read() & 0xFF);
    }

    /// <summary>
    /// Bytes go to b[off] onward. If the stream ends partway, EOFException is thrown, and the bytes
    /// already stored stay in b.
    /// </summary>
    public void readFully(sbyte[] b, int off, int len)
    {
        for (int i = 0; i < len; i++)
        {
            int val = (int)m_in.read();
            if (val < 0)
                throw new EOFException();
            b[off + i] = (sbyte)(val & 0xFF);
        }
    }	
	
	public double readDouble()
    {
        long val = this.readLong();
        return BitConverter.ToDouble(BitConverter.GetBytes(val), 0);
    }

    public float readFloat()
    {
        int val = readInt();
        return BitConverter.ToSingle(BitConverter.GetBytes(val), 0);
    }

    public void readFully(sbyte[] b)
    {
        for (int i = 0; i < b.Length; i++)
        {
            int val = (int)m_in.read();
            if (val < 0)
                throw new EOFException();
            b[i] = (sbyte)(val & 0xFF);
        }
    }

    public long readLong()
    {
        // Each byte is widened to long before shifting, because shifting an int by 56 would shift
        // by only 24 in C#.
        return ((long)(m_in.read() & 0xFF) << 56) |
               ((long)(m_in.read() & 0xFF) << 48) |
               ((long)(m_in.read() & 0xFF) << 40) |
               ((long)(m_in.read() & 0xFF) << 32) |
               ((long)(m_in.read() & 0xFF) << 24) |
               ((long)(m_in.read() & 0xFF) << 16) |
               ((long)(m_in.read() & 0xFF) << 8) |
               (m_in.read() & 0xFF);
    }

    public short readShort()
    {
        // The high byte is not masked, and the cast to short keeps the low 16 bits. For example,
        // 0xFF 0xFE gives -2.
        return (short)((m_in.read() << 8) | (m_in.read() & 0xFF));
    }

    public int readUnsignedByte()
    {
        // The result of read() is returned unchanged, so -1 at end of stream passes through.
        return m_in.read();
    }

    public int readUnsignedShort()
    {
        return ((m_in.read() & 0xFF) << 8) |
               (m_in.read() & 0xFF);
    }

	public java.lang.String readUTF()
    {
        // strlen counts encoded bytes, not characters. A char array of that length is therefore
        // always big enough, and p counts the chars actually decoded.
        int strlen = readUnsignedShort();
        char[] str = new char[strlen];
        int p = 0;
        while (strlen > 0)
        {
            int x = m_in.read();

            if (x < 0)
                throw new EOFException();

            int y = 0;
            int z = 0;

            // The lead byte picks a sequence of one, two or three bytes. Four-byte leads and stray
            // continuation bytes (10xxxxxx) fall to the final else and are rejected.
            if ((x & 0x80) == 0)
            {	// 0xxxxxxx
                str[p++] = (char)x;
                strlen--;
            }
            else if ((x & 0xe0) == 0xc0)
            {	//110xxxxx 10xxxxxx
                // When fewer counted bytes remain than the sequence needs, the rest of the string
                // (strlen - 1, since the lead byte is consumed) is skipped before throwing. This
                // leaves the stream positioned after the string.
                if (strlen < 2)
                {
                    m_in.skip(strlen - 1);
                    throw new UTFDataFormatException("Truncated string!");
                }

                y = m_in.read();
                if (y < 0)
                    throw new EOFException();

                if ((y & 0xc0) != 0x80)
                    throw new UTFDataFormatException("Invalid UTF byte!");

                // For example, 0xC3 0xA9 gives (0x03 << 6) | 0x29 = 0xE9.
                str[p++] = (char)(((x & 0x1f) << 6) |
                                  (y & 0x3f));
                strlen -= 2;
            }
            else if ((x & 0xf0) == 0xe0)
            {	//1110xxxx 10xxxxxx 10xxxxxx
                if (strlen < 3)
                {
                    m_in.skip(strlen - 1);
                    throw new UTFDataFormatException(
                            "Truncated string!");
                }

                y = m_in.read();
                if (y < 0)
                    throw new EOFException();

                if ((y & 0xc0) != 0x80)
                    throw new UTFDataFormatException(
                            "Invalid UTF byte!");

                z = m_in.read();
                if (z < 0)
                    throw new EOFException();

                if ((z & 0xc0) != 0x80)
                    throw new UTFDataFormatException(
                            "Invalid UTF byte!");

                // For example, 0xE2 0x82 0xAC gives 0x2000 | 0x80 | 0x2C = 0x20AC.
                str[p++] = (char)(((x & 0x0f) << 12) |
                                ((y & 0x3f) << 6) |
                                 (z & 0x3f));
                strlen -= 3;
            }
            else
                throw new UTFDataFormatException(
                        "Invalid UTF byte!");
        }

        // Only the first p chars are used, since multi-byte sequences yield fewer chars than
        // bytes.
        return new java.lang.String(new System.String(str, 0, p));
    }

    public static java.lang.String readUTF(DataInput ins)
    {
        return ins.readUTF();
    }

    public override void reset()
    {
		m_in.reset();
    }

    public override long skip(long n)
    {
		return m_in.skip(n);
    }

    public int skipBytes(int n)
    {
		// The long count from skip is narrowed to int.
		return (int)m_in.skip(n);
    }

    internal override IO.Stream getInternalStream()
    {
		return m_in.getInternalStream();
    }
}
}
