/*
 * Implements the native handlers for a family of comparison rule actions and their editing
 * dialogs. Each action type has a heap factory, plus setters that store a document pointer, a flag
 * byte and a metric at fixed byte offsets. Most dialog commits set a one-shot flag before calling
 * jbw with 1, so the numeric parsing in their data exchange routines runs only on that pass; they
 * then copy combo selections and check states into plain fields and call jaq. Revalidation
 * routines test required text fields and combo selections. They then pass 1 or 0 to jap for the
 * control with ID 1, and send the dialog's own window (handle at offset 32) WM_USER+1 with 1 for
 * valid or 2 for invalid.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1 {
	
	/// <summary>
	/// Sets the flag at 168, then only when jbw returns nonzero stores the CB_GETCURSEL (327)
	/// results of two combo boxes at 184 and 180 and calls jaq; a zero result skips both the stores
	/// and jaq.
	/// </summary>
	internal static unsafe void fcc(CCompareDateDlg* c) {
		(*(sbyte*)((nint)c + 168)) = 1;

		if (jbw((CWnd*)c, 1) != 0) {
			HWND__* p;
			HWND__* s = (HWND__*)(*(int*)((nint)c + 256));
			*(int*)((nint)c + 184) = SendMessageW(s, 327u, 0u, 0);
			p = (HWND__*)(*(int*)((nint)c + 384));
			*(int*)((nint)c + 180) = SendMessageW(p, 327u, 0u, 0);
			jaq((CDialog*)c);
		}
	}
	/// <summary>
	/// fce, fcf and fcg have no logic of their own; each re-runs fci.
	/// </summary>
	internal static unsafe void fce(CCompareDateDlg* c) {
		fci(c);
	}
	internal static unsafe void fcf(CCompareDateDlg* c) {
		fci(c);
	}
	internal static unsafe void fcg(CCompareDateDlg* c) {
		fci(c);
	}
	/// <summary>
	/// Calls jbw with 1 and ignores its result, then requires all four: jbl false for the strings
	/// at 196 and 480, and a selection in both combos. For example, a second combo returning -1
	/// sends the code to the invalid path below.
	/// </summary>
	internal static unsafe void fci(CCompareDateDlg* c) {
		jbw((CWnd*)c, 1);

		if (!jbl((ATL.af*)((nint)c + 196))
			&& SendMessageW(*(int*)((nint)c + 256), 327u, 0u, 0) != -1
			&& (SendMessageW(*(int*)((nint)c + 384), 327u, 0u, 0) != -1
			&& !jbl((ATL.af*)((nint)c + 480)))) {
			jap(jao((CWnd*)c, 1), 1);
			// Offset 32 holds this dialog's own window handle, so WM_USER+1 (1025) goes to the
			// dialog itself; wParam 1 marks the valid state.
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
			return;
		}
		
		// wParam 2 marks the invalid state; here the message is sent before the disable, the
		// reverse of the valid branch.
		SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
		jap(jao((CWnd*)c, 1), 0);
	}
	/// <summary>
	/// Follows the C++ new-expression pattern with 68 bytes. A null block returns null without
	/// calling fcj. If fcj throws, s stays false and the finally frees the block before the
	/// exception propagates. On success the caller owns the object.
	/// </summary>
	internal static unsafe CBuilderAction* fcm() {
		CCompareDBField* c = (CCompareDBField*)@new(68u);
		
		CCompareDBField* p;
		bool s = false;
		try {
			if (c == null) {
				p = null;
			} else {
				p = fcj(c);
			}
			s = true;
		} finally {
			if (!s) {
				delete((void*)c, 68u);
			}
		}
		return (CBuilderAction*)p;
	}
	/// <summary>
	/// Stores the document pointer as a 32-bit value in the last four bytes of the 68-byte block
	/// fcm allocates.
	/// </summary>
	internal static unsafe void fco(CCompareDBField* c, CRuleBuilderDoc* pDoc) {
		(*(int*)((nint)c + 64)) = (int)pDoc;
	}
	/// <summary>
	/// A single byte at offset 8; the other action types keep this flag at offsets 12, 11, 9 and
	/// 19.
	/// </summary>
	internal static unsafe void fcp(CCompareDBField* c, [MarshalAs(UnmanagedType.U1)] bool bFlag) {
		(*(bool*)((nint)c + 8)) = bFlag;
	}
	internal static unsafe void fcq(CCompareDBField* c, CCustMet* oMetric) {
		ezd((dg*)((nint)c + 44), oMetric);
	}
	/// <summary>
	/// Returns jbg()'s result; the matching members of the other types in this file return the same
	/// call.
	/// </summary>
	internal static unsafe CRuntimeClass* fdb() {
		return jbg();
	}
	/// <summary>
	/// Binds the three combo boxes 1097–1099 to the objects at 264, 392 and 520, and the radio
	/// group that starts at 1095 to the int at 260.
	/// </summary>
	internal static unsafe void fdg(CCompareDBFieldDlg* c, CDataExchange* pDX) {
		DDX_Control(pDX, 1097, (CWnd*)((nint)c + 264));
		DDX_Control(pDX, 1098, (CWnd*)((nint)c + 392));
		DDX_Control(pDX, 1099, (CWnd*)((nint)c + 520));
		DDX_Radio(pDX, 1095, (int*)((nint)c + 260));
	}
	internal static unsafe AFX_MSGMAP* fdh(CCompareDBFieldDlg* c) {
		return fdi();
	}
	/// <summary>
	/// Restores the index stored at 168 into the combo whose handle is at 296 using CB_SETCURSEL
	/// (334); fdo and fdq do the same for 172→424 and 176→552.
	/// </summary>
	internal static unsafe void fdm(CCompareDBFieldDlg* c) {
		HWND__* p = (HWND__*)(*(int*)((nint)c + 296));
		SendMessageW(p, 334u, (uint)(*(int*)((nint)c + 168)), 0);
	}
	internal static unsafe void fdo(CCompareDBFieldDlg* c) {
		HWND__* p = (HWND__*)(*(int*)((nint)c + 424));
		SendMessageW(p, 334u, (uint)(*(int*)((nint)c + 172)), 0);
	}
	/// <summary>
	/// Acts only when the third combo's selection differs from the index cached at 176, so picking
	/// the same entry again does nothing. A new -1 is cached but skips jcl and fdw. Any other
	/// index, for example 2, goes to jcl with the combo at 520 and the string at 208, and then fdw
	/// re-evaluates the dialog.
	/// </summary>
	internal static unsafe void fdp(CCompareDBFieldDlg* c) {
		int p = SendMessageW(*(int*)((nint)c + 552), 327u, 0u, 0);
		if (p != *(int*)((nint)c + 176)) {
			(*(int*)((nint)c + 176)) = p;
			if (p != -1) {
				jcl((CComboBox*)((nint)c + 520), p, (ATL.ae*)((nint)c + 208));
				fdw(c);
			}
		}
	}
	internal static unsafe void fdq(CCompareDBFieldDlg* c) {
		HWND__* p = (HWND__*)(*(int*)((nint)c + 552));
		SendMessageW(p, 334u, (uint)(*(int*)((nint)c + 176)), 0);
	}
	/// <summary>
	/// Valid only when jbl is false for the string at 204 and all three combos report a selection.
	/// Unlike fci it does not call jbw first, so it tests the fields as they stand.
	/// </summary>
	internal static unsafe void fdw(CCompareDBFieldDlg* c) {
		if (!jbl((ATL.af*)((nint)c + 204))
			&& SendMessageW(*(int*)((nint)c + 296), 327u, 0u, 0) != -1
			&& (SendMessageW(*(int*)((nint)c + 424), 327u, 0u, 0) != -1
			&& SendMessageW(*(int*)((nint)c + 552), 327u, 0u, 0) != -1)) {
			jap(jao((CWnd*)c, 1), 1);
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
			return;
		}
		
		SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
		jap(jao((CWnd*)c, 1), 0);
	}
	/// <summary>
	/// Uses fcm's allocation and cleanup pattern, with 64 bytes and fdx as the initializer.
	/// </summary>
	internal static unsafe CBuilderAction* fea() {
		CCompareDifference* c = (CCompareDifference*)@new(64u);
		
		CCompareDifference* p;
		bool s = false;
		try {
			if (c == null) {
				p = null;
			} else {
				p = fdx(c);
			}
			s = true;
		} finally {
			if (!s) {
				delete((void*)c, 64u);
			}
		}
		return (CBuilderAction*)p;
	}
	/// <summary>
	/// The document pointer sits at 56 within the 64-byte object, not in its last four bytes.
	/// </summary>
	internal static unsafe void fec(CCompareDifference* c, CRuleBuilderDoc* pDoc) {
		(*(int*)((nint)c + 56)) = (int)pDoc;
	}
	internal static unsafe void fed(CCompareDifference* c, [MarshalAs(UnmanagedType.U1)] bool bFlag) {
		(*(bool*)((nint)c + 12)) = bFlag;
	}
	internal static unsafe void fee(CCompareDifference* c, CCustMet* oMetric) {
		ezd((dg*)((nint)c + 36), oMetric);
	}
	internal static unsafe CRuntimeClass* feo() {
		return jbg();
	}
	/// <summary>
	/// Edit 1090 is always exchanged as text into 360, and the radio group from 1050 into 364. The
	/// numeric pass runs only when m_bSaveAndValidate is nonzero and fex has set the byte at 168.
	/// The byte is cleared before parsing, so later jbw calls from ffe never re-parse. A value such
	/// as 3e9 fails the 0 to 2e9 range check.
	/// </summary>
	internal static unsafe void fet(CCompareDifferenceDlg* c, CDataExchange* pDX) {
		DDX_Control(pDX, 1075, (CWnd*)((nint)c + 232));
		DDX_Text(pDX, 1090, (ATL.ae*)((nint)c + 360));
		DDX_Radio(pDX, 1050, (int*)((nint)c + 364));
		if (*(int*)pDX != 0
			&& (*(byte*)((nint)c + 168)) != 0) {
			(*(sbyte*)((nint)c + 168)) = 0;
			// Offset 192 is the double that receives the parsed value; the cast to the dialog type
			// is only carried through to the double* argument.
			CCompareDifferenceDlg* p = (CCompareDifferenceDlg*)((nint)c + 192);
			DDX_Text(pDX, 1090, (double*)p);
			DDV_MinMaxDouble(pDX, (double*)p, 0d, 2e+09);
		}
	}
	internal static unsafe AFX_MSGMAP* feu(CCompareDifferenceDlg* c) {
		return fev();
	}
	/// <summary>
	/// Sets the numeric-check flag at 168, then stores the combo selection at 180 and calls jaq
	/// only if jbw returns nonzero.
	/// </summary>
	internal static unsafe void fex(CCompareDifferenceDlg* c) {
		(*(sbyte*)((nint)c + 168)) = 1;

		if (jbw((CWnd*)c, 1) != 0) {
			HWND__* p = (HWND__*)(*(int*)((nint)c + 264));
			*(int*)((nint)c + 180) = SendMessageW(p, 327u, 0u, 0);
			jaq((CDialog*)c);
		}
	}
	internal static unsafe void ffa(CCompareDifferenceDlg* c) {
		ffe(c);
	}
	/// <summary>
	/// Skips revalidation while CB_GETDROPPEDSTATE (343) reports the drop-down list open, so moving
	/// through the list does not toggle the state; the check runs once the list is closed.
	/// </summary>
	internal static unsafe void ffb(CCompareDifferenceDlg* c) {
		HWND__* p = (HWND__*)(*(int*)((nint)c + 264));
		if (SendMessageW(p, 343u, 0u, 0) == 0) {
			ffe(c);
		}
	}
	internal static unsafe void ffc(CCompareDifferenceDlg* c) {
		ffe(c);
	}
	/// <summary>
	/// Requires jbl false for the strings at 200, 204 and 360, plus a combo selection. The numeric
	/// range is not tested here, because only fex sets the flag at 168.
	/// </summary>
	internal static unsafe void ffe(CCompareDifferenceDlg* c) {
		jbw((CWnd*)c, 1);

		if (!jbl((ATL.af*)((nint)c + 200))
			&& !jbl((ATL.af*)((nint)c + 204))
			&& SendMessageW(*(int*)((nint)c + 264), 327u, 0u, 0) != -1
			&& !jbl((ATL.af*)((nint)c + 360))) {
			jap(jao((CWnd*)c, 1), 1);
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
			return;
		}
		
		SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
		jap(jao((CWnd*)c, 1), 0);
	}
	/// <summary>
	/// Same pattern as fcm, with 48 bytes and fff.
	/// </summary>
	internal static unsafe CBuilderAction* ffi() {
		CCompareLength* c = (CCompareLength*)@new(48u);
		
		CCompareLength* p;
		bool s = false;
		try {
			if (c == null) {
				p = null;
			} else {
				p = fff(c);
			}
			s = true;
		} finally {
			if (!s) {
				delete((void*)c, 48u);
			}
		}
		return (CBuilderAction*)p;
	}
	/// <summary>
	/// Document pointer in the last four bytes of the 48-byte object.
	/// </summary>
	internal static unsafe void ffk(CCompareLength* c, CRuleBuilderDoc* pDoc) {
		(*(int*)((nint)c + 44)) = (int)pDoc;
	}
	internal static unsafe void ffl(CCompareLength* c, [MarshalAs(UnmanagedType.U1)] bool bFlag) {
		(*(bool*)((nint)c + 12)) = bFlag;
	}
	internal static unsafe void ffm(CCompareLength* c, CCustMet* oMetric) {
		ezd((dg*)((nint)c + 24), oMetric);
	}
	internal static unsafe CRuntimeClass* ffw() {
		return jbg();
	}
	/// <summary>
	/// Works like fet, but parses edit 1087 into the int at 184 within 0 to int.MaxValue. Only
	/// negative values or text that is not an int fail the armed pass.
	/// </summary>
	internal static unsafe void fgb(CCompareLengthDlg* c, CDataExchange* pDX) {
		DDX_Control(pDX, 1075, (CWnd*)((nint)c + 224));
		DDX_Text(pDX, 1087, (ATL.ae*)((nint)c + 352));
		if (*(int*)pDX != 0
			&& (*(byte*)((nint)c + 168)) != 0) {
			(*(sbyte*)((nint)c + 168)) = 0;
			CCompareLengthDlg* p = (CCompareLengthDlg*)((nint)c + 184);
			DDX_Text(pDX, 1087, (int*)p);
			DDV_MinMaxInt(pDX, *(int*)p, 0, int.MaxValue);
		}
	}
	internal static unsafe AFX_MSGMAP* fgc(CCompareLengthDlg* c) {
		return fgd();
	}
	/// <summary>
	/// Same pattern as fex: set the flag at 168, then on a nonzero jbw store the combo selection at
	/// 180 and call jaq.
	/// </summary>
	internal static unsafe void fgf(CCompareLengthDlg* c) {
		(*(sbyte*)((nint)c + 168)) = 1;

		if (jbw((CWnd*)c, 1) != 0) {
			HWND__* p = (HWND__*)(*(int*)((nint)c + 256));
			*(int*)((nint)c + 180) = SendMessageW(p, 327u, 0u, 0);
			jaq((CDialog*)c);
		}
	}
	internal static unsafe void fgh(CCompareLengthDlg* c) {
		fgl(c);
	}
	/// <summary>
	/// Same drop-down guard as ffb.
	/// </summary>
	internal static unsafe void fgi(CCompareLengthDlg* c) {
		HWND__* p = (HWND__*)(*(int*)((nint)c + 256));
		if (SendMessageW(p, 343u, 0u, 0) == 0) {
			fgl(c);
		}
	}
	internal static unsafe void fgj(CCompareLengthDlg* c) {
		fgl(c);
	}
	/// <summary>
	/// Valid when jbl is false for the strings at 192 and 352 and the combo at 256 has a selection.
	/// </summary>
	internal static unsafe void fgl(CCompareLengthDlg* c) {
		jbw((CWnd*)c, 1);

		if (!jbl((ATL.af*)((nint)c + 192))
			&& (SendMessageW(*(int*)((nint)c + 256), 327u, 0u, 0) != -1
			&& !jbl((ATL.af*)((nint)c + 352)))) {
			jap(jao((CWnd*)c, 1), 1);
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
			return;
		}
		
		SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
		jap(jao((CWnd*)c, 1), 0);
	}
	/// <summary>
	/// Same pattern as fcm, with 64 bytes and fgm.
	/// </summary>
	internal static unsafe CBuilderAction* fgp() {
		CCompareList* c = (CCompareList*)@new(64u);
		
		CCompareList* p;
		bool s = false;
		try {
			if (c == null) {
				p = null;
			} else {
				p = fgm(c);
			}
			s = true;
		} finally {
			if (!s) {
				delete((void*)c, 64u);
			}
		}
		return (CBuilderAction*)p;
	}
	internal static unsafe void fgr(CCompareList* c, CRuleBuilderDoc* pDoc) {
		(*(int*)((nint)c + 60)) = (int)pDoc;
	}
	internal static unsafe void fgs(CCompareList* c, [MarshalAs(UnmanagedType.U1)] bool bFlag) {
		(*(bool*)((nint)c + 11)) = bFlag;
	}
	internal static unsafe void fgt(CCompareList* c, CCustMet* oMetric) {
		ezd((dg*)((nint)c + 40), oMetric);
	}
	internal static unsafe CRuntimeClass* fhd() {
		return jbg();
	}
	/// <summary>
	/// Binds a radio group, three controls whose handles fhx reads 32 bytes further on, and three
	/// check boxes at 2600–2608. There is no numeric pass and no flag.
	/// </summary>
	internal static unsafe void fhi(CCompareListDlg* c, CDataExchange* pDX) {
		DDX_Radio(pDX, 1095, (int*)((nint)c + 2212));
		DDX_Control(pDX, 1073, (CWnd*)((nint)c + 2216));
		DDX_Control(pDX, 1019, (CWnd*)((nint)c + 2344));
		DDX_Control(pDX, 1020, (CWnd*)((nint)c + 2472));
		DDX_Check(pDX, 1079, (int*)((nint)c + 2600));
		DDX_Check(pDX, 1080, (int*)((nint)c + 2604));
		DDX_Check(pDX, 1205, (int*)((nint)c + 2608));
	}
	internal static unsafe AFX_MSGMAP* fhj(CCompareListDlg* c) {
		return fhk();
	}
	/// <summary>
	/// Prepares the grid embedded at 248 with jfh and jfu, then lets fhx derive every button state
	/// from it.
	/// </summary>
	internal static unsafe void fhr(CCompareListDlg* c) {
		CCompareListDlg* p = (CCompareListDlg*)((nint)c + 248);
		jfh((CDFGrid*)p, 0, 0, 0, -1, 1);
		jfu((CDFGrid*)p, 0, 1);
		fhx(c);
	}
	/// <summary>
	/// When check 1079 (int at 2600) is set, enables 1205 and 1080. Otherwise it zeroes their ints
	/// at 2608 and 2604 before calling jbw with 0, so that call sees the cleared values, and only
	/// then disables the two controls.
	/// </summary>
	internal static unsafe void fhu(CCompareListDlg* c) {
		jbw((CWnd*)c, 1);

		if (*(int*)((nint)c + 2600) != 0) {
			jap(jao((CWnd*)c, 1205), 1);
			jap(jao((CWnd*)c, 1080), 1);
		} else {
			(*(int*)((nint)c + 2608)) = 0;
			(*(int*)((nint)c + 2604)) = 0;
			jbw((CWnd*)c, 0);
			jap(jao((CWnd*)c, 1205), 0);
			jap(jao((CWnd*)c, 1080), 0);
		}
		fhx(c);
	}
	/// <summary>
	/// Sets the notification result to 0 and recomputes the button states.
	/// </summary>
	internal static unsafe void fhv(CCompareListDlg* c, tagNMHDR* pNotifyStruct, int* result) {
		(*(int*)result) = 0;
		fhx(c);
	}
	/// <summary>
	/// Counts rows for which jff(grid, 0, s, 0) is nonzero and stops at 2, since only none, one or
	/// several matter. For example, with 5 rows whose hits are rows 1 and 3, p reaches 2 at s = 3
	/// and the loop breaks.
	/// </summary>
	internal static unsafe void fhx(CCompareListDlg* c) {
		int p, s;
		HWND__* t = GetFocus();

		p = 0;
		s = 0;
		// An empty grid skips the loop and leaves p at 0.
		if (0 < jfs((CUGCtrl*)((nint)c + 248))) {
			do {
				if (jff((CUGCtrl*)((nint)c + 248), 0, s, 0) != 0) {
					p = p + 1;
					if (p > 1) {
						break;
					}
				}
				s = s + 1;
			} while (s < jfs((CUGCtrl*)((nint)c + 248)));
		}
		// q holds for exactly one hit, or for no hits when jfo returns a value of 0 or more; two
		// or more hits make q false.
		bool q = p == 1
			|| (p == 0 && jfo((CUGCtrl*)((nint)c + 248)) >= 0);
		if (q) {
			jap((CWnd*)((nint)c + 2216), 1);
		} else {
			// When the button about to be disabled has the focus, WM_NEXTDLGCTL (40) with wParam 1
			// first moves the focus to the previous control.
			if ((nint)(nuint)(uint)(*(int*)((nint)c + 2248)) == (nint)t) {
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);
			}

			uint ar;
			{
				// Reads GWL_STYLE (-16) masked with 0xFFFE, which clears bit 0 (BS_DEFPUSHBUTTON).
				// BM_SETSTYLE (244) with redraw 1 applies the result, so the disabled button stops
				// being the default button.
				ar = (uint)(GetWindowLongW(*(int*)((nint)c + 2248), -16) & 65534);
			}

			SendMessageW(*(int*)((nint)c + 2248), 244u, ar, 1);
			jap((CWnd*)((nint)c + 2216), 0);
		}

		// This button needs only q or at least one hit; with no hits and jfo below 0 it gets the
		// same focus and style handling.
		if (q || p > 0) {
			jap((CWnd*)((nint)c + 2344), 1);
		} else {
			if ((nint)(nuint)(uint)(*(int*)((nint)c + 2376)) == (nint)t) {
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);
			}

			uint @as;
			{
				@as = (uint)(GetWindowLongW(*(int*)((nint)c + 2376), -16) & 65534);
			}

			SendMessageW(*(int*)((nint)c + 2376), 244u, @as, 1);
			jap((CWnd*)((nint)c + 2344), 0);
		}

		// The third button depends only on row count: it is disabled with the same handling for an
		// empty grid and enabled otherwise.
		if (jfs((CUGCtrl*)((nint)c + 248)) == 0) {
			if ((nint)(nuint)(uint)(*(int*)((nint)c + 2504)) == (nint)t) {
				SendMessageW(*(int*)((nint)c + 32), 40u, 1u, 0);
			}

			uint dc;
			{
				dc = (uint)(GetWindowLongW(*(int*)((nint)c + 2504), -16) & 65534);
			}

			SendMessageW(*(int*)((nint)c + 2504), 244u, dc, 1);
			jap((CWnd*)((nint)c + 2472), 0);
		} else {
			jap((CWnd*)((nint)c + 2472), 1);
		}
		// Valid when jbl is false for the string at 196 and the grid has at least one row.
		if (!jbl((ATL.af*)((nint)c + 196))
			&& jfs((CUGCtrl*)((nint)c + 248)) != 0) {
			jap(jao((CWnd*)c, 1), 1);
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
			return;
		}
		
		SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
		jap(jao((CWnd*)c, 1), 0);
	}
	/// <summary>
	/// Same pattern as fcm, with 48 bytes and fhy.
	/// </summary>
	internal static unsafe CBuilderAction* fib() {
		CComparePartial* c = (CComparePartial*)@new(48u);
		
		CComparePartial* p;
		bool s = false;
		try {
			if (c == null) {
				p = null;
			} else {
				p = fhy(c);
			}
			s = true;
		} finally {
			if (!s) {
				delete((void*)c, 48u);
			}
		}
		return (CBuilderAction*)p;
	}
	internal static unsafe void fid(CComparePartial* c, CRuleBuilderDoc* pDoc) {
		(*(int*)((nint)c + 44)) = (int)pDoc;
	}
	internal static unsafe void fie(CComparePartial* c, [MarshalAs(UnmanagedType.U1)] bool bFlag) {
		(*(bool*)((nint)c + 9)) = bFlag;
	}
	internal static unsafe void fif(CComparePartial* c, CCustMet* oMetric) {
		ezd((dg*)((nint)c + 24), oMetric);
	}
	internal static unsafe CRuntimeClass* fip() {
		return jbg();
	}
	/// <summary>
	/// Binds the combo at 216, edit 1078 as text into 344, and check 1080 into the int at 348.
	/// </summary>
	internal static unsafe void fiu(CComparePartialDlg* c, CDataExchange* pDX) {
		DDX_Control(pDX, 1084, (CWnd*)((nint)c + 216));
		DDX_Text(pDX, 1078, (ATL.ae*)((nint)c + 344));
		DDX_Check(pDX, 1080, (int*)((nint)c + 348));
	}
	internal static unsafe AFX_MSGMAP* fiv(CComparePartialDlg* c) {
		return fiw();
	}
	/// <summary>
	/// Unlike the other commits, sets no flag and calls jaq whatever jbw returns. It first stores
	/// the combo selection at 176, and stores the check at 348 as a bool at 180, where any nonzero
	/// value becomes true.
	/// </summary>
	internal static unsafe void fiy(CComparePartialDlg* c) {
		jbw((CWnd*)c, 1);

		HWND__* s = (HWND__*)(*(int*)((nint)c + 248));
		*(int*)((nint)c + 176) = SendMessageW(s, 327u, 0u, 0);
		int t;
		if ((*(int*)((nint)c + 348)) == 0) {
			t = 0;
		} else {
			t = 1;
		}
		bool p = t != 0;
		*(bool*)((nint)c + 180) = p;
		jaq((CDialog*)c);
	}
	internal static unsafe void fja(CComparePartialDlg* c) {
		fje(c);
	}
	/// <summary>
	/// Same drop-down guard as ffb.
	/// </summary>
	internal static unsafe void fjb(CComparePartialDlg* c) {
		HWND__* p = (HWND__*)(*(int*)((nint)c + 248));
		if (SendMessageW(p, 343u, 0u, 0) == 0) {
			fje(c);
		}
	}
	internal static unsafe void fjc(CComparePartialDlg* c) {
		fje(c);
	}
	/// <summary>
	/// Valid when jbl is false for the strings at 184 and 344 and the combo at 248 has a selection.
	/// </summary>
	internal static unsafe void fje(CComparePartialDlg* c) {
		jbw((CWnd*)c, 1);

		if (!jbl((ATL.af*)((nint)c + 184))
			&& SendMessageW(*(int*)((nint)c + 248), 327u, 0u, 0) != -1
			&& !jbl((ATL.af*)((nint)c + 344))) {
			jap(jao((CWnd*)c, 1), 1);
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
			return;
		}
		
		SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
		jap(jao((CWnd*)c, 1), 0);
	}
	/// <summary>
	/// Same pattern as fcm, with 56 bytes and fjf.
	/// </summary>
	internal static unsafe CBuilderAction* fji() {
		CComparePortion* c = (CComparePortion*)@new(56u);
		
		CComparePortion* p;
		bool s = false;
		try {
			if (c == null) {
				p = null;
			} else {
				p = fjf(c);
			}
			s = true;
		} finally {
			if (!s) {
				delete((void*)c, 56u);
			}
		}
		return (CBuilderAction*)p;
	}
	internal static unsafe void fjk(CComparePortion* c, CRuleBuilderDoc* pDoc) {
		(*(int*)((nint)c + 52)) = (int)pDoc;
	}
	internal static unsafe void fjl(CComparePortion* c, [MarshalAs(UnmanagedType.U1)] bool bFlag) {
		(*(bool*)((nint)c + 19)) = bFlag;
	}
	internal static unsafe void fjm(CComparePortion* c, CCustMet* oMetric) {
		ezd((dg*)((nint)c + 32), oMetric);
	}
	internal static unsafe CRuntimeClass* fjw() {
		return jbg();
	}
	/// <summary>
	/// The radio group at 236 picks which edit is parsed on an armed save, each with a minimum of
	/// 1. Choice 0 parses 1265, 1 parses 1103 and 3 parses 1105, all into the int at 168. Choice 2
	/// parses 1104 into 168 and 1106 into 172. Any other value parses nothing, but every edit is
	/// still exchanged as text above.
	/// </summary>
	internal static unsafe void fkb(CComparePortionDlg* c, CDataExchange* pDX) {
		DDX_Radio(pDX, 1239, (int*)((nint)c + 236));
		DDX_Text(pDX, 1265, (ATL.ae*)((nint)c + 240));
		DDX_Text(pDX, 1103, (ATL.ae*)((nint)c + 244));
		DDX_Text(pDX, 1104, (ATL.ae*)((nint)c + 248));
		DDX_Text(pDX, 1106, (ATL.ae*)((nint)c + 252));
		DDX_Text(pDX, 1105, (ATL.ae*)((nint)c + 256));
		DDX_Control(pDX, 1075, (CWnd*)((nint)c + 264));
		DDX_Text(pDX, 1078, (ATL.ae*)((nint)c + 392));
		DDX_Check(pDX, 1205, (int*)((nint)c + 396));
		DDX_Check(pDX, 1080, (int*)((nint)c + 400));
		DDX_Check(pDX, 1081, (int*)((nint)c + 404));
		// The flag here is the byte at 176, because 168 and 172 hold the parsed ints.
		if (*(int*)pDX != 0
			&& (*(byte*)((nint)c + 176)) != 0) {
			(*(sbyte*)((nint)c + 176)) = 0;
			CComparePortionDlg* s = (CComparePortionDlg*)((nint)c + 168);
			int p = *(int*)((nint)c + 236);
			if (p == 0) {
				DDX_Text(pDX, 1265, (int*)s);
				DDV_MinMaxInt(pDX, *(int*)s, 1, int.MaxValue);
			} else if (p == 1) {
				DDX_Text(pDX, 1103, (int*)s);
				DDV_MinMaxInt(pDX, *(int*)s, 1, int.MaxValue);
			} else if (p == 2) {
				DDX_Text(pDX, 1104, (int*)s);
				DDV_MinMaxInt(pDX, *(int*)s, 1, int.MaxValue);
				CComparePortionDlg* t = (CComparePortionDlg*)((nint)c + 172);
				DDX_Text(pDX, 1106, (int*)t);
				DDV_MinMaxInt(pDX, *(int*)t, 1, int.MaxValue);
			} else if (p == 3) {
				DDX_Text(pDX, 1105, (int*)s);
				DDV_MinMaxInt(pDX, *(int*)s, 1, int.MaxValue);
			}
		}
	}
	internal static unsafe AFX_MSGMAP* fkc(CComparePortionDlg* c) {
		return fkd();
	}
	/// <summary>
	/// Turns the radio choice and parsed ints into the pair at 192/196. With 5 and 8: choice 0
	/// gives (5, 0), 1 gives (0, 5), 2 gives (5, 8) and 3 gives (5, -1). Any other choice leaves
	/// both values untouched.
	/// </summary>
	internal static unsafe void fkf(CComparePortionDlg* c) {
		(*(sbyte*)((nint)c + 176)) = 1;

		if (jbw((CWnd*)c, 1) != 0) {
			HWND__* t = (HWND__*)(*(int*)((nint)c + 296));
			*(int*)((nint)c + 188) = SendMessageW(t, 327u, 0u, 0);
			int s = *(int*)((nint)c + 236);
			if (s == 0) {
				*(int*)((nint)c + 192) = *(int*)((nint)c + 168);
				*(int*)((nint)c + 196) = 0;
			} else if (s == 1) {
				*(int*)((nint)c + 192) = 0;
				*(int*)((nint)c + 196) = *(int*)((nint)c + 168);
			} else if (s == 2) {
				*(int*)((nint)c + 192) = *(int*)((nint)c + 168);
				*(int*)((nint)c + 196) = *(int*)((nint)c + 172);
			} else if (s == 3) {
				*(int*)((nint)c + 192) = *(int*)((nint)c + 168);
				*(int*)((nint)c + 196) = -1;
			}
			// jbx receives the strings at 208 and 392 before the check boxes are copied to bytes
			// 200–202.
			jbx((ATL.ae*)((nint)c + 208), (ATL.ae*)((nint)c + 392));
			int cx;
			if (*((int*)((nint)c + 396)) == 0) {
				cx = 0;
			} else {
				cx = 1;
			}
			bool @as = cx != 0;
			*(bool*)((nint)c + 200) = @as;
			int cy;
			if (*((int*)((nint)c + 400)) == 0) {
				cy = 0;
			} else {
				cy = 1;
			}
			bool ar = cy != 0;
			*(bool*)((nint)c + 201) = ar;
			// The byte at 202 follows check 1081 only when the combo selection stored at 188 is 0
			// or 1; any other index, including -1, forces it to false.
			int cs = *(int*)((nint)c + 188);
			if (cs == 0 || cs == 1) {
				int dc;
				if (*((int*)((nint)c + 404)) == 0) {
					dc = 0;
				} else {
					dc = 1;
				}
				bool by = dc != 0;
				*(bool*)((nint)c + 202) = by;
			} else {
				*(sbyte*)((nint)c + 202) = 0;
			}
			jaq((CDialog*)c);
		}
	}
	/// <summary>
	/// fkh and fki run fkq before revalidating, while fkj through fkn only revalidate.
	/// </summary>
	internal static unsafe void fkh(CComparePortionDlg* c) {
		fkq(c);
		fkp(c);
	}
	internal static unsafe void fki(CComparePortionDlg* c) {
		fkq(c);
		fkp(c);
	}
	internal static unsafe void fkj(CComparePortionDlg* c) {
		fkp(c);
	}
	internal static unsafe void fkk(CComparePortionDlg* c) {
		fkp(c);
	}
	internal static unsafe void fkl(CComparePortionDlg* c) {
		fkp(c);
	}
	internal static unsafe void fkm(CComparePortionDlg* c) {
		fkp(c);
	}
	internal static unsafe void fkn(CComparePortionDlg* c) {
		fkp(c);
	}
	/// <summary>
	/// The required edits follow fkb's mapping. Choice 2 needs the strings at both 248 and 252, and
	/// an unexpected choice requires no edit. The string at 204 and a selection in the combo at 296
	/// are also required.
	/// </summary>
	internal static unsafe void fkp(CComparePortionDlg* c) {
		jbw((CWnd*)c, 1);
		int p = *(int*)((nint)c + 236);
		bool q;
		if (p == 0) {
			q = !jbl((ATL.af*)((nint)c + 240));
		} else if (p == 1) {
			q = !jbl((ATL.af*)((nint)c + 244));
		} else if (p == 2) {
			q = !jbl((ATL.af*)((nint)c + 248))
				&& !jbl((ATL.af*)((nint)c + 252));
		} else if (p == 3) {
			q = !jbl((ATL.af*)((nint)c + 256));
		} else {
			q = true;
		}
		if (q
			&& !jbl((ATL.af*)((nint)c + 204))
			&& SendMessageW(*(int*)((nint)c + 296), 327u, 0u, 0) != -1) {
			jap(jao((CWnd*)c, 1), 1);
			SendMessageW(*(int*)((nint)c + 32), 1025u, 1u, 0);
			return;
		}
		SendMessageW(*(int*)((nint)c + 32), 1025u, 2u, 0);
		jap(jao((CWnd*)c, 1), 0);
	}
	/// <summary>
	/// Same pattern as fcm, with 52 bytes and fkr.
	/// </summary>
	internal static unsafe CBuilderAction* fku() {
		CCompareRange* c = (CCompareRange*)@new(52u);
		
		CCompareRange* p;
		bool s = false;
		try {
			if (c == null) {
				p = null;
			} else {
				p = fkr(c);
			}
			s = true;
		} finally {
			if (!s) {
				delete((void*)c, 52u);
			}
		}
		return (CBuilderAction*)p;
	}
	internal static unsafe void fkw(CCompareRange* c, CRuleBuilderDoc* pDoc) {
		(*(int*)((nint)c + 48)) = (int)pDoc;
	}
	internal static unsafe void fkx(CCompareRange* c, [MarshalAs(UnmanagedType.U1)] bool bFlag) {
		(*(bool*)((nint)c + 11)) = bFlag;
	}
	internal static unsafe void fky(CCompareRange* c, CCustMet* oMetric) {
		ezd((dg*)((nint)c + 28), oMetric);
	}
	internal static unsafe CRuntimeClass* fli() {
		return jbg();
	}
	/// <summary>
	/// Exchanges the radio group from 1050 into 208, two edits as text into 212 and 216, and checks
	/// 1079, 1080 and 1205 into the ints at 220, 224 and 228.
	/// </summary>
	internal static unsafe void fln(CCompareRangeDlg* c, CDataExchange* pDX) {
		DDX_Radio(pDX, 1050, (int*)((nint)c + 208));
		DDX_Text(pDX, 1083, (ATL.ae*)((nint)c + 212));
		DDX_Text(pDX, 1118, (ATL.ae*)((nint)c + 216));
		DDX_Check(pDX, 1079, (int*)((nint)c + 220));
		DDX_Check(pDX, 1080, (int*)((nint)c + 224));
		DDX_Check(pDX, 1205, (int*)((nint)c + 228));
	}
	internal static unsafe AFX_MSGMAP* flo(CCompareRangeDlg* c) {
		return flp();
	}
	/// <summary>
	/// After jba, calls jbz on control 1233 with jay of the string at 180. When the byte at 176 is
	/// set, check 220 becomes 1, byte 177 maps to 228 and byte 178 to 224. Otherwise all three are
	/// zeroed and 1205 and 1080 are disabled. Then jbw runs with 0 and flx follows.
	/// </summary>
	internal static unsafe int flq(CCompareRangeDlg* c) {
		jba((CDialog*)c);
		jbz(jao((CWnd*)c, 1233), jay((ATL.af*)((nint)c + 180)));
		if ((*(byte*)((nint)c + 176)) != 0) {
			(*(int*)((nint)c + 220)) = 1;
			int t;
			if ((*(byte*)((nint)c + 177)) == 0) {
				t = 0;
			} else {
				t = 1;
			}
			int p;
			int s = t;
			*(int*)((nint)c + 228) = s;
			int ar;
			if ((*(byte*)((nint)c + 178)) == 0) {
				ar = 0;
			} else {
				ar = 1;
			}
			p = ar;
			*(int*)((nint)c + 224) = p;
		} else {
			*(int*)((nint)c + 220) = 0;
			*(int*)((nint)c + 228) = 0;
			*(int*)((nint)c + 224) = 0;
			jap(jao((CWnd*)c, 1205), 0);
			jap(jao((CWnd*)c, 1080), 0);
		}
		jbw((CWnd*)c, 0);
		flx(c);
		return 1;
	}
	/// <summary>
	/// Reverses flq's mapping. A set check 220 stores 1 at 176, and copies 228 to 177 and 224 to
	/// 178 as bools; a clear check zeroes all three bytes. jaq runs whatever jbw returned.
	/// </summary>
	internal static unsafe void flr(CCompareRangeDlg* c) {
		jbw((CWnd*)c, 1);

		if (*(int*)((nint)c + 220) != 0) {
			(*(sbyte*)((nint)c + 176)) = 1;
			int t;
			if ((*(int*)((nint)c + 228)) == 0) {
				t = 0;
			} else {
				t = 1;
			}
			bool p;
			bool s = t != 0;
			*(bool*)((nint)c + 177) = s;
			int ar;
			if ((*(int*)((nint)c + 224)) == 0) {
				ar = 0;
			} else {
				ar = 1;
			}
			p = ar != 0;
			*(bool*)((nint)c + 178) = p;
		} else {
			(*(sbyte*)((nint)c + 176)) = 0;
			(*(sbyte*)((nint)c + 177)) = 0;
			(*(sbyte*)((nint)c + 178)) = 0;
		}
		jaq((CDialog*)c);
	}
	/// <summary>
	/// flt and flu only re-run flx.
	/// </summary>
	internal static unsafe void flt(CCompareRangeDlg* c) {
		flx(c);
	}
	internal static unsafe void flu(CCompareRangeDlg* c) {
		flx(c);
	}
}
