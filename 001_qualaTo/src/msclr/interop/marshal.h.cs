using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace msclr.interop
{
	#region marshal_context
	internal class marshal_context : IDisposable
	{
		internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

		public marshal_context()
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Cleanup runs only on an explicit Dispose; the false path does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				CleanUp();
		}

		private void CleanUp()
		{
			// Items are disposed in the order they were added. Entries that are not IDisposable
			// are skipped.
			for (LinkedList<object>.Enumerator it = _clean_up_list.GetEnumerator(); it.MoveNext(); )
			{
				IDisposable value = it.Current as IDisposable;
				if (value != null)
					value.Dispose();
			}
			// don't call Clear since the Dispose methods of
			// contained objects may want to remove themselves from the list
		}
	}
	#endregion
	#region NativeBuffer

	/// <summary>
	/// Holds a native buffer and frees it on disposal.
	/// </summary>
	internal class NativeBuffer : context_node_base, IDisposable
	{
		private unsafe sbyte* _ptr;

		private unsafe void Release()
		{
			sbyte* p = _ptr;
			if (p != null)
			{
				Marshal.FreeHGlobal((IntPtr)p);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			Release();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	#endregion
	#region MarshaledString

	/// <summary>
	/// Copies a managed string into a wide C-style string in unmanaged memory
	/// and sets this string as the to_object argument. On disposal, it will
	/// free the memory as expected.
	/// </summary>
	internal class MarshaledString : context_node_base, IDisposable
	{
		private IntPtr _ip;

		public unsafe MarshaledString(char** _to_object, string _from_object)
		{
			// This allocates a null-terminated UTF-16 copy in unmanaged memory. The caller's
			// pointer refers to it only until Dispose frees it.
			_ip = Marshal.StringToHGlobalUni(_from_object);
			*_to_object = (char*)_ip.ToPointer();
		}

		private void Release()
		{
			// A null source string yields IntPtr.Zero, so there is nothing to free.
			if (_ip != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(_ip);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			Release();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	#endregion
}
