/*
 * Base class for the Java-style input streams. Subclasses need supply only the single-byte read(),
 * and the default bulk read and skip are built from repeated calls to it. mark and reset are
 * unsupported unless overridden. getInternalStream lets subclasses expose an underlying .NET
 * stream.
 */
using System;

using IO = System.IO;

namespace java.io
{

public abstract class InputStream : java.lang.Object
{

	public InputStream() {}

	public virtual int available() 
	{
		return 0;
	}

	public virtual void close()
	{
	}
		
	public virtual void mark(int readlimit)
	{ }
		
	public virtual bool markSupported()
	{
		return false;
	}
		
	public virtual int read(sbyte[] b)
	{
		return this.read(b, 0, b.Length);
	}

	/// <summary>
	/// An IOException on the first byte propagates to the caller. A later one, or end of stream,
	/// returns the count so far. For example, len 4 with two bytes left returns 2.
	/// </summary>
	public virtual int read(sbyte[] b, int off, int len)
	{
		if (len < 1)
			return 0;
		
		int count = 0;

		try 
		{
			int first = read();
			if (first == -1)
				return -1;
			b[off] = (sbyte)first;
		}
		catch(IOException e)
		{
			throw e;
		}

		count++;

		for(; count < len; count++) 
		{
			try 
			{
				int next = read();
				if (next == -1)
					return count;
				b[off + count] = (sbyte)next;
			}
			catch(IOException)
			{
				return count;
			}
		}
		return count;
	}

	public abstract int read();
	public virtual void reset()
	{
		throw new IOException("reset() not supported!");
	}

	/// <summary>
	/// n below 1 skips nothing. An IOException after the first read ends the loop early with the
	/// count reached.
	/// </summary>
	public virtual long skip(long n)
	{
		if (n < 1)
			return 0;
		
		int count = 0;

		try 
		{
			this.read();			
		}
		catch(IOException e)
		{
			throw e;
		}

		count++;

		for(; count < n; count++) 
		{
			try 
			{
				this.read();			
			}
			catch(IOException)
			{
				return count;
			}
		}
		return count;
	}

    internal virtual System.IO.Stream getInternalStream() 
    {/*Only present in the C# version*/
       return null;
    }

}
}
