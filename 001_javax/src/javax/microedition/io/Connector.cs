/*
 * Opens connections from URL strings by letting System.Net.WebRequest choose a request type for
 * the scheme. Only HttpWebRequest results are wrapped, as HttpConnectionHandler, and any other
 * result throws ConnectionNotFoundException. .NET errors from request creation are rethrown as
 * their Java-style counterparts. The shorter open overloads default to READ_WRITE and no timeouts.
 */
using System;
using System.Net;
using System.Security;
using java.lang;

namespace javax.microedition.io
{
	public class Connector : java.lang.Object
	{
		public static Connection open( java.lang.String name )
		{
			return open( name, READ_WRITE );
		}

		public static Connection open( java.lang.String name, Int32 mode )
		{
			return open( name, mode, false );
		}

		public static Connection open( java.lang.String name, Int32 mode, Boolean timeouts )
		{
			WebRequest request;

			try
			{
				request = System.Net.WebRequest.Create( name.m_string );
			}
			catch( NotSupportedException e )
			{
				throw new ConnectionNotFoundException( e.Message );
			}
			catch ( ArgumentNullException e )
			{
				throw new IllegalArgumentException( e.Message );
			}
			catch ( System.Security.SecurityException e )
			{
				throw new java.lang.SecurityException( e.Message );
			}
			catch ( System.UriFormatException e )
			{
				throw new IllegalArgumentException( e.Message );
			}

			// https URLs also produce an HttpWebRequest, so both http and https reach this branch.
			if ( request is System.Net.HttpWebRequest )
			{
				return new HttpConnectionHandler( request as System.Net.HttpWebRequest );
			}

			throw new ConnectionNotFoundException();
		}

		public static java.io.DataInputStream openDataInputStream( java.lang.String name )
		{
			// Each stream helper casts the opened connection, which throws InvalidCastException if
			// the handler lacks that interface.
			InputConnection con = (InputConnection)open( name );
			return con.openDataInputStream();
		}

		public static java.io.DataOutputStream openDataOutputStream( java.lang.String name )
		{
			OutputConnection con = (OutputConnection)open( name );
			return con.openDataOutputStream();
		}

		public static java.io.InputStream openInputStream( java.lang.String name )
		{
			InputConnection con = (InputConnection)open( name );
			return con.openInputStream();
		}

		public static java.io.OutputStream openOutputStream( java.lang.String name )
		{
			OutputConnection con = (OutputConnection)open( name );
			return con.openOutputStream();
		}

		private Connector()
		{
		}

		public static Int32 READ = 1;
		public static Int32 WRITE = 2;
		public static Int32 READ_WRITE = 3;
	}
}
