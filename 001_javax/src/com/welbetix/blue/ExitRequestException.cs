/*
 * An exception holding an integer status given at construction, which getStatus returns unchanged.
 */
namespace com.welbetix.blue
{
	using System;

	[Obsolete("useless since exit() MUST throw a SecurityException")]
	class ExitRequestException : Exception
	{
		int m_status;

		public ExitRequestException(int status)
		{
			m_status = status;
		}

		public int getStatus()
		{
			return m_status;
		}
	}
}
