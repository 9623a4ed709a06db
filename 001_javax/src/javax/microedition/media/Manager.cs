using System;
using System.Collections;
using java.io;
using java.lang;

namespace javax.microedition.media
{
	public class Manager 
	{
		public const string TONE_DEVICE_LOCATOR = "device://tone";
		
		public static Player createPlayer(InputStream stream, java.lang.String type)
		{
			switch ((string)type)
			{
			case "audio/wav":
			case "audio/x-wav":
			case "audio/wave":
			case "audio/x-pn-wav":
				// Read entire file
				ArrayList buffers = new ArrayList();
				int count = 0;
				// Fills 4096-byte blocks until the stream ends; an extra empty block is added when
				// the length is an exact multiple.
				do
				{
					sbyte[] buf = new sbyte[4096]; // JAVA sbyte is System.Byte, but we MAKE it System.SByte.
					count = 0;
					int n;
					while (count < 4096 && (n = stream.read(buf, count, 4096 - count)) > 0)
						count += n;
					buffers.Add(buf);
				} while (count == 4096);

				// For 5000 bytes that is 4096 + 904.
				byte[] data = new byte[(buffers.Count - 1)*4096 + count];
				for(int i = 0; i < buffers.Count - 1; i++)
					Buffer.BlockCopy((sbyte[])buffers[i], 0, data, i*4096, 4096); // Copied into new array.

				if (count > 0)
					Buffer.BlockCopy((sbyte[])buffers[buffers.Count - 1], 0, data, (buffers.Count - 1)*4096, count); // Copied into new array.

				try
				{
					return new WaveOutPlayer(data, type);
				}
				catch (System.FormatException ex)
				{
					throw new MediaException(new java.lang.String("Invalid WAV file: " + ex.Message));
				}
			default:
				break;
			}
			// Unknown content types get a player that plays nothing instead of an error.
			return new NullPlayer(type);
		}

		public static Player createPlayer(java.lang.String locator)
		{
			// Locators, including the tone device, are never played.
			return new NullPlayer((java.lang.String)"application/octet-stream");
		}
		
		public static java.lang.String[] getSupportedContentTypes(java.lang.String protocol)
		{
			return null;
		}

		public static java.lang.String[] getSupportedProtocols(java.lang.String content_type)
		{
			return null;
		}	
		
		public static void playTone(int note, int duration, int volume)
		{
		}
	}
}
