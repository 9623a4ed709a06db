/*
 * Holds a time as milliseconds since the Unix epoch, taken from java.lang.System.currentTimeMillis
 * by default. Equality and hash depend only on that count. The explicit operators convert to and
 * from System.DateTime through the same epoch.
 */
using System;
using java.lang;

namespace java.util
{
	public class Date : java.lang.Object
	{
		private long m_millis;
		 
		public Date()
		{
			m_millis = java.lang.System.currentTimeMillis();
		}
		 
		public Date(long date)
		{
			m_millis = date;
		}
		 
		public override bool equals(object obj)
		{
			if (obj is Date && ((Date) obj).m_millis == m_millis)
				return true;
			else
				return false;
		}

		public long getTime()
		{
			return m_millis;
		}
		 
		public override int hashCode()
		{
			java.lang.Long temp = new java.lang.Long(m_millis);
			return temp.hashCode();
		}
		 
		public void setTime(long time)
		{
			m_millis = time;
		}
		 
		public override java.lang.String toString()
		{
			// Formats through the DateTime conversion, so the text follows DateTime.ToString.
			return (java.lang.String)((System.DateTime)this).ToString();
		}
		
		public static explicit operator System.DateTime(Date date)
		{
			System.DateTime dt = new System.DateTime(1970, 1, 1, 0,0,0,0);
			dt = dt.AddMilliseconds(date.m_millis);
			return dt;
		} //DateToDateTime
		
		public static explicit operator Date(System.DateTime dt)
		{
			// Unix date
			DateTime time = new DateTime(1970, 1, 1, 0, 0, 0);
			TimeSpan difference = dt.Subtract(time);		
			long ticks = difference.Ticks;
			// Integer division truncates toward zero: 15,000 ticks (1.5 ms) give 1 ms, and -15,000
			// ticks give -1 ms.
			long miliseconds = ticks / System.TimeSpan.TicksPerMillisecond;
				   
			return new Date(miliseconds);
		} //DateTimeToDate

	} //class Date

}//package java.util
