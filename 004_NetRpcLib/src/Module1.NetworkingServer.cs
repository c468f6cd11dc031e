/*
 * Bridges calls on native structures to managed code and supplies the container helpers those
 * structures use. Most NetworkingServerManager entry points ignore their native pointer and act on
 * process-wide managed objects: the debrief connection thread, the ServerFacade and
 * SapsManikinService singletons, WMI signal readings, and registry access-point settings. hua
 * stops reading those settings after its first failure by setting the static flag dkd. The
 * Active.gn accessors, the string routines and the DiscoveryReason map helpers work purely on raw
 * byte offsets, so those offsets must match the layout of the memory passed in.
 */
using System;
using System.Runtime.InteropServices;

unsafe static partial class Module1
{
	/// <summary>
	/// Reports whether the access-point settings read from the registry are in OP mode. Once any
	/// call throws, dkd is set, and while it stays set every later call returns false at once
	/// without reading the registry.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool hua()
	{
		try
		{
			if (dkd)
			{
				return false;
			}

			ZalrevelUtil.RalinkAPSettingsSubSet ralinkAPSettingsSubSet = new ZalrevelUtil.RalinkAPSettingsSubSet();

			ralinkAPSettingsSubSet.ReadSettingsFromRegistry();

			return ralinkAPSettingsSubSet.IsOPMode();
		}
		catch (Exception)
		{
		    dkd = true;
			return false;
		}
	}

