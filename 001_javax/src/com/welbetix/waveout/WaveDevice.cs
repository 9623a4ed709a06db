/*
 * Plays audio through the WaveOut API using a fixed set of reusable buffers. The constructor opens
 * the mapped device and directs callback messages to a hidden MessageWindow, then pins and
 * prepares every WaveBuffer. start() fills each buffer through the caller's WaveBufferFiller
 * delegate and queues it. After that, each WOM_DONE message received by the listener refills the
 * finished buffer and queues it again, until stop() clears the playing flag and resets the device.
 * close() stops playback, unprepares and unpins every buffer, then closes the handle.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;

namespace com.welbetix.waveout {
	/// <summary>
	/// C# wrapper to the WaveOut audio API.
	/// </summary>
	public class WaveDevice {
		public static  uint DeviceCount() {
			return waveOutGetNumDevs();
		}
		/// <summary>
		/// Queries the capabilities of a device index and reports whether the Volume bit is set in
		/// dwSupport; a failed query throws rather than returning false.
		/// </summary>
		public static bool DeviceSupportsVolumeControl(uint device) {
			WAVEOUTCAPS caps = new WAVEOUTCAPS();
			MMSysError error =  waveOutGetDevCaps(device, ref caps, (uint)Marshal.SizeOf(caps));
			CheckForError(error);
			// For example, dwSupport 0x000C contains 0x0004, so the result is true, while 0x0008
			// alone gives false.
			return ((caps.dwSupport & ((uint)WaveCapsSupport.Volume)) == ((uint)WaveCapsSupport.Volume));
		}

		/// <summary>
		/// Field order and sizes must not change, because Marshal.SizeOf of this class is the size
		/// handed to waveOutGetDevCaps. The device name is held as sixteen raw uints, 64 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private class WAVEOUTCAPS {
			public ushort wMid;
			public ushort wPid;
			public uint vDriverVersion;
			public uint szPname0;
			public uint szPname4;
			public uint szPname8;
			public uint szPname12;
			public uint szPname16;
			public uint szPname20;
			public uint szPname24;
			public uint szPname28;		
			public uint szPname32, szPname36, szPname40, szPname44, szPname48, szPname52, szPname56, szPname60;
			public uint dwFormats;
			public ushort wChannels;
			public ushort wReserved1;
			public uint dwSupport;
		}

		/// <summary>
		/// Sequential layout keeps these fields in the order waveOutOpen reads them; being a class,
		/// it is marshalled by reference.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class WAVEFORMATEX {
			public ushort wFormatTag;
			public ushort nChannels;
			public uint nSamplesPerSec;
			public uint nAvgBytesPerSec;
			public ushort nBlockAlign;
			public ushort wBitsPerSample;
			public ushort cbSize;
		}

		/// <summary>
		/// Passed by reference to every header call, and WaveBuffer.Pin fixes it in memory so the
		/// address the driver keeps stays valid while the buffer is queued.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class WAVEHDR {
			public IntPtr lpData = IntPtr.Zero;
			public uint dwBufferLength;
			public uint dwBytesRecorded;
			public uint dwUser;
			public uint dwFlags;
			public uint dwLoops;
			public IntPtr lpNext = IntPtr.Zero;
			public uint reserved;
		}

		/// <summary>
		/// All bits set, passed as the device id in the constructor so the system picks a device
		/// able to play the given format.
		/// </summary>
		public const uint WAVE_MAPPER = unchecked((uint)0xffffffff);

		private const int FIRST_ERROR = 0;
		[DllImport("coredll.dll", EntryPoint="waveOutGetNumDevs", SetLastError=true)]
		private static extern uint waveOutGetNumDevs();


		private enum WaveCapsSupport : uint
		{
			Pitch				= 0x0001,   /* supports pitch control */
			PlaybackRate		= 0x0002,   /* supports playback rate control */
			Volume				= 0x0004,   /* supports volume control */
			LeftRightVolume	    = 0x0008,   /* separate left-right volume control */
			Synchronous			= 0x0010,   /* driver is synchronous */
			SampleAccurate		= 0x0020,   /* sample-accurate position information */
			DirectSound			= 0x0040,   /* driver supports DirectSound mixing,
											   specific direct sound support is
											   reported through DSOUND.H */
		}

		/// <summary>
		/// The constructor uses only CallbackWindow, which makes waveOutOpen treat the callback
		/// argument as a window handle.
		/// </summary>
		private enum DeviceFlags : uint {
			CallbackNull		 = 0x00000000,   /* no callback */
			CallbackWindow	     = 0x00010000,   /* dwCallback is a hWnd */
			CallbackTask	     = 0x00020000,   /* dwCallback is a hTask */
			CallbackFunction    = 0x00030000,   /* dwCallback is a CALLBACK */
			CallbackThread      = 0x00020000,		/* dwCallback is a thread ID (same as CALLBACK_TASK) */
			CallbackEvent	     = 0x00050000,		/* dwCallback is an EVENT Handle */
			CallbackMessageQueue = 0x00060000,   /* dwCallback is a MSGQUEUE Handle */


			/* wave function flags */
			WaveFormatQuery	    = 0x00000001,
			WaveAllowSync	    = 0x00000002,
			WaveMapped		    = 0x00000004,
			WaveFormatDirect    = 0x00000008,
			WaveFormatDirectQuery	= (WaveFormatDirect | WaveFormatQuery),
			WaveNoMixer              = 0x00000080	/* wave ONLY! */
		}

		/// <summary>
		/// Its Hwnd is handed to waveOutOpen, so buffer-completion notifications arrive here as
		/// window messages.
		/// </summary>
		private class WaveMessageListener : MessageWindow
		{
			public enum MMWindowEvent
			{
				WOM_OPEN  = 955,
				WOM_CLOSE = 956,
				WOM_DONE  = 957,
				WOM_ATTENUATED = 984,

				MOM_OPEN  = 967,
				MOM_CLOSE = 968,
				MOM_DONE  = 969,
			}

			/// <summary>
			/// Written by start() and stop() and read in WndProc; while false, WOM_DONE messages
			/// are ignored so buffers are not requeued.
			/// </summary>
			public volatile bool m_playing;
			private WaveDevice m_target;
			public WaveMessageListener(WaveDevice target) {
				m_target = target;
			}

			protected override void WndProc(ref Message msg)
			{
				// Processed MM messages, call target's method if found

				if (m_playing) {
					switch (msg.Msg) {
						// LParam carries the address of the finished header, which is compared
						// with each buffer's pinned header address to find the buffer to reuse.
						case 957: // WOM_DONE
							foreach (WaveBuffer b in m_target.m_buffers) {
								if (b.HeaderPointer == msg.LParam) {
									// Header was done playing
									// Play next
									m_target.m_filler(m_target, b);

									// Requeues the same buffer right after it is refilled, keeping
									// the number of queued buffers constant during playback.
									waveOutWrite(m_target.m_device, b.Header, (uint)Marshal.SizeOf(b.Header));
									break;
								}
							}
							break;
					}
				}

				// Every message, handled or not, still reaches the base window procedure.
				base.WndProc(ref msg);
			}
		}
		[DllImport ("coredll.dll", EntryPoint="waveOutOpen", SetLastError=true)]
		private static extern MMSysError waveOutOpen(ref IntPtr device, uint deviceID,
			WAVEFORMATEX format, IntPtr callback, uint instanceData, DeviceFlags openFlags);
		[DllImport ("coredll.dll", EntryPoint="waveOutPrepareHeader", SetLastError=true)]
		private static extern MMSysError waveOutPrepareHeader(IntPtr device, WAVEHDR header, uint headerSize);

		[DllImport ("coredll.dll", EntryPoint="waveOutWrite", SetLastError=true)]
		private static extern MMSysError waveOutWrite(IntPtr device, WAVEHDR header, uint headerSize);

		[DllImport ("coredll.dll", EntryPoint="waveOutUnprepareHeader", SetLastError=true)]
		private static extern MMSysError waveOutUnprepareHeader(IntPtr device, WAVEHDR header, uint headerSize);

		[DllImport ("coredll.dll", EntryPoint="waveOutClose", SetLastError=true)]
		private static extern MMSysError waveOutClose(IntPtr device);

		[DllImport ("coredll.dll", EntryPoint="waveOutPause", SetLastError=true)]
		private static extern MMSysError waveOutPause(IntPtr device);

		[DllImport ("coredll.dll", EntryPoint="waveOutRestart", SetLastError=true)]
		private static extern MMSysError waveOutRestart(IntPtr device);

		[DllImport ("coredll.dll", EntryPoint="waveOutReset", SetLastError=true)]
		private static extern MMSysError waveOutReset(IntPtr device);

		[DllImport ("coredll.dll", EntryPoint="waveOutGetDevCaps", SetLastError=true)]
		private static extern MMSysError waveOutGetDevCaps(uint deviceID,
			[In, Out, MarshalAs(UnmanagedType.LPStruct)] ref WAVEOUTCAPS caps, uint size);

		[DllImport ("coredll.dll", EntryPoint="waveOutGetVolume", SetLastError=true)]
		private static extern MMSysError waveOutGetVolume(IntPtr device,
			ref uint volume);

		[DllImport ("coredll.dll", EntryPoint="waveOutSetVolume", SetLastError=true)]
		private static extern MMSysError waveOutSetVolume(IntPtr device,
			uint volume);

		IntPtr m_device;
		WaveBuffer[] m_buffers;
		WaveBufferFiller m_filler;
		WaveDevice.WaveMessageListener m_listener;
		
		public WaveDevice(WAVEFORMATEX format, WaveBuffer[] buffers, WaveBufferFiller filler) {
			MMSysError error = MMSysError.NOERROR;
			m_listener = new WaveDevice.WaveMessageListener(this); 
			m_filler = filler;
			// If opening fails this throws before any buffer is pinned, so nothing needs
			// unpinning.
			error = waveOutOpen(ref m_device, WAVE_MAPPER, format, m_listener.Hwnd, 0, DeviceFlags.CallbackWindow);
			CheckForError(error);

			m_buffers = buffers;
			// Each buffer is pinned and prepared before start() may write it; preparing requires
			// the open handle from the step above.
			foreach (WaveBuffer b in m_buffers) {
				PrepareHeader(b);
			}
		}

		public bool SupportsVolumeControl() {
			return DeviceSupportsVolumeControl((uint)m_device.ToInt32());
		}
		public void start() {
			// Set before the first write so WOM_DONE messages for early buffers are not dropped
			// while the rest are still being queued.
			m_listener.m_playing = true;
			MMSysError err;
			// Prime device
			foreach (WaveBuffer b in m_buffers) {
				// Buffers are filled and queued in array order; if a write throws, earlier buffers
				// stay queued and the later ones are never written.
				m_filler(this,b);
				err = waveOutWrite(m_device, b.Header, (uint)Marshal.SizeOf(b.Header));
				CheckForError(err);
			}
		}
		public void pause() {
			MMSysError error = waveOutPause(m_device);
			CheckForError(error);
		}

		public void resume() {
			MMSysError error = waveOutRestart(m_device);
			CheckForError(error);
		}

		public void stop() {
			// Cleared before waveOutReset, which marks all queued buffers as done, so the listener
			// does not refill and requeue them.
			m_listener.m_playing = false;
			MMSysError error = waveOutReset(m_device);
			CheckForError(error);
		}

		public void close() {
			// Stopping first means no buffer is still queued when its header is unprepared.
			stop();

			foreach(WaveBuffer b in m_buffers) {
				UnPrepareHeader(b);
			}
			
			MMSysError error = waveOutClose(m_device);
			CheckForError(error);
		}

		public int getVolume() {
			uint v = 0;
			MMSysError error = waveOutGetVolume(m_device, ref v);
			CheckForError(error);
			// Keeps only the low 16 bits; for example, a packed value of 0x8000C000 returns
			// 0xC000.
			return ((int)v) & 0x0000ffff;
		}

		public void setVolume(int volume) {
			uint v = (uint)volume;
			v = v & 0xffff;
			// Copies the level into both halves, so 0x1234 becomes 0x12341234; an input of 0x1FFFF
			// is masked to 0xFFFF first.
			v = v | (v << 0x10);
			MMSysError error = waveOutSetVolume(m_device, v);
			CheckForError(error);
		}

		private void PrepareHeader(WaveBuffer buffer) {
			// Pinning must come before preparing so lpData and the header address are fixed when
			// the driver records them.
			buffer.Pin();
			MMSysError error = waveOutPrepareHeader(m_device, buffer.Header, 
										(uint)Marshal.SizeOf(buffer.Header));
			CheckForError(error);
		}

		private void UnPrepareHeader(WaveBuffer buffer) {
			MMSysError error = waveOutUnprepareHeader(m_device, buffer.Header, 
				(uint)Marshal.SizeOf(buffer.Header));
			// The buffer is unpinned even when unprepare reports an error, and the error is thrown
			// only after that.
			buffer.UnPin();
			CheckForError(error);
		}

		/// <summary>
		/// Any nonzero result becomes a Win32Exception carrying the MMSysError value as its native
		/// error code.
		/// </summary>
		private static void CheckForError(MMSysError code) {
			if (code != MMSysError.NOERROR) {
				throw new System.ComponentModel.Win32Exception((int)code);
			}
		}

		/// <summary>
		/// Values count up from zero without gaps, so NOERROR is 0, ERROR is 1 and NODRIVERCB is
		/// 20.
		/// </summary>
		private enum MMSysError {
			NOERROR = 0,			
			ERROR,                 
			BADDEVICEID,          
			NOTENABLED,            
			ALLOCATED,            
			INVALHANDLE,        
			NODRIVER,             
			NOMEM,                 
			NOTSUPPORTED,   
			BADERRNUM,        
			INVALFLAG,          
			INVALPARAM,        
			HANDLEBUSY,        
			INVALIDALIAS,        
			BADDB,                 
			KEYNOTFOUND,        
			READERROR,            
			WRITEERROR,          
			DELETEERROR,        
			VALNOTFOUND,        
			NODRIVERCB,            
			LASTERROR = NODRIVERCB,      
		}
	}

	/// <summary>
	/// Owns one byte array and its header; the data pointer is filled in only when Pin runs.
	/// </summary>
	public class WaveBuffer {
		private WaveDevice.WAVEHDR m_header;

		private System.Runtime.InteropServices.GCHandle m_headerPin;
		private System.Runtime.InteropServices.GCHandle m_bufferPin;

		private byte[] m_buffer;

		public WaveDevice.WAVEHDR Header {
			get { return m_header; }
		}

		public byte[] Bytes {
			get { return m_buffer; }
		}

		public IntPtr HeaderPointer {
			// Returns IntPtr.Zero while unpinned, so an unpinned buffer matches no nonzero
			// WOM_DONE address.
			get { if (m_headerPin.IsAllocated) return m_headerPin.AddrOfPinnedObject();
				  else return IntPtr.Zero; }
		}

		/// <summary>
		/// Create Wave Buffer of the given size.
		/// </summary>
		/// <param name="size">buffer size</param>
		public WaveBuffer(int size) {
			m_header = new WaveDevice.WAVEHDR();
			// The length always covers the whole array, so the filler is expected to write every
			// byte of Bytes for each pass.
			m_header.dwBufferLength = (uint)size;

			m_buffer = new byte[size];


		}

		public void Pin() {
			// Pins both the header and the byte array, then points lpData at the pinned array;
			// UnPin must be called only after Pin, because GCHandle.Free throws on an unallocated
			// handle.
			m_headerPin = System.Runtime.InteropServices.GCHandle.Alloc((object)m_header, System.Runtime.InteropServices.GCHandleType.Pinned);
			m_bufferPin = System.Runtime.InteropServices.GCHandle.Alloc((object)m_buffer, System.Runtime.InteropServices.GCHandleType.Pinned);

			m_header.lpData = m_bufferPin.AddrOfPinnedObject();
		}

		public void UnPin() {
			m_headerPin.Free();
			m_bufferPin.Free();
		}
	}
}
