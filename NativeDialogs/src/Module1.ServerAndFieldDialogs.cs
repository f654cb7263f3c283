internal partial class Module1
{
	// ghr
	internal static unsafe std.hn* ghr(std.hg* c, std.hn* p)
	{
		*(int*)p = *(int*)((nint)c + 4);
		// Copies the int at offset 4 of c into the buffer p and returns p, so the caller can use
		// the result directly.
		return p;
	}

	// ghs
	internal static unsafe std.hn* ghs(std.hg* c, std.hn* p)
	{
		*(int*)p = *(int*)c;
		// Same pattern as ghr, but copies the int at offset 0 of c.
		return p;
	}

	// gsi
	internal static unsafe void gsi(CRunProfilerEvtItem* c, int nRuleID)
	{
	}

	// gsm
	internal static unsafe void gsm(CRunProfilerEvtItem* c, CRuleBuilderDoc* pDoc)
	{
		*(int*)((nint)c + 40) = (int)pDoc;
		*(int*)((nint)c + 4) = *(int*)((nint)pDoc + 56);
	}

	// gsr
	internal static unsafe CRuntimeClass* gsr()
	{
		return jbg();
	}

	// gsw
	internal static unsafe void gsw(CRunProgEvt* c, CDataExchange* pDX)
	{
		// Binds control 1233 to the string at offset 196, which gtg checks with jbl.
		DDX_Text(pDX, 1233, (ATL.ae*)((nint)c + 196));
		// Attaches control 1019 to the window object at offset 2160, which gtc later toggles.
		DDX_Control(pDX, 1019, (CWnd*)((nint)c + 2160));
	}

	// gsx
	internal static unsafe AFX_MSGMAP* gsx(CRunProgEvt* c)
	{
		return gsy();
	}

	// gtc
	internal static unsafe void gtc(CRunProgEvt* c)
	{
		// The grid object sits inside the dialog at offset 200.
		CRunProgEvt* grid = (CRunProgEvt*)((nint)c + 200);
		// jfs is read once, before the grid grows, and reused for both calls. For example, 3 gives
		// jfu(grid, 4, 1) and then jfp(grid, 0, 3).
		int rows = jfs((CUGCtrl*)grid);
		jfu((CDFGrid*)grid, rows + 1, 1);
		jfp((CUGCtrl*)grid, 0, rows);
		// Control 1019 gets 0 when jfo returns a negative value and 1 otherwise.
		if (jfo((CUGCtrl*)grid) < 0)
			jap((CWnd*)((nint)c + 2160), 0);
		else
			jap((CWnd*)((nint)c + 2160), 1);
	}

	// gte
	internal static unsafe void gte(CRunProgEvt* c)
	{
		gtg(c);
	}

	// gtg
	internal static unsafe void gtg(CRunProgEvt* c)
	{
		jbw((CWnd*)c, 1);
		if (jbl((ATL.af*)((nint)c + 196)))
		{
			// Message 1025 (WM_USER + 1) goes to the dialog's own handle at offset 32, with 2 when
			// jbl is true for the string at 196 and 1 otherwise. Control 1 gets the matching 0 or
			// 1.
			SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
			jap(jao((CWnd*)c, 1), 0);
		}
		else
		{
			jap(jao((CWnd*)c, 1), 1);
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
		}
	}

	// gth
	internal static unsafe void gth(CRunProgEvtItem* c, CRuleBuilderDoc* pDoc)
	{
	}

	// gti
	internal static unsafe void gti(CRunProgEvtItem* c, int nRuleID)
	{
	}

	// gtm
	internal static unsafe CEventItem* gtm()
	{
		// Allocates a 32-byte block, then hands it to gtj. A null allocation yields a null result
		// without calling gtj.
		CRunProgEvtItem* item = (CRunProgEvtItem*)@new(32u);
		bool constructed = false;
		CRunProgEvtItem* result;
		try
		{
			result = item != null ? gtj(item) : null;
			constructed = true;
		}
		finally
		{
			// The flag is still false only when gtj threw, so the block is released with its size
			// before the exception propagates. On success, ownership passes to the returned
			// pointer.
			if (!constructed)
				delete((void*)item, 32u);
		}
		return (CEventItem*)result;
	}

	// gtr
	internal static unsafe CRuntimeClass* gtr()
	{
		return jbg();
	}

	// gtw
	internal static unsafe void gtw(CServerDlg* c, CDataExchange* pDX)
	{
		DDX_Text(pDX, 1012, (ATL.ae*)((nint)c + 180));
		DDX_Text(pDX, 1207, (ATL.ae*)((nint)c + 184));
		DDX_Text(pDX, 1235, (ATL.ae*)((nint)c + 188));
		// The first int of CDataExchange is its save-and-validate flag, so the numeric checks run
		// only when data flows from the controls into the object.
		if (*(int*)pDX != 0)
		{
			// The byte at 168 is set by gua and cleared here, so the numeric parsing runs for one
			// save pass only.
			if (*(byte*)((nint)c + 168) != 0)
			{
				*(sbyte*)((nint)c + 168) = 0;
				CServerDlg* portValue = (CServerDlg*)((nint)c + 172);
				DDX_Text(pDX, 1207, (int*)portValue);
				// Control 1207 must parse as an int from 0 to 65535, stored at offset 172.
				DDV_MinMaxInt(pDX, *(int*)portValue, 0, 65535);
				CServerDlg* secondsValue = (CServerDlg*)((nint)c + 176);
				DDX_Text(pDX, 1235, (int*)secondsValue);
				// Control 1235 must parse as an int from 0 to 86400, stored at offset 176.
				DDV_MinMaxInt(pDX, *(int*)secondsValue, 0, 86400);
			}
		}
		// The checkbox value stored at offset 192 is what guf tests to set controls 1323 and 1014.
		DDX_Check(pDX, 1205, (int*)((nint)c + 192));
		DDX_Text(pDX, 1323, (ATL.ae*)((nint)c + 196));
		DDX_Text(pDX, 1014, (ATL.ae*)((nint)c + 200));
	}

	// gtx
	internal static unsafe AFX_MSGMAP* gtx(CServerDlg* c)
	{
		return gty();
	}

	// gua
	internal static unsafe void gua(CServerDlg* c)
	{
		*(sbyte*)((nint)c + 168) = 1;
		// The flag is set before jbw(c, 1) so that gtw, reading it during the save pass, runs the
		// range checks. jaq is called only when jbw returns nonzero.
		if (jbw((CWnd*)c, 1) != 0)
			jaq((CDialog*)c);
	}

	// gub
	internal static unsafe void gub(CServerDlg* c)
	{
		gue(c);
	}

	// guc
	internal static unsafe void guc(CServerDlg* c)
	{
		gue(c);
	}

	// gud
	internal static unsafe void gud(CServerDlg* c)
	{
		gue(c);
	}

	// gue
	internal static unsafe void gue(CServerDlg* c)
	{
		jbw((CWnd*)c, 1);
		// Control 1 gets 1 and message 1025 is sent with 1 only when jbl is false for all three
		// strings at 180, 184 and 188. Any one of them makes the result 2 and 0.
		if (!jbl((ATL.af*)((nint)c + 180)) && !jbl((ATL.af*)((nint)c + 184)) && !jbl((ATL.af*)((nint)c + 188)))
		{
			jap(jao((CWnd*)c, 1), 1);
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
		}
		else
		{
			SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
			jap(jao((CWnd*)c, 1), 0);
		}
	}

	// guf
	internal static unsafe void guf(CServerDlg* c)
	{
		// jbw(c, 1) runs first so that the int at 192 holds the checkbox's current state before it
		// is tested.
		jbw((CWnd*)c, 1);
		if (*(int*)((nint)c + 192) != 0)
		{
			jap(jao((CWnd*)c, 1323), 1);
			jap(jao((CWnd*)c, 1014), 1);
		}
		else
		{
			jap(jao((CWnd*)c, 1323), 0);
			jap(jao((CWnd*)c, 1014), 0);
		}
	}

	// gug
	internal static unsafe CRuntimeClass* gug()
	{
		return jbg();
	}

	// gul
	internal static unsafe void gul(CTableWriteEvt* c, CDataExchange* pDX)
	{
		// The control objects at 280 and 408 have window handles at 312 and 440 (object + 32),
		// which gut, guv and gvf send messages to.
		DDX_Control(pDX, 1222, (CWnd*)((nint)c + 280));
		DDX_Control(pDX, 1098, (CWnd*)((nint)c + 408));
		DDX_Control(pDX, 1019, (CWnd*)((nint)c + 2496));
		DDX_Text(pDX, 1233, (ATL.ae*)((nint)c + 2672));
	}

	// gum
	internal static unsafe AFX_MSGMAP* gum(CTableWriteEvt* c)
	{
		return gun();
	}

	// gut
	internal static unsafe void gut(CTableWriteEvt* c)
	{
		// Message 334 is CB_SETCURSEL, so the combo box at 280 is set to the index stored at 168.
		// gvh stores -1 there, which clears the selection.
		SendMessageW(*(int*)((nint)c + 312), 334u, (uint)(*(int*)((nint)c + 168)), 0);
	}

	// guv
	internal static unsafe void guv(CTableWriteEvt* c)
	{
		// Same as gut for the combo box at 408, using the index stored at 172.
		SendMessageW(*(int*)((nint)c + 440), 334u, (uint)(*(int*)((nint)c + 172)), 0);
	}

	// guw
	internal static unsafe void guw(CTableWriteEvt* c)
	{
		// Same grid-growing steps as gtc, on the grid at offset 536 and control 1019 at 2496,
		// followed by gvf to refresh the state of control 1.
		CTableWriteEvt* grid = (CTableWriteEvt*)((nint)c + 536);
		int rows = jfs((CUGCtrl*)grid);
		jfu((CDFGrid*)grid, rows + 1, 1);
		jfp((CUGCtrl*)grid, 0, rows);
		if (jfo((CUGCtrl*)grid) < 0)
			jap((CWnd*)((nint)c + 2496), 0);
		else
			jap((CWnd*)((nint)c + 2496), 1);
		gvf(c);
	}

	// gvf
	internal static unsafe void gvf(CTableWriteEvt* c)
	{
		bool ready = false;
		// Message 327 is CB_GETCURSEL, and -1 means no item is selected. The grid's jfs value is
		// consulted only when an item is selected, and must be nonzero.
		if (SendMessageW(*(int*)((nint)c + 440), 327u, 0u, 0) != -1)
			ready = jfs((CUGCtrl*)((nint)c + 536)) != 0;

		// When ready, control 1 gets 1 and message 1025 is sent with 1. Otherwise 1025 goes with 2
		// and control 1 gets 0, the same pair used by the other dialogs here.
		if (ready)
		{
			jap(jao((CWnd*)c, 1), 1);
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
		}
		else
		{
			SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
			jap(jao((CWnd*)c, 1), 0);
		}
	}

	// gvh
	internal static unsafe void gvh(CTableWriteEvt* c)
	{
		*(int*)((nint)c + 168) = -1;
	}

	// gvj
	internal static unsafe void gvj(CTableWriteEvt* c)
	{
		gvk(c);
	}

	// gvl
	internal static unsafe void gvl(CTableWriteEvt* c)
	{
		// Message 240 is BM_GETCHECK, and 1 means checked. It is sent to the handle of control
		// 1324.
		bool isChecked = SendMessageW(*(int*)((nint)jao((CWnd*)c, 1324) + 32), 240u, 0u, 0) == 1;
		jap(jao((CWnd*)c, 1222), isChecked ? 1 : 0);
		// Controls 1222 and 1233 always receive opposite values: 1222 gets 1 when the box is
		// checked, and 1233 gets 1 when it is not.
		int enableText = !isChecked ? 1 : 0;
		jap(jao((CWnd*)c, 1233), enableText);
	}

	// gvq
	internal static unsafe CEventItem* gvq()
	{
		// Same allocate-then-gvn pattern as gtm, with a 48-byte block that is freed only if gvn
		// throws.
		CTableWriteEvtItem* item = (CTableWriteEvtItem*)@new(48u);
		bool constructed = false;
		CTableWriteEvtItem* result;
		try
		{
			result = item != null ? gvn(item) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
				delete((void*)item, 48u);
		}
		return (CEventItem*)result;
	}

	// gvr
	internal static unsafe void gvr(CTableWriteEvtItem* c, CRuleBuilderDoc* pDoc)
	{
		*(int*)((nint)c + 44) = (int)pDoc;
	}

	// gvs
	internal static unsafe void gvs(CTableWriteEvtItem* c, int nRuleID)
	{
		*(int*)((nint)c + 4) = nRuleID;
	}

	// gwa
	internal static unsafe AFX_MSGMAP* gwa(CExcelSideHdg* c)
	{
		return gwb();
	}

	// gwf
	internal static unsafe int gwf(ushort* s1, ushort* s2)
	{
		// Compares two zero-terminated UTF-16 strings without regard to case by applying towupper
		// to each pair of characters. It returns the first nonzero difference.
		ushort ch1 = *s1;
		while (ch1 != 0)
		{
			ushort ch2 = *s2;
			// When s2 ends first, the loop stops and the final line compares the current s1
			// character against 0.
			if (ch2 == 0)
				break;

			int diff = towupper(ch1) - towupper(ch2);
			s2 = (ushort*)((nint)s2 + 2);
			s1 = (ushort*)((nint)s1 + 2);
			if (diff != 0)
				return diff;

			ch1 = *s1;
		}
		// Reached at the end of either string. Equal strings give 0, and for "ab" against "abc"
		// the result is towupper(0) - towupper('c'), which is negative.
		return towupper(*s1) - towupper(*s2);
	}

	// gwg
	internal static unsafe int gwg(ushort* s1, ushort* s2, int count)
	{
		// Case-insensitive comparison limited to count characters. A count of zero or less returns
		// 0 without reading either string.
		int index = 0;
		if (0 < count)
		{
			ushort* cursor = s2;
			// s1 is read through cursor plus this byte distance, so only one pointer needs
			// advancing.
			int offset = (int)((nint)s1 - (nint)s2);
			do
			{
				ushort ch1 = *(ushort*)(offset + (nint)cursor);
				// Both strings ending at the same position counts as equal, even before count
				// characters are reached. If only one ends, the difference with 0 decides the
				// result.
				if (ch1 == 0 && *cursor == 0)
					break;

				int diff = towupper(ch1) - towupper(*cursor);
				if (diff != 0)
					return diff;

				index = index + 1;
				cursor = (ushort*)((nint)cursor + 2);
			} while (index < count);
		}
		return 0;
	}

	// gwl
	internal static unsafe void gwl(CExprParser.parse_info* c)
	{
		jaw((ATL.ae*)((nint)c + 12));
	}

	// gws
	internal static unsafe void gws(CExprParser* c, ushort* str)
	{
		// Rewrites str in place. The write pointer dest never passes the read pointer, because
		// characters are only dropped, never added.
		ushort* dest = str;
		ushort prev = 0;
		ushort ch = *str;
		while (ch != 0)
		{
			// A backslash (92) is dropped unless the character before it was also a backslash. For
			// example, a\\b (four characters) becomes a\b, and a\b becomes ab.
			bool skip = ch == 92 && prev != 92;
			prev = ch;
			if (!skip)
			{
				*dest = ch;
				dest = (ushort*)((nint)dest + 2);
			}

			str = (ushort*)((nint)str + 2);
			ch = *str;
		}
		*(short*)dest = 0;
	}

	// gwu
	internal static unsafe void gwu(gl* c, CArchive* A_0)
	{
		// Bit 1 of the archive's int at offset 24 selects the branch. When it is clear, the
		// element count at offset 8 goes to jbq. When it is set, the count comes from jbp and the
		// array is resized by gww before the elements are processed.
		if ((*(int*)((nint)A_0 + 24) & 1) == 0)
			jbq(A_0, (uint)(*(int*)((nint)c + 8)));
		else
		{
			uint count = jbp(A_0);
			gww(c, (int)count, -1);
		}
		// The element block at offset 4 and the count at offset 8 are taken after the resize, so
		// gwy sees the updated values.
		gwy(A_0, (CExprParser.parse_info*)(*(int*)((nint)c + 4)), *(int*)((nint)c + 8));
	}

	// gwx
	internal static unsafe void gwx(gl* c, int nIndex, CExprParser.parse_info* newElement)
	{
		// Negative indices throw. An index at or past the count at offset 8 first grows the array
		// to nIndex + 1.
		if (nIndex < 0)
			AfxThrowInvalidArgException();

		if (nIndex >= *(int*)((nint)c + 8))
			gww(c, nIndex + 1, -1);

		// Elements are 16 bytes each. For example, index 2 lands 32 bytes past the block at offset
		// 4. Three ints are copied directly, and the string at +12 is assigned through jbx.
		CExprParser.parse_info* p = (CExprParser.parse_info*)(nIndex * 16 + *(int*)((nint)c + 4));
		*(int*)p = *(int*)newElement;
		*(int*)((nint)p + 4) = *(int*)((nint)newElement + 4);
		*(int*)((nint)p + 8) = *(int*)((nint)newElement + 8);
		jbx((ATL.ae*)((nint)p + 12), (ATL.ae*)((nint)newElement + 12));
	}

	// gwy
	internal static unsafe void gwy(CArchive* ar, CExprParser.parse_info* pElements, int nCount)
	{
		// A null block is accepted only with a zero count.
		if (nCount != 0 && pElements == null)
			AfxThrowInvalidArgException();

		uint remaining = (uint)nCount;
		CExprParser.parse_info* cursor = pElements;
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			while (remaining > 0)
			{
				// At most 134217727 elements are handled per call, which keeps chunk * 16 (at most
				// 2147483632) within a 32-bit int for the pointer step.
				uint chunk = remaining < 134217727u ? remaining : 134217727u;
				uint bytes = chunk * 16;
				jbn(ar, (void*)cursor, bytes);
				remaining = remaining - chunk;
				cursor = (CExprParser.parse_info*)((int)bytes + (nint)cursor);
			}
		}
		else
		{
			while (remaining > 0)
			{
				uint chunk = remaining < 134217727u ? remaining : 134217727u;
				uint bytes = chunk * 16;
				// In this branch, jbm returning fewer bytes than requested throws an archive
				// exception with cause 3, and the loop stops.
				if (jbm(ar, (void*)cursor, bytes) != bytes)
				{
					AfxThrowArchiveException(3, (bstr_t*)default);
					break;
				}

				remaining = remaining - chunk;
				cursor = (CExprParser.parse_info*)((int)bytes + (nint)cursor);
			}
		}
	}

	// gxa
	internal static unsafe CRuntimeClass* gxa()
	{
		return jbg();
	}

	// gxf
	internal static unsafe void gxf(CFieldDlg* c, CDataExchange* pDX)
	{
		// Binds the two strings at 176 and 180, which gxk tests with jbl.
		DDX_Text(pDX, 1012, (ATL.ae*)((nint)c + 176));
		DDX_Text(pDX, 1013, (ATL.ae*)((nint)c + 180));
	}

	// gxg
	internal static unsafe AFX_MSGMAP* gxg(CFieldDlg* c)
	{
		return gxh();
	}

	// gxk
	internal static unsafe void gxk(CFieldDlg* c)
	{
		jbw((CWnd*)c, 1);
		// Control 1 gets 1 and message 1025 is sent with 1 only when jbl is false for both
		// strings. Otherwise 1025 is sent with 2 and control 1 gets 0.
		if (!jbl((ATL.af*)((nint)c + 176)) && !jbl((ATL.af*)((nint)c + 180)))
		{
			jap(jao((CWnd*)c, 1), 1);
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
		}
		else
		{
			SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
			jap(jao((CWnd*)c, 1), 0);
		}
	}

	// gxl
	internal static unsafe void gxl(CFieldDlg* c)
	{
		gxk(c);
	}

	// gxm
	internal static unsafe void gxm(CFieldDlg* c)
	{
		gxk(c);
	}

	// gxo
	internal static unsafe CRuntimeClass* gxo()
	{
		return jbg();
	}

	// gxt
	internal static unsafe void gxt(CFieldSetDlg* c, CDataExchange* pDX)
	{
		DDX_Text(pDX, 1013, (ATL.ae*)((nint)c + 180));
		// Each control object's window handle lies 32 bytes in. For example, the list at 184 has
		// its handle at 216, and the one at 312 has its handle at 344.
		DDX_Control(pDX, 1014, (CWnd*)((nint)c + 184));
		DDX_Control(pDX, 1016, (CWnd*)((nint)c + 312));
		DDX_Control(pDX, 1015, (CWnd*)((nint)c + 440));
		DDX_Control(pDX, 1018, (CWnd*)((nint)c + 616));
		DDX_Control(pDX, 1019, (CWnd*)((nint)c + 792));
		DDX_Control(pDX, 1020, (CWnd*)((nint)c + 968));
	}

	// gxu
	internal static unsafe AFX_MSGMAP* gxu(CFieldSetDlg* c)
	{
		return gxv();
	}

	// gxy
	internal static unsafe void gxy(CFieldSetDlg* c)
	{
		// Message 400 is LB_GETSELCOUNT. A nonzero selection count in the list at 184 gives the
		// control at 440 a 1.
		if (SendMessageW(*(int*)((nint)c + 216), 400u, 0u, 0) != 0)
			jap((CWnd*)((nint)c + 440), 1);
		else
		{
			// Before the control at 440 gets 0, focus is moved away if it holds it. The control's
			// handle at 472 (440 + 32) is compared with GetFocus, and WM_NEXTDLGCTL (40) with
			// wParam 1 steps focus to the previous control.
			if ((nint)GetFocus() == (nint)(nuint)(uint)(*(int*)((nint)c + 472)))
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);

			jap((CWnd*)((nint)c + 440), 0);
		}
		// Message 395 is LB_GETCOUNT. Any items at all in the list at 184 give the control at 616
		// a 1.
		if (SendMessageW(*(int*)((nint)c + 216), 395u, 0u, 0) != 0)
		{
			jap((CWnd*)((nint)c + 616), 1);
		}
		else
		{
			if ((nint)GetFocus() == (nint)(nuint)(uint)(*(int*)((nint)c + 648)))
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);

			jap((CWnd*)((nint)c + 616), 0);
		}
		// The same two tests on the list at 344 drive the controls at 792 and 968.
		if (SendMessageW(*(int*)((nint)c + 344), 400u, 0u, 0) != 0)
		{
			jap((CWnd*)((nint)c + 792), 1);
		}
		else
		{
			if ((nint)GetFocus() == (nint)(nuint)(uint)(*(int*)((nint)c + 824)))
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);

			jap((CWnd*)((nint)c + 792), 0);
		}
		if (SendMessageW(*(int*)((nint)c + 344), 395u, 0u, 0) != 0)
		{
			jap((CWnd*)((nint)c + 968), 1);
		}
		else
		{
			if ((nint)GetFocus() == (nint)(nuint)(uint)(*(int*)((nint)c + 1000)))
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);

			jap((CWnd*)((nint)c + 968), 0);
		}
		jbw((CWnd*)c, 1);
		// jbw runs first so the string at 180 is current. Control 1 gets 1 only when jbl is false
		// for that string and the list at 344 holds at least one item.
		if (!jbl((ATL.af*)((nint)c + 180)) && SendMessageW(*(int*)((nint)c + 344), 395u, 0u, 0) != 0)
		{
			jap(jao((CWnd*)c, 1), 1);
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
		}
		else
		{
			SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
			jap(jao((CWnd*)c, 1), 0);
		}
	}

	// gyf
	internal static unsafe void gyf(CFieldSetDlg* c)
	{
		// gxz is called only when the list at 184 has at least one selected item.
		if (SendMessageW(*(int*)((nint)c + 216), 400u, 0u, 0) > 0)
			gxz(c);
	}

	// gyg
	internal static unsafe void gyg(CFieldSetDlg* c)
	{
		gxy(c);
	}

	// gyh
	internal static unsafe void gyh(CFieldSetDlg* c)
	{
		// gyb is called only when the list at 344 has at least one selected item.
		if (SendMessageW(*(int*)((nint)c + 344), 400u, 0u, 0) > 0)
			gyb(c);
	}

	// gyi
	internal static unsafe void gyi(CFieldSetDlg* c)
	{
		gxy(c);
	}

	// gyj
	internal static unsafe void gyj(CFieldSetDlg* c)
	{
		gxy(c);
	}

	// gyl
	internal static unsafe CRuntimeClass* gyl()
	{
		return jbg();
	}

	// gyr
	internal static unsafe void gyr(CFieldSetView* c, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1056, (CWnd*)((nint)c + 264));
	}

	// gys
	internal static unsafe AFX_MSGMAP* gys(CFieldSetView* c)
	{
		return gyt();
	}

	// gyu
	internal static unsafe int gyu(CFieldSetView* c)
	{
		// The pointer stored at offset 148 is passed to etm as the parent, along with resource id
		// 279.
		CWnd* parent = (CWnd*)(*(int*)((nint)c + 148));
		return etm((CDialog*)c, 279, parent);
	}

	// gyw
	internal static unsafe void gyw(CFieldSetView* c)
	{
	}

	// gyx
	internal static unsafe void gyx(CFieldSetView* c)
	{
	}

	// gzf
	internal static unsafe int gzf(CFieldSetView* c, uint wParam, int lParam)
	{
		// Ignores both message parameters and returns the int stored at offset 296.
		return *(int*)((nint)c + 296);
	}

	// gzg
	internal static unsafe int gzg(CFieldSetView* c, uint nID, int nCode, void* pExtra, AFX_CMDHANDLERINFO* pHandlerInfo)
	{
		int handled;
		// Any nonzero result from jil is turned into exactly 1.
		if (jil((CCmdTarget*)c, nID, nCode, pExtra, pHandlerInfo) != 0)
			handled = 1;
		else
			handled = 0;

		return handled;
	}

	// gzh
	internal static unsafe CRuntimeClass* gzh()
	{
		return jbg();
	}

	// gzn
	internal static unsafe void gzn(CFieldView* c, CDataExchange* pDX)
	{
		// Both control objects here are 128 bytes apart: one at 256 and one at 384.
		DDX_Control(pDX, 1296, (CWnd*)((nint)c + 256));
		DDX_Control(pDX, 1297, (CWnd*)((nint)c + 384));
	}

	// gzo
	internal static unsafe AFX_MSGMAP* gzo(CFieldView* c)
	{
		return gzp();
	}

	// gzq
	internal static unsafe int gzq(CFieldView* c)
	{
		CWnd* parent = (CWnd*)(*(int*)((nint)c + 148));
		// Same as gyu, but with resource id 278.
		return etm((CDialog*)c, 278, parent);
	}

	// gzs
	internal static unsafe void gzs(CFieldView* c)
	{
	}

	// gzt
	internal static unsafe void gzt(CFieldView* c)
	{
	}

	// hac
	internal static unsafe int hac(CFieldView* c, uint wParam, int lParam)
	{
		// Ignores both message parameters and returns the int stored at offset 416.
		return *(int*)((nint)c + 416);
	}

	// had
	internal static unsafe int had(CFieldView* c, uint nID, int nCode, void* pExtra, AFX_CMDHANDLERINFO* pHandlerInfo)
	{
		int handled;
		if (jil((CCmdTarget*)c, nID, nCode, pExtra, pHandlerInfo) != 0)
			handled = 1;
		else
			handled = 0;

		return handled;
	}

	// hag
	internal static unsafe void hag(gc* c, CArchive* A_0)
	{
		// Same branch on archive bit 1 as gwu, but resizes through hai and passes the block at
		// offset 4 and the count at offset 8 to ewi.
		if ((*(int*)((nint)A_0 + 24) & 1) == 0)
			jbq(A_0, (uint)(*(int*)((nint)c + 8)));
		else
		{
			uint count = jbp(A_0);
			hai(c, (int)count, -1);
		}
		ewi(A_0, *(int*)((nint)c + 4), *(int*)((nint)c + 8));
	}

	// SelectItem
	internal static unsafe void SelectItem(CListCtrl* rList, int nItem, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSelect)
	{
		// Indices that are negative or not below the list's item count (LVM_GETITEMCOUNT, 4100)
		// are ignored without an error.
		if (nItem >= 0)
		{
			HWND__* hwnd = (HWND__*)(*(int*)((nint)rList + 32));
			if (nItem < SendMessageW(hwnd, 4100u, 0u, 0))
			{
				// jic receives state 3 with mask 3 to select, or state 0 with the same mask to
				// clear.
				uint state = bSelect ? 3u : 0u;
				jic(rList, nItem, state, 3u);
			}
		}
	}

	// GetSelectedItem
	internal static unsafe int GetSelectedItem(CListCtrl* rList)
	{
		// Message 4108 is LVM_GETNEXTITEM. Starting from -1 with flag 2 (LVNI_SELECTED) returns
		// the first selected item, or -1 when none is selected.
		return SendMessageW(*(int*)((nint)rList + 32), 4108u, uint.MaxValue, 2);
	}

	// SelectNextItem
	internal static unsafe void SelectNextItem(CListCtrl* rList)
	{
		int selected = SendMessageW(*(int*)((nint)rList + 32), 4108u, uint.MaxValue, 2);
		int count = SendMessageW(*(int*)((nint)rList + 32), 4100u, 0u, 0);
		// Nothing happens when no item is selected.
		if (selected >= 0)
		{
			SelectItem(rList, selected, false);
			selected = selected + 1;
			// Wraps to the top. With 5 items and item 4 selected, item 0 becomes selected.
			if (selected >= count)
				selected = 0;

			SelectItem(rList, selected, true);
		}
	}

	// SelectPrevItem
	internal static unsafe void SelectPrevItem(CListCtrl* rList)
	{
		int selected = SendMessageW(*(int*)((nint)rList + 32), 4108u, uint.MaxValue, 2);
		int count = SendMessageW(*(int*)((nint)rList + 32), 4100u, 0u, 0);
		if (selected >= 0)
		{
			SelectItem(rList, selected, false);
			// Wraps to the bottom. With 5 items and item 0 selected, selected becomes 5, so item 4
			// is selected.
			if (selected == 0)
				selected = count;

			SelectItem(rList, selected - 1, true);
		}
	}

	// hal
	internal static unsafe CRuntimeClass* hal()
	{
		return jbg();
	}

	// haq
	internal static unsafe void haq(CGroupDlg* c, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1014, (CWnd*)((nint)c + 176));
		DDX_Control(pDX, 1016, (CWnd*)((nint)c + 304));
		DDX_Control(pDX, 1015, (CWnd*)((nint)c + 432));
		DDX_Control(pDX, 1018, (CWnd*)((nint)c + 608));
		DDX_Control(pDX, 1019, (CWnd*)((nint)c + 784));
		DDX_Control(pDX, 1020, (CWnd*)((nint)c + 960));
	}

	// har
	internal static unsafe AFX_MSGMAP* har(CGroupDlg* c)
	{
		return has();
	}

	// hba
	internal static unsafe void hba(CGroupDlg* c)
	{
		hbe(c);
	}

	// hbb
	internal static unsafe void hbb(CGroupDlg* c)
	{
		// hav is called only when the list at 176, whose handle is at 208, has at least one
		// selected item.
		if (SendMessageW(*(int*)((nint)c + 208), 400u, 0u, 0) > 0)
			hav(c);
	}

	// hbc
	internal static unsafe void hbc(CGroupDlg* c)
	{
		hbe(c);
	}

	// hbd
	internal static unsafe void hbd(CGroupDlg* c)
	{
		// hax is called only when the list at 304, whose handle is at 336, has at least one
		// selected item.
		if (SendMessageW(*(int*)((nint)c + 336), 400u, 0u, 0) > 0)
			hax(c);
	}

	// hbe
	internal static unsafe void hbe(CGroupDlg* c)
	{
		// Same control-update logic as gxy. The difference is that the final state of control 1
		// depends only on the list at 304 having items, with no string test.
		if (SendMessageW(*(int*)((nint)c + 208), 400u, 0u, 0) != 0)
			jap((CWnd*)((nint)c + 432), 1);
		else
		{
			if ((nint)GetFocus() == (nint)(nuint)(uint)(*(int*)((nint)c + 464)))
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);

			jap((CWnd*)((nint)c + 432), 0);
		}
		if (SendMessageW(*(int*)((nint)c + 208), 395u, 0u, 0) != 0)
		{
			jap((CWnd*)((nint)c + 608), 1);
		}
		else
		{
			if ((nint)GetFocus() == (nint)(nuint)(uint)(*(int*)((nint)c + 640)))
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);

			jap((CWnd*)((nint)c + 608), 0);
		}
		if (SendMessageW(*(int*)((nint)c + 336), 400u, 0u, 0) != 0)
		{
			jap((CWnd*)((nint)c + 784), 1);
		}
		else
		{
			if ((nint)GetFocus() == (nint)(nuint)(uint)(*(int*)((nint)c + 816)))
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);

			jap((CWnd*)((nint)c + 784), 0);
		}
		if (SendMessageW(*(int*)((nint)c + 336), 395u, 0u, 0) != 0)
		{
			jap((CWnd*)((nint)c + 960), 1);
		}
		else
		{
			if ((nint)GetFocus() == (nint)(nuint)(uint)(*(int*)((nint)c + 992)))
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);

			jap((CWnd*)((nint)c + 960), 0);
		}
		if (SendMessageW(*(int*)((nint)c + 336), 395u, 0u, 0) != 0)
		{
			jap(jao((CWnd*)c, 1), 1);
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
		}
		else
		{
			SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
			jap(jao((CWnd*)c, 1), 0);
		}
	}

	// hbg
	internal static unsafe CRuntimeClass* hbg()
	{
		return jlj();
	}

	// hbl
	internal static unsafe AFX_MSGMAP* hbl(CHotLinkList* c)
	{
		return hbm();
	}

	// hbr
	internal static unsafe int hbr(CWnd* c, tagCREATESTRUCTW* lpCreateStruct)
	{
		return jbs(c);
	}

	// hbs
	internal static unsafe CRuntimeClass* hbs()
	{
		return jbg();
	}

	// hbx
	internal static unsafe void hbx(CImpDataSetDlg* c, CDataExchange* pDX)
	{
		DDX_Text(pDX, 1105, (ATL.ae*)((nint)c + 216));
		DDX_Control(pDX, 1109, (CWnd*)((nint)c + 224));
		DDX_Control(pDX, 1018, (CWnd*)((nint)c + 400));
		DDX_Control(pDX, 1115, (CWnd*)((nint)c + 576));
		DDX_Control(pDX, 1020, (CWnd*)((nint)c + 752));
		DDX_Control(pDX, 1014, (CWnd*)((nint)c + 928));
		DDX_Control(pDX, 1016, (CWnd*)((nint)c + 1056));
	}

	// hby
	internal static unsafe AFX_MSGMAP* hby(CImpDataSetDlg* c)
	{
		return hbz();
	}

	// hca
	internal static unsafe int hca(CImpDataSetDlg* c)
	{
		// jba runs before the four jdy calls that set up the button objects, each given a pair of
		// resource ids, false and 16.
		jba((CDialog*)c);
		jdy((CIconButton*)((nint)c + 224), 142, 143, false, 16);
		jdy((CIconButton*)((nint)c + 400), 140, 141, false, 16);
		jdy((CIconButton*)((nint)c + 576), 146, 147, false, 16);
		jdy((CIconButton*)((nint)c + 752), 144, 145, false, 16);
		StepEngine* engine;
		// The pointer returned by hmx is stored at offset 192.
		engine = hmx(*(int*)((nint)AfxGetModuleState() + 4));
		*(int*)((nint)c + 192) = (int)engine;
		// When hmx returns null, jas is called with 2 and hcn is skipped. Both paths return 1.
		if (engine == null)
		{
			jas((CDialog*)c, 2);
			return 1;
		}
		hcn(c);
		return 1;
	}

	// hci
	internal static unsafe void hci(CImpDataSetDlg* c)
	{
		hcn(c);
	}

	// hcj
	internal static unsafe void hcj(CImpDataSetDlg* c)
	{
		// hce is called only when the list whose handle is at 960 has at least one selected item.
		if (SendMessageW(*(int*)((nint)c + 960), 400u, 0u, 0) > 0)
			hce(c);
	}

	// hck
	internal static unsafe void hck(CImpDataSetDlg* c)
	{
		hcn(c);
	}

	// hcl
	internal static unsafe void hcl(CImpDataSetDlg* c)
	{
		// hcg is called only when the list whose handle is at 1088 has at least one selected item.
		if (SendMessageW(*(int*)((nint)c + 1088), 400u, 0u, 0) > 0)
			hcg(c);
	}

	// hcn
	internal static unsafe void hcn(CImpDataSetDlg* c)
	{
		HWND__* focus;
		// GetFocus is read once, before any control changes, and every focus check below compares
		// against this single value.
		focus = GetFocus();
		if (SendMessageW(*(int*)((nint)c + 960), 400u, 0u, 0) != 0)
			jap((CWnd*)((nint)c + 224), 1);
		else
		{
			if ((nint)(nuint)(uint)(*(int*)((nint)c + 256)) == (nint)focus)
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);

			jap((CWnd*)((nint)c + 224), 0);
		}
		if (SendMessageW(*(int*)((nint)c + 960), 395u, 0u, 0) != 0)
		{
			jap((CWnd*)((nint)c + 400), 1);
		}
		else
		{
			if ((nint)(nuint)(uint)(*(int*)((nint)c + 432)) == (nint)focus)
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);

			jap((CWnd*)((nint)c + 400), 0);
		}
		if (SendMessageW(*(int*)((nint)c + 1088), 400u, 0u, 0) != 0)
		{
			jap((CWnd*)((nint)c + 576), 1);
		}
		else
		{
			if ((nint)(nuint)(uint)(*(int*)((nint)c + 608)) == (nint)focus)
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);

			jap((CWnd*)((nint)c + 576), 0);
		}
		if (SendMessageW(*(int*)((nint)c + 1088), 395u, 0u, 0) != 0)
		{
			jap((CWnd*)((nint)c + 752), 1);
		}
		else
		{
			if ((nint)(nuint)(uint)(*(int*)((nint)c + 784)) == (nint)focus)
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);

			jap((CWnd*)((nint)c + 752), 0);
		}
		// Control 1 gets 1, with message 1025 carrying 1, only when the list whose handle is at
		// 1088 holds at least one item.
		if (SendMessageW(*(int*)((nint)c + 1088), 395u, 0u, 0) != 0)
		{
			jap(jao((CWnd*)c, 1), 1);
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
		}
		else
		{
			SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
			jap(jao((CWnd*)c, 1), 0);
		}
	}

	// hco
	internal static unsafe CRuntimeClass* hco()
	{
		return jbg();
	}
}