	internal static int GetManagedWIFIStrength()
	{
        bool bActiveOnly = true;
        int iSignalStrength = -1;

        try
        {
            // The WHERE clause already filters on active, and the loop checks Active again before
            // using a row.
            System.Management.ObjectQuery query =
                    new System.Management.ObjectQuery("SELECT * FROM MSNdis_80211_ReceivedSignalStrength Where active = true");

            System.Management.ManagementScope scope = new System.Management.ManagementScope("root\\wmi");            

	        System.Management.ManagementObjectSearcher managementObjectSearcher = new System.Management.ManagementObjectSearcher(scope, query);
            foreach (System.Management.ManagementObject share in managementObjectSearcher.Get())
            {
                bool bActive = (bool)share["Active"];

                if (bActive == bActiveOnly)
                {
                    string strSignalStrength = share["Ndis80211ReceivedSignalStrength"].ToString();
                    // Empty readings are skipped. A non-numeric one makes int.Parse throw, which
                    // ends the loop in the catch below while keeping any value already found.
                    if (strSignalStrength != "")
                    {
                        int i = int.Parse(strSignalStrength);

                        // Maps a raw reading linearly with integer division truncating toward
                        // zero: -30 gives 100, -60 gives -2400/60 + 100 = 60, -90 gives 20, and
                        // -31 gives -80/60 = -1, so 99.
                        int iStrength = ((i + 30) * 80 / 60) + 100;

                        // -1 means nothing has been chosen yet. After that, only a lower mapped
                        // value replaces the current one, so the minimum over all active adapters
                        // is returned.
                        if ((iSignalStrength == -1) || (iStrength < iSignalStrength))
                        {
                            iSignalStrength = iStrength;
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }

        return iSignalStrength;

	}

	/// <summary>
	/// Untyped entry point: casts the pointer to NetworkingServerManager and returns what huj
	/// returns, so callers must pass that type.
	/// </summary>
	internal static uint StaticUpdateWLanStrength(void* nsm)
	{
		return huj((NetworkingServerManager*)nsm);
	}

	internal static void huk(NetworkingServerManager* _this)
	{
        // Each call creates and starts a new thread running DebriefConnectionClass.run. The Thread
        // object is not kept, so later control goes through the static stop, pauseChecking and
        // resumeChecking calls below.
        System.Threading.Thread t = new System.Threading.Thread(DebriefConnectionClass.run);
        t.Name = "DebriefSystemConnection";
        t.Start();
	}

	/// <summary>
	/// hul, hum and hun ignore _this and forward to the static DebriefConnectionClass controls, so
	/// they affect the shared checker whichever manager calls them.
	/// </summary>
	internal static void hul(NetworkingServerManager* _this)
	{
        DebriefConnectionClass.stop();
    }

	internal static void hum(NetworkingServerManager* _this)
	{
        DebriefConnectionClass.pauseChecking();
    }

	internal static void hun(NetworkingServerManager* _this)
	{
        DebriefConnectionClass.resumeChecking();
    }

	/// <summary>
	/// Shutdown order: clients are told the server mode is Normal before the facade is closed, and
	/// only then is the debrief checker stopped. Always returns 0, and exceptions from these calls
	/// are not caught here.
	/// </summary>
	internal static int hue(NetworkingServerManager* _this)
	{
	    NetRpcLib.Wcf.Server.SapsManikinService.sGet().StartingModeUpdateClientsCallback(NetRpcLib.Wcf.ServerMode.Normal);
	    NetDataLib.ServerFacade.sGet().Close();
        DebriefConnectionClass.stop();
		return 0;
	}

	/// <summary>
	/// Looks up a send job by name, reading the native string up to its NUL terminator. Returns -1
	/// when the facade has no such job; otherwise it sends the job with Send(true) and returns 0.
	/// </summary>
	internal static int huf(NetworkingServerManager* _this, sbyte* aJobName)
	{		
        NetDataLib.DataTransmitJob djob = NetDataLib.ServerFacade.sGet().GetSendJob(new string(aJobName));
        if (djob == null)
          return -1;
        djob.Send(true);

        return 0;
	}

	/// <summary>
	/// hug and hui only pass the value to the ServerFacade singleton; _this is not used.
	/// </summary>
	internal static void hug(NetworkingServerManager* _this, int manikinType)
	{
        NetDataLib.ServerFacade.sGet().setManikinTypeAsInt(manikinType);
	}

	internal static void hui(NetworkingServerManager* _this, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isVirtualManikin)
	{
        NetDataLib.ServerFacade.sGet().setIsVirtualManikin(isVirtualManikin);
	}

	/// <summary>
	/// Replaces the value at +52 and reports both sides: the element at +4 gets the previous value
	/// and the one at +28 the new one. For example, changing 3 to 5 calls hvg(+4, 3) and then
	/// hvg(+28, 5). The old value must be saved before the store, and the second call reads the
	/// field back after it.
	/// </summary>
	internal static void huu(Active.gn* _this, int value_)
	{
		int num = *(int*)((byte*)_this + 52);
		*(int*)((byte*)_this + 52) = value_;
		hvg((go*)((byte*)_this + 4), num);
		hvg((go*)((byte*)_this + 28), *(int*)((byte*)_this + 52));
	}

	/// <summary>
	/// huv and huw expose those same two elements, at +28 and +4, by address.
	/// </summary>
	internal static go* huv(Active.gn* _this)
	{
		return (go*)((byte*)_this + 28);
	}

	internal static go* huw(Active.gn* _this)
	{
		return (go*)((byte*)_this + 4);
	}

	internal static void hux(Active.gn* _this)
	{
	}

	/// <summary>
	/// Reads the int at +56, next to the +52 value that hva returns and huu sets.
	/// </summary>
	internal static int huz(Active.gn* _this)
	{
		return *(int*)((byte*)_this + 56);
	}

	internal static int hva(Active.gn* _this)
	{
		return *(int*)((byte*)_this + 52);
	}

	#region initializers

	/// <summary>
	/// Each initializer assigns one static from a single call: pap for dft, dfr, dkk and dki, and
	/// paq for dfp and dkg.
	/// </summary>
	internal static void hrf()
	{
		dft = pap();
	}

	internal static void hrg()
	{
		dfr = pap();
	}

	internal static void hrh()
	{
		dfp = paq();
	}

	internal static void htt()
	{
		dkk = pap();
	}

	internal static void htu()
	{
		dki = pap();
	}

	internal static void htv()
	{
		dkg = paq();
	}

	internal static void hst()
	{
	}

	#endregion

	#region string helpers

	/// <summary>
	/// hsa and hsb turn the three-way result of hss into equality and inequality.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool hsa(std.eh* _Left, sbyte* _Right)
	{
		return hss(_Left, _Right) == 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool hsb(std.eh* _Left, sbyte* _Right)
	{
		return hss(_Left, _Right) != 0;
	}

	/// <summary>
	/// Compares bytes as unsigned values, so 0x80 sorts after 0x7F. Returns -1 or 1 at the first
	/// difference, and 0 when all _Count bytes match or _Count is 0.
	/// </summary>
	internal static int hsq(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		for (uint i = 0u; i < _Count; i++)
		{
			byte left = ((byte*)_First1)[i];
			byte right = ((byte*)_First2)[i];

			if (left < right)
			{
				return -1;
			}

			if (left > right)
			{
				return 1;
			}
		}

		return 0;
	}

	/// <summary>
	/// Orders by the common prefix first, then by length: "ab" (2) against "abc" (3) ties on two
	/// bytes and returns -1.
	/// </summary>
	internal static int hsr(sbyte* _Left, uint _Left_size, sbyte* _Right, uint _Right_size)
	{
		// The count is the smaller size, so hsq never reads past the shorter buffer.
		uint count = _Left_size >= _Right_size ? _Right_size : _Left_size;

		int result = hsq(_Left, _Right, count);
		if (result != 0)
		{
			return result;
		}

		if (_Left_size < _Right_size)
		{
			return -1;
		}

		return _Left_size > _Right_size ? 1 : 0;
	}

	/// <summary>
	/// wmemset and hii both fill a run of chars and return the start pointer; a count of 0 writes
	/// nothing.
	/// </summary>
	internal static char* wmemset(char* _S, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char _C, uint _N)
	{
		char* dest = _S;
		for (; _N > 0u; _N--)
		{
			*dest = _C;
			dest++;
		}

		return _S;
	}

	internal static char* hii(char* _First, uint _Count, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char _Ch)
	{
		char* dest = _First;
		for (uint remaining = _Count; remaining > 0u; remaining--)
		{
			*dest = _Ch;
			dest++;
		}

		return _First;
	}

	/// <summary>
	/// Fills _Count chars from _Off with _Ch. The caller must keep _Off + _Count inside the current
	/// buffer, since nothing here checks it.
	/// </summary>
	internal static void hqz(std.eg* _this, uint _Off, uint _Count, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char _Ch)
	{
		// The capacity at +20 selects the storage: at 8 or more the chars live at the pointer
		// stored first, below 8 they are held inside the object itself.
		char* buffer = 8u <= *(uint*)((byte*)_this + 20) ? *(char**)_this : (char*)_this;

		if (_Count == 1u)
		{
			buffer[_Off] = _Ch;
		}
		else
		{
			char* dest = buffer + _Off;
			for (uint remaining = _Count; remaining > 0u; remaining--)
			{
				*dest = _Ch;
				dest++;
			}
		}
	}

	/// <summary>
	/// Changes capacity only when _Newcap can hold the current size at +16 and differs from the
	/// capacity at +20; otherwise it does nothing.
	/// </summary>
	internal static void hok(std.eg* _this, uint _Newcap)
	{
		uint size = *(uint*)((byte*)_this + 16);

		if (size <= _Newcap && *(uint*)((byte*)_this + 20) != _Newcap)
		{
			// When hgo succeeds, the saved size is written back and the terminator is restored at
			// that index.
			if (hgo(_this, _Newcap, true))
			{
				*(uint*)((byte*)_this + 16) = size;

				// The buffer is chosen again after hgo, because the new capacity may have moved
				// the chars between inline and pointed-to storage.
				char* buffer = 8u <= *(uint*)((byte*)_this + 20) ? *(char**)_this : (char*)_this;
				buffer[size] = '\0';
			}
		}
	}

	/// <summary>
	/// Reserves room for the whole range first, then lets the input-iterator overload copy it.
	/// </summary>
	internal static void hns(std.eg* _this, sbyte* _First, sbyte* _Last, std.forward_iterator_tag __unnamed002)
	{
		hok(_this, (uint)(_Last - _First));
		hns(_this, _First, _Last, default(std.input_iterator_tag));
	}

	internal static sbyte* hoi(std.di* _this)
	{
		return *(sbyte**)_this;
	}

	internal static sbyte* hoj(sbyte* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// hoo and hpe give the byte distance as an int, e.g. 10 for pointers 10 bytes apart, and a
	/// negative value when _Last precedes _First.
	/// </summary>
	internal static int hoo(sbyte* _First, sbyte* _Last)
	{
		return (int)(_Last - _First);
	}

	internal static int hpe(sbyte* _First, sbyte* _Last, std.random_access_iterator_tag __unnamed002)
	{
		return (int)(_Last - _First);
	}

	/// <summary>
	/// Ignores _Right and returns _this unchanged.
	/// </summary>
	internal static std.jx* hrb(std.jx* _this, std.yi* _Right)
	{
		return _this;
	}

	internal static std.yi* hrd(std.yi* _Arg)
	{
		return _Arg;
	}

	#endregion

	#region discovery reason map

	/// <summary>
	/// Node layout used below: links at 0, 4 and 8, flag bytes at 12 and 13, and the
	/// DiscoveryReason key at 16 of a 24-byte node. Iterators hold a single node pointer, and
	/// _Plist is ignored.
	/// </summary>
	internal static std.zj* hlq(std.zj* _this, std.zo* _Pnode, std.zp* _Plist)
	{
		*(std.zo**)_this = _Pnode;
		return _this;
	}

	/// <summary>
	/// Iterators compare by their node pointer alone.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool hlr(std.zd* _this, std.zd* _Right)
	{
		return *(int*)_this != *(int*)_Right;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool hls(std.zd* _this, std.zd* _Right)
	{
		return *(int*)_this == *(int*)_Right;
	}

	internal static std.zk* hlu(std.zd* _this)
	{
		// Follows the iterator's node pointer to the stored element at +16.
		return (std.zk*)(*(byte**)_this + 16);
	}

	/// <summary>
	/// Releases _Count nodes of 24 bytes each through hie.
	/// </summary>
	internal static void hlv(std.zq* _this, std.zo* _Ptr, uint _Count)
	{
		hie(_Ptr, _Count, 24u);
	}

	internal static std.zp* hlw(std.zl* _this)
	{
		return (std.zp*)_this;
	}

	internal static std.zq* hlx(std.zl* _this)
	{
		return (std.zq*)_this;
	}

	/// <summary>
	/// Stores the result of hmp, as an int, in the first slot.
	/// </summary>
	internal static void hly(std.zl* _this)
	{
		*(int*)_this = (int)hmp(_this);
	}

	internal static std.zo** hlz(std.zo* _Pnode)
	{
		return (std.zo**)((byte*)_Pnode + 8);
	}

	internal static std.zo** hma(std.zo* _Pnode)
	{
		return (std.zo**)((byte*)_Pnode + 4);
	}

	internal static std.zo** hmb(std.zo* _Pnode)
	{
		return (std.zo**)_Pnode;
	}

	/// <summary>
	/// The first slot of the header holds the head node pointer; hmw and hmx read its +4 and +8
	/// links.
	/// </summary>
	internal static std.zo** hmc(std.zg* _this)
	{
		return *(std.zo***)_this;
	}

	internal static std.zo* hme(std.zr* _this)
	{
		return *(std.zo**)_this;
	}

	internal static std.zt* hmf(std.zs* _this)
	{
		return (std.zt*)_this;
	}

	internal static std.zp* hmg(std.zt* _this)
	{
		return (std.zp*)_this;
	}

	internal static std.zq* hmh(std.zt* _this)
	{
		return (std.zq*)_this;
	}

	/// <summary>
	/// Runs hna on the node slot and returns the same iterator.
	/// </summary>
	internal static std.zd* hlt(std.zd* _this)
	{
		hna((std.zr*)_this);
		return _this;
	}

	internal static std.zd* hmi(std.zd* _this, std.zo* _Pnode, std.zp* _Plist)
	{
		*(std.zo**)_this = _Pnode;
		return _this;
	}

	/// <summary>
	/// Empty iterator: the node slot is set to 0, as the second hnb overload also does.
	/// </summary>
	internal static std.zd* hmi(std.zd* _this)
	{
		*(int*)_this = 0;
		return _this;
	}

	internal static std.zk* hmj(std.zo* _Pnode)
	{
		return (std.zk*)((byte*)_Pnode + 16);
	}

	internal static std.zo** hmk(std.zo* _Pnode)
	{
		return (std.zo**)((byte*)_Pnode + 8);
	}

	internal static std.zo** hml(std.zo* _Pnode)
	{
		return (std.zo**)((byte*)_Pnode + 4);
	}

	internal static std.zo** hmm(std.zo* _Pnode)
	{
		return (std.zo**)_Pnode;
	}

	internal static void hmn(std.zu* _this, std.zo* _Ptr, uint _Count)
	{
		hie(_Ptr, _Count, 24u);
	}

	internal static uint* hmo(std.zl* _this)
	{
		return (uint*)((byte*)_this + 4);
	}

	internal static std.zo** pxa(std.zl* _this)
	{
		return (std.zo**)_this;
	}

	internal static std.zk* hms(std.zo* _Pnode)
	{
		return (std.zk*)((byte*)_Pnode + 16);
	}

	internal static sbyte* hmt(std.zo* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13);
	}

	internal static sbyte* hmu(std.zo* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 12);
	}

	internal static std.zo** hmw(std.zg* _this)
	{
		return (std.zo**)(*(byte**)_this + 4);
	}

	internal static std.zo** hmx(std.zg* _this)
	{
		return (std.zo**)(*(byte**)_this + 8);
	}

	/// <summary>
	/// Frees a subtree. While the node's +13 flag is 0, it recurses down the +8 link, then reads
	/// the +0 link before hie frees the node. The +0 side is walked by the loop, so recursion depth
	/// follows only the +8 links.
	/// </summary>
	internal static void hmz(std.zg* _this, std.zo* _Rootnode)
	{
		while (*((sbyte*)_Rootnode + 13) == 0)
		{
			hmz(_this, *(std.zo**)((byte*)_Rootnode + 8));
			std.zo* next = *(std.zo**)_Rootnode;
			hie(_Rootnode, 1u, 24u);
			_Rootnode = next;
		}
	}

	internal static std.zr* hnb(std.zr* _this, std.zo* _Pnode, std.zp* _Plist)
	{
		*(std.zo**)_this = _Pnode;
		return _this;
	}

	internal static std.zr* hnb(std.zr* _this)
	{
		*(int*)_this = 0;
		return _this;
	}

	internal static sbyte* hne(std.zo* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13);
	}

	internal static sbyte* hnf(std.zo* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 12);
	}

	/// <summary>
	/// hng and hnh allocate _Count 24-byte nodes through hgg, with its third argument set to true.
	/// </summary>
	internal static std.zo* hng(std.zq* _this, uint _Count)
	{
		return (std.zo*)hgg(_Count, 24u, true);
	}

	internal static std.zp* pxb(std.zl* _this)
	{
		return (std.zp*)_this;
	}

	internal static std.zt* pxd(std.zs* _this)
	{
		return (std.zt*)_this;
	}

	internal static std.zp* pxe(std.zt* _this)
	{
		return (std.zp*)_this;
	}

	internal static std.zo* hnh(std.zu* _this, uint _Count)
	{
		return (std.zo*)hgg(_Count, 24u, true);
	}

	/// <summary>
	/// hnj and pxh forward the key lookup to hnt and hnu and return the result slot those calls
	/// filled.
	/// </summary>
	internal static std.zv* hnj(std.ze* _this, std.zv* result, mDNSDiscovery.DiscoveryReason* _Keyval)
	{
		hnt(_this, result, _Keyval);
		return result;
	}

	internal static std.zv* pxh(std.ze* _this, std.zv* result, mDNSDiscovery.DiscoveryReason* _Keyval)
	{
		hnu(_this, result, _Keyval);
		return result;
	}

	internal static mDNSDiscovery.DiscoveryReason* hnk(mDNSDiscovery.DiscoveryReason* _Arg)
	{
		return _Arg;
	}

	internal static std.zk* hnl(std.zk* _Val)
	{
		return _Val;
	}

	internal static std.zo** hnm(std.zo** _Val)
	{
		return _Val;
	}

	internal static void hnn(std.zq* _this, std.zo** _Ptr)
	{
	}

	/// <summary>
	/// hno, hny and hoc zero the two 4-byte slots at 0 and 4. The +4 slot is the one that hpu, hmo
	/// and pxg read as an unsigned value.
	/// </summary>
	internal static std.zs* hno(std.zs* _this, std._One_then_variadic_args_t __unnamed000, std.zm* _Val1, std._Zero_then_variadic_args_t* _Val2)
	{
		*(int*)_this = 0;
		*(int*)((byte*)_this + 4) = 0;
		return _this;
	}

	internal static void hnp(std.zq* _this, std.zk* _Ptr)
	{
	}

	/// <summary>
	/// hnq, hob and hpa copy *_Val into *_Ptr, and do nothing when _Ptr is null.
	/// </summary>
	internal static void hnq(std.zq* _this, std.zo** _Ptr, std.zo** _Val)
	{
		if (_Ptr != null)
		{
			*_Ptr = *_Val;
		}
	}

	internal static void hnv(std.zu* _Al, std.zo** _Ptr)
	{
	}

	internal static std.zm* hnw(std.zm* _Arg)
	{
		return _Arg;
	}

	internal static std._Zero_then_variadic_args_t* hnx(std._Zero_then_variadic_args_t* _Arg)
	{
		return _Arg;
	}

	internal static std.zt* hny(std.zt* _this, std._Zero_then_variadic_args_t __unnamed000)
	{
		*(int*)_this = 0;
		*(int*)((byte*)_this + 4) = 0;
		return _this;
	}

	internal static void hnz(std.zu* _Al, std.zk* _Ptr)
	{
	}

	internal static std.zo** hoa(std.zo** _Arg)
	{
		return _Arg;
	}

	internal static void hob(std.zu* _Al, std.zo** _Ptr, std.zo** _Val)
	{
		if (_Ptr != null)
		{
			*_Ptr = *_Val;
		}
	}

	internal static std.zp* hoc(std.zp* _this)
	{
		*(int*)_this = 0;
		*(int*)((byte*)_this + 4) = 0;
		return _this;
	}

	internal static std.zq* hod(std.zq* _this)
	{
		return _this;
	}

	internal static std.zm* hoe(std.zl* _this)
	{
		return (std.zm*)_this;
	}

	internal static mDNSDiscovery.DiscoveryReason* hof(std.zg* _this, std.zo* _Pnode)
	{
		return (mDNSDiscovery.DiscoveryReason*)((byte*)_Pnode + 16);
	}

	/// <summary>
	/// Stores the node that hpb finds for _Keyval into the iterator result.
	/// </summary>
	internal static std.zj* hog(std.zg* _this, std.zj* result, mDNSDiscovery.DiscoveryReason* _Keyval)
	{
		*(int*)result = (int)hpb(_this, _Keyval);
		return result;
	}

	/// <summary>
	/// Keys are ordered by their int value with strict less-than, so equal keys compare false both
	/// ways; hpd applies the same rule.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool hoh(std.zm* _this, mDNSDiscovery.DiscoveryReason* _Left, mDNSDiscovery.DiscoveryReason* _Right)
	{
		return *(int*)_Left < *(int*)_Right;
	}

	internal static std.zm* hol(std.zs* _this)
	{
		return (std.zm*)_this;
	}

	internal static std.zu* hom(std.zu* _this)
	{
		return _this;
	}

	internal static mDNSDiscovery.DiscoveryReason* hon(std.zg* _this, std.zk* _Val)
	{
		return (mDNSDiscovery.DiscoveryReason*)_Val;
	}

	internal static mDNSDiscovery.DiscoveryReason* hop(mDNSDiscovery.DiscoveryReason* _Arg)
	{
		return _Arg;
	}

	internal static std.zx* hoq(std.zx* _this, mDNSDiscovery.DiscoveryReason* _Val)
	{
		*(mDNSDiscovery.DiscoveryReason**)_this = _Val;
		return _this;
	}

	internal static std.ei* hor(std.ei* _this)
	{
		return _this;
	}

	/// <summary>
	/// hos and hox build a node from the key arguments with hpj or hpp. hpk then links it in at the
	/// _Where hint, passing the element at +16 together with the node.
	/// </summary>
	internal static std.zj* hos(std.zg* _this, std.zj* result, std.zd _Where, std.piecewise_construct_t* piecewise, std.zx* keyArgs, std.ei* valueArgs)
	{
		std.zo* node = hpj((std.zl*)_this, piecewise, keyArgs, valueArgs);
		hpk(_this, result, _Where, (std.zk*)((byte*)node + 16), node);
		return result;
	}

	internal static mDNSDiscovery.DiscoveryReason* hov(mDNSDiscovery.DiscoveryReason* _Arg)
	{
		return _Arg;
	}

	internal static std.zy* how(std.zy* _this, mDNSDiscovery.DiscoveryReason* _Val)
	{
		*(mDNSDiscovery.DiscoveryReason**)_this = _Val;
		return _this;
	}

	internal static std.zj* hox(std.zg* _this, std.zj* result, std.zd _Where, std.piecewise_construct_t* piecewise, std.zy* keyArgs, std.ei* valueArgs)
	{
		std.zo* node = hpp((std.zl*)_this, piecewise, keyArgs, valueArgs);
		hpk(_this, result, _Where, (std.zk*)((byte*)node + 16), node);
		return result;
	}

	internal static void hoy(std.zu* _this, std.zo** _Ptr)
	{
	}

	internal static void hoz(std.zu* _this, std.zk* _Ptr)
	{
	}

	internal static void hpa(std.zu* _this, std.zo** _Ptr, std.zo** _Val)
	{
		if (_Ptr != null)
		{
			*_Ptr = *_Val;
		}
	}

	internal static mDNSDiscovery.DiscoveryReason* hpc(std.zk* _Val)
	{
		return (mDNSDiscovery.DiscoveryReason*)_Val;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool hpd(std.zg* _this, mDNSDiscovery.DiscoveryReason* _Left, mDNSDiscovery.DiscoveryReason* _Right)
	{
		return *(int*)_Left < *(int*)_Right;
	}

	internal static std.zm* pxi(std.zl* _this)
	{
		return (std.zm*)_this;
	}

	internal static std.zm* pxj(std.zs* _this)
	{
		return (std.zm*)_this;
	}

	internal static std.zx* hpf(std.zx* _this, mDNSDiscovery.DiscoveryReason* _This_arg)
	{
		*(mDNSDiscovery.DiscoveryReason**)_this = _This_arg;
		return _this;
	}

	internal static std.piecewise_construct_t* hpg(std.piecewise_construct_t* _Arg)
	{
		return _Arg;
	}

	internal static std.zx* hph(std.zx* _Arg)
	{
		return _Arg;
	}

	internal static std.ei* hpi(std.ei* _Arg)
	{
		return _Arg;
	}

	internal static std.zj* hpl(std.zj* _Arg)
	{
		return _Arg;
	}

	internal static std.zj* hpm(std.zj* _Arg)
	{
		return _Arg;
	}

	internal static std.zy* hpn(std.zy* _this, mDNSDiscovery.DiscoveryReason* _This_arg)
	{
		*(mDNSDiscovery.DiscoveryReason**)_this = _This_arg;
		return _this;
	}

	internal static std.zy* hpo(std.zy* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// hpq and hqe run hpv on the iterator's node slot and return the same iterator.
	/// </summary>
	internal static std.zd* hpq(std.zd* _this)
	{
		hpv((std.zr*)_this);
		return _this;
	}

	/// <summary>
	/// hpr and hpt free exactly one 24-byte node.
	/// </summary>
	internal static void hpr(std.zl* _this, std.zo* _Pnode)
	{
		hie(_Pnode, 1u, 24u);
	}

	internal static void hpt(std.zg* _this, std.zo* _Newnode)
	{
		hie(_Newnode, 1u, 24u);
	}

	/// <summary>
	/// Reads the unsigned value at +4 of the header.
	/// </summary>
	internal static uint hpu(std.zg* _this)
	{
		return *(uint*)((byte*)_this + 4);
	}

	internal static uint* pxg(std.zl* _this)
	{
		return (uint*)((byte*)_this + 4);
	}

	internal static std.ei* hpw(std.ei* _this, std._Exact_args_t __unnamed000)
	{
		return _this;
	}

	internal static std.aaa* hpx(std.aaa* _this, mDNSDiscovery.DiscoveryReason* _Arg)
	{
		*(mDNSDiscovery.DiscoveryReason**)_this = _Arg;
		return _this;
	}

	internal static std.zk* hpz(std.zk* _Arg)
	{
		return _Arg;
	}

	internal static std.aab* hqc(std.aab* _this, mDNSDiscovery.DiscoveryReason* _Arg)
	{
		*(mDNSDiscovery.DiscoveryReason**)_this = _Arg;
		return _this;
	}

	internal static std.zj* hqe(std.zj* _this)
	{
		hpv((std.zr*)_this);
		return _this;
	}

	/// <summary>
	/// hqf, hqg, hqh and hqi ignore their argument and return the same constant, which is
	/// 4294967295 divided by 24, rounded down.
	/// </summary>
	internal static uint hqf(std.zg* _this)
	{
		return 178956970u;
	}

	internal static uint hqg(std.zq* _this, std._Nil __unnamed000)
	{
		return 178956970u;
	}

	internal static std.zq* pxc(std.zl* _this)
	{
		return (std.zq*)_this;
	}

	internal static std.zq* pxf(std.zt* _this)
	{
		return (std.zq*)_this;
	}

	internal static uint hqh(std.zu* _Al)
	{
		return 178956970u;
	}

	internal static uint hqi(std.zu* _this)
	{
		return 178956970u;
	}

	/// <summary>
	/// Returns _Node unchanged; the value argument is ignored.
	/// </summary>
	internal static std.zo* hqk(std.zg* _this, std.zo* _Node, std.zk* __unnamed001)
	{
		return _Node;
	}

	internal static std.zx* hqu(std.zx* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// hqv and hqx unwrap the single DiscoveryReason pointer stored by hoq and hpf (zx) or by how
	/// and hpn (zy).
	/// </summary>
	internal static mDNSDiscovery.DiscoveryReason* hqv(std.zx* _Tuple)
	{
		return *(mDNSDiscovery.DiscoveryReason**)_Tuple;
	}

	internal static std.zy* hqw(std.zy* _Arg)
	{
		return _Arg;
	}

	internal static mDNSDiscovery.DiscoveryReason* hqx(std.zy* _Tuple)
	{
		return *(mDNSDiscovery.DiscoveryReason**)_Tuple;
	}

	internal static mDNSDiscovery.DiscoveryReason* hqy(mDNSDiscovery.DiscoveryReason* _Arg)
	{
		return _Arg;
	}

	#endregion
}
