using System;
using System.Runtime.InteropServices;

namespace com.welbetix.win32
{
	/// <summary>
	/// A zero-terminated UTF-16 copy of a string on the local heap, for structures that take a
	/// string pointer. The block lives until Dispose.
	/// </summary>
	public sealed class StrPtr : IDisposable
	{
		private IntPtr m_ptr;

		public StrPtr(string s)
		{
			char[] chars = (s + '\0').ToCharArray();
			m_ptr = LocalHeap.Allocate((uint)(chars.Length * 2), LocalHeap.Flag.Fixed);
			Marshal.Copy(chars, 0, m_ptr, chars.Length);
		}

		public void Dispose()
		{
			// Freeing once and clearing the pointer makes a second Dispose do nothing.
			if (m_ptr != IntPtr.Zero)
			{
				LocalHeap.Free(m_ptr);
				m_ptr = IntPtr.Zero;
			}
		}

		public static implicit operator IntPtr(StrPtr p)
		{
			return p.m_ptr;
		}
	}
}
