/*
 * Links native structures to managed objects by keeping a GCHandle, cut to a 32-bit int, in the
 * first four bytes of each slot. The Alloc and makeRef helpers write a new handle into a slot, the
 * Get and Set helpers read or replace its target, and the Free helpers release it and zero the
 * slot. UpdateServiceList reads the service slot and the dictionary slot at fixed offsets inside
 * the discovery structure and rebuilds the dictionary from the service's list. The string helpers
 * turn managed strings into ANSI bytes for hdn, and getMachineNameFromFullName pulls a lowercase
 * host name out of an mDNS full name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using CtgServer;
using MDNSServices;

internal static partial class Module1
{
	internal static unsafe ConnectionNode* SignalListSentinel(ConnectionSignalList* list)
	{
		// Treats the list header itself as a node pointer without reading any field.
		return (ConnectionNode*)list;
	}

	internal static unsafe ConnectionNode* SignalListFirst(ConnectionSignalList* list)
	{
		// Reads the node pointer stored 4 bytes into the list header.
		return *(ConnectionNode**)((byte*)list + 4);
	}

	internal static unsafe void ConvertToWideString(sbyte* from, sbyte* fromEnd, std.eg* to)
	{
		gfd(from, fromEnd, to, pal());
	}

	internal static unsafe void TraceMessage(CtgServerManager* manager, std.eg* trace)
	{
	}

	internal static unsafe void HandleResponse(CtgServerManager* manager, std.fk* paramsAndValues, IUnifiedResponseSource* source)
	{
	}

	internal static unsafe void ReleaseResponseSource(CtgServerManager* manager, IUnifiedResponseSource* source)
	{
	}

	internal static unsafe void ManagedStringToStdString(string s, std.eh* os)
	{
		// The ANSI copy is freed right after hdn returns, so hdn gets only a brief view of these
		// bytes. Its length is a byte count up to the NUL, so "abc" gives 3.
		IntPtr buffer = Marshal.StringToHGlobalAnsi(s);
		sbyte* chars = (sbyte*)buffer.ToPointer();
		uint length = 0u;
		while (chars[length] != 0)
		{
			length++;
		}
		hdn(os, chars, length);
		Marshal.FreeHGlobal(buffer);
	}

	[SecuritySafeCritical]
	internal static unsafe CtgStreaming.CtgServerControl GetControl(yx* root)
	{
		// If the stored target is not a CtgServerControl, the cast throws. A null target returns
		// null.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		return (CtgStreaming.CtgServerControl)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe yx* SetControl(yx* root, CtgStreaming.CtgServerControl control)
	{
		// Changes the existing handle in place, so AllocControl must have filled the slot first.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Target = control;
		return root;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeControl(yx* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		// Zeroing marks the slot empty. After this, any getter on the slot fails, because
		// GCHandle.FromIntPtr rejects zero.
		handle.Free();
		*(int*)root = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe yx* AllocControl(yx* root)
	{
		*(int*)root = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt32();
		return root;
	}

	internal static unsafe void UpdateServiceList(mDNSDiscovery* discovery)
	{
		// The service slot sits at byte offset 116 and the dictionary slot at 128 inside the
		// discovery structure.
		zh* service = (zh*)((byte*)discovery + 116);
		if (get_IMDNSServiceTarget(service) != null)
		{
			Console.WriteLine("mDNS updated");
			zf* services = (zf*)((byte*)discovery + 128);
			// Swapping in an empty dictionary drops every earlier entry, so the list holds only
			// the service's current keys.
			SetServiceList(services, new Dictionary<string, MDNSServiceItem>());
			foreach (string key in GetIMDNSService(service).ServiceList.Keys)
			{
				if (!ServiceListTarget(services).ContainsKey(key))
				{
					ServiceListTarget(services).Add(key, GetIMDNSService(service).ServiceList[key]);
				}
			}
		}
	}

	internal static string getMachineNameFromFullName(string fullName, string type)
	{
		// For ("Host;x._simse._tcp.local", "_simse._tcp"), ".\_simse.\_tcp" is found at index 6,
		// giving "host;x" and then "host". For "Sim PC1._simventures._tcp" the result is "pc1". A
		// separator at position 0 is kept, and a missing type returns null.
		int index = fullName.IndexOf("." + type);
		if (index < 0)
		{
			return null;
		}
		string name = fullName.Substring(0, index).ToLower();
		if (type.ToLower().Contains("_simse._tcp"))
		{
			index = name.IndexOf(";");
			if (index > 0)
			{
				name = name.Substring(0, index);
			}
		}
		else if (type.ToLower().Contains("_simventures._tcp"))
		{
			index = name.IndexOf(" ");
			if (index > 0)
			{
				name = name.Substring(index + 1);
			}
		}
		return name;
	}

	internal static unsafe void mDNSDiscovery_MarshalString(string s, std.eh* os)
	{
		// Works the same way as ManagedStringToStdString.
		IntPtr buffer = Marshal.StringToHGlobalAnsi(s);
		sbyte* chars = (sbyte*)buffer.ToPointer();
		uint length = 0u;
		while (chars[length] != 0)
		{
			length++;
		}
		hdn(os, chars, length);
		Marshal.FreeHGlobal(buffer);
	}

	[SecuritySafeCritical]
	internal static unsafe Dictionary<string, MDNSServiceItem> ServiceListTarget(zf* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		return (Dictionary<string, MDNSServiceItem>)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe Dictionary<string, MDNSServiceItem> GetServiceList(zf* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		return (Dictionary<string, MDNSServiceItem>)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe zf* SetServiceList(zf* root, Dictionary<string, MDNSServiceItem> services)
	{
		// Replaces the target of the handle already in the slot; no new handle is allocated.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Target = services;
		return root;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeServiceList(zf* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Free();
		*(int*)root = 0;
	}

	internal static unsafe zf* CopyServiceList(zf* root, zf* source)
	{
		GCHandle sourceHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)source));
		*(int*)root = GCHandle.ToIntPtr(GCHandle.Alloc(sourceHandle.Target)).ToInt32();
		return root;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe zf* AllocServiceList(zf* root)
	{
		*(int*)root = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt32();
		return root;
	}

	[SecuritySafeCritical]
	internal static unsafe IMDNSService GetIMDNSService(zh* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		return (IMDNSService)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe IMDNSService get_IMDNSServiceTarget(zh* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		return (IMDNSService)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe zh* SetIMDNSServiceTarget(zh* root, IMDNSService value)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Target = value;
		return root;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeIMDNSService(zh* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Free();
		*(int*)root = 0;
	}

	internal static unsafe zh* IMDNSServicemakeRef(zh* root, IMDNSService value)
	{
		*(int*)root = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToInt32();
		return root;
	}

	[SecuritySafeCritical]
	internal static unsafe string GetString(zi* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		return (string)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeString(zi* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Free();
		*(int*)root = 0;
	}

	internal static unsafe zi* stringmakeRef(zi* root, string value)
	{
		*(int*)root = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToInt32();
		return root;
	}
}
