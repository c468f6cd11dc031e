/*
 * Keeps a managed mDNSPublisher reachable from a native object through a GCHandle whose value sits
 * in a 4-byte slot: hrz allocates an empty handle, hrx sets its target, hrw reads it back, and hry
 * frees it and zeroes the slot.
 */
using System;
using System.Runtime.InteropServices;

unsafe static partial class Module1
{
	/// <summary>
	/// Frees the GCHandle stored 4 bytes into the object; it uses the same +4 offset as
	/// hrq and hrr.
	/// </summary>
	internal static void hrm(mDNSForSimulator* _this)
	{
		hry((aae*)((byte*)_this + 4));
	}

	/// <summary>
	/// hrq and hrr both act on the publisher that hrx placed in the handle at offset 4.
	/// </summary>
	internal static void hrq(mDNSForSimulator* p)
	{
		MDNSServices.mDNSPublisher mDNSPublisher = hrw((aae*)((byte*)p + 4));
		mDNSPublisher.Publish();
	}

	internal static void hrr(mDNSForSimulator* p)
	{
		MDNSServices.mDNSPublisher mDNSPublisher = hrw((aae*)((byte*)p + 4));
		mDNSPublisher.UnPublish();
	}

	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static aae* hrz(aae* p)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(void**)p = handle.ToPointer();

		return p;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static aae* hrx(aae* p, MDNSServices.mDNSPublisher t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)p);
		gCHandle.Target = t;

		return p;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static void hry(aae* p)
	{
		// Zeroing the slot after Free leaves no stale handle value behind.
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)p);

		gCHandle.Free();

		*(int*)p = 0;
	}

	[System.Security.SecuritySafeCritical]
	internal static MDNSServices.mDNSPublisher hrw(aae* p)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)p);

		return (MDNSServices.mDNSPublisher)gCHandle.Target;
	}
}
