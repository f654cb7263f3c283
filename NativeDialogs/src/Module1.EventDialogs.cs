/*
 * Dialog message handlers, data-exchange routines and small item helpers for a family of event
 * dialogs. Each dialog returns a runtime class and a message map. Each one binds controls and
 * member strings by control ID in DoDataExchange. Its list, combo, grid and edit notifications
 * then either write to list rows or pass 0 or 1 to jap for dependent controls. Many UpdateButtons
 * routines follow one rule: with nothing chosen or an empty required field, they send message 1025
 * to the dialog with 2 and pass 0 to control ID 1; otherwise they pass 1 and send 1025 with 1.
 * Item objects come from Create functions that free their raw memory if construction throws. Those
 * items then receive a document and a rule id through SetDoc and SetRuleID, and several of these
 * setters do nothing.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Returns jbg(), as every GetRuntimeClass in this file does.
    /// </summary>
    internal static unsafe CRuntimeClass* CEventDlg_GetRuntimeClass()
    {
        return jbg();
    }

    /// <summary>
    /// Binds five control objects, plus a string to control ID 1233. The double at +208 is
    /// exchanged for the same ID only in one direction, and only while the byte at +168 is set.
    /// </summary>
    internal static unsafe void CEventDlg_DoDataExchange(CEventDlg* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1230, (CWnd*)((nint)self + 240));
        DDX_Control(pDX, 1073, (CWnd*)((nint)self + 368));
        DDX_Control(pDX, 1019, (CWnd*)((nint)self + 496));
        DDX_Control(pDX, 1222, (CWnd*)((nint)self + 672));
        DDX_Control(pDX, 1223, (CWnd*)((nint)self + 800));
        DDX_Text(pDX, 1233, (ATL.ae*)((nint)self + 928));
        // The first int of an MFC CDataExchange is its save-and-validate flag, so this branch runs
        // only when data flows from controls into members. Clearing the +168 byte first means the
        // double is read and range-checked once, until something sets the byte again.
        if (*(int*)pDX != 0 && *(byte*)((nint)self + 168) != 0)
        {
            *(sbyte*)((nint)self + 168) = 0;
            double* value = (double*)((nint)self + 208);
            DDX_Text(pDX, 1233, value);
            // Accepts any value from 0 up to 1.7e+308, just below the largest double, so in
            // practice only negative numbers fail validation.
            DDV_MinMaxDouble(pDX, value, 0d, 1.7e+308);
        }
    }

    internal static unsafe AFX_MSGMAP* CEventDlg_GetMessageMap(CEventDlg* self)
    {
        return gfk();
    }

    internal static unsafe void CEventDlg_OnItemChangedList(CEventDlg* self, tagNMHDR* pNMHDR, int* pResult)
    {
        *pResult = 0;
        // The list's window handle sits 32 bytes into the list object at +240, matching the
        // dialog's own handle at +32. LVM_GETNEXTITEM with start -1 and LVNI_SELECTED returns the
        // first selected row, or -1.
        if (SendMessageW(*(int*)((nint)self + 272), 4108u, uint.MaxValue, 2) == -1)
        {
            // With no selected row, both controls at +368 and +496 get 0; with any selected row,
            // both get 1.
            jap((CWnd*)((nint)self + 368), 0);
            jap((CWnd*)((nint)self + 496), 0);
        }
        else
        {
            jap((CWnd*)((nint)self + 368), 1);
            jap((CWnd*)((nint)self + 496), 1);
        }
    }

    internal static unsafe void CEventDlg_OnDblClkList(CEventDlg* self, tagNMHDR* pNMHDR, int* pResult)
    {
        *pResult = 0;
        // Clears the notify result and hands the double-click to gfo.
        gfo(self);
    }

    internal static unsafe void CEventDlg_OnSelChangeCombo(CEventDlg* self)
    {
        // CB_GETCURSEL on the combo (object at +800, handle at +832) returns -1 when nothing is
        // chosen. Control 1018 gets 1 only for a real choice.
        int enable = SendMessageW(*(int*)((nint)self + 832), 327u, 0u, 0) != -1 ? 1 : 0;
        jap(jao((CWnd*)self, 1018), enable);
    }

    internal static unsafe void CEventDlg_OnSizing(CEventDlg* self, uint fwSide, tagRECT* pRect)
    {
        // Keeps the dragged rectangle at least as large as the CRect stored at +1036. It does this
        // by pushing only the right and bottom edges outward, whichever side fwSide names.
        CRect* minRect = (CRect*)((nint)self + 1036);
        int left = *(int*)pRect;
        int minWidth = *(int*)((nint)minRect + 8) - *(int*)minRect;
        // Example: left 100, right 250 and a stored rect 200 wide give a width of 150, so right
        // becomes 100 + 200 = 300.
        if (*(int*)((nint)pRect + 8) - left < minWidth)
        {
            *(int*)((nint)pRect + 8) = minWidth + left;
        }
        int top = *(int*)((nint)pRect + 4);
        int minHeight = *(int*)((nint)minRect + 12) - *(int*)((nint)minRect + 4);
        if (*(int*)((nint)pRect + 12) - top < minHeight)
        {
            *(int*)((nint)pRect + 12) = minHeight + top;
        }
        jbs((CWnd*)self);
    }

    internal static unsafe void Vector_Destroy(std.hg* self)
    {
        // Forwards to gge; nothing else in this file releases the vector's storage.
        gge(self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CKeyPair_IsValid(CKeyPair* self)
    {
        // Returns true only when jbl reports false for both strings: the one at the start of the
        // pair and the one 4 bytes in.
        return !jbl((ATL.af*)self) && !jbl((ATL.af*)((nint)self + 4));
    }

    internal static unsafe CRuntimeClass* CArchConfEvt_GetRuntimeClass()
    {
        return jbg();
    }

    internal static unsafe void CArchConfEvt_DoDataExchange(CArchConfEvt* self, CDataExchange* pDX)
    {
        // IDs 1233 and 1234 are each bound twice, as strings at +180 and +184 and as edit objects
        // at +320 and +448. The list with ID 1270 lives at +192.
        DDX_Text(pDX, 1233, (ATL.ae*)((nint)self + 180));
        DDX_Text(pDX, 1234, (ATL.ae*)((nint)self + 184));
        DDX_Control(pDX, 1270, (CWnd*)((nint)self + 192));
        DDX_Control(pDX, 1233, (CWnd*)((nint)self + 320));
        DDX_Control(pDX, 1234, (CWnd*)((nint)self + 448));
    }

    internal static unsafe AFX_MSGMAP* CArchConfEvt_GetMessageMap(CArchConfEvt* self)
    {
        return ggy();
    }

    internal static unsafe int CArchConfEvt_OnSelectPrev(CArchConfEvt* self, uint wParam, int lParam)
    {
        // The previous and next handlers act on the list at +192 and return 0 as the message
        // result.
        SelectPrevItem((CListCtrl*)((nint)self + 192));
        return 0;
    }

    internal static unsafe int CArchConfEvt_OnSelectNext(CArchConfEvt* self, uint wParam, int lParam)
    {
        SelectNextItem((CListCtrl*)((nint)self + 192));
        return 0;
    }

    internal static unsafe void CArchConfEvt_OnItemChangedList(CArchConfEvt* self, tagNMHDR* pNMHDR, int* pResult)
    {
        // Posting queues message 33102 for the dialog, so it is handled after this notification
        // returns rather than inside it.
        PostMessageW(*(int*)((nint)self + 32), 33102u, 0u, 0);
        *pResult = 0;
    }

    internal static unsafe int CArchConfEvt_OnNextControl(CArchConfEvt* self, uint wParam, int lParam)
    {
        // WM_NEXTDLGCTL with wParam 0 and lParam 0 moves focus to the next control in tab order.
        SendMessageW(*(int*)((nint)self + 32), 40u, 0u, 0);
        return 0;
    }

    internal static unsafe void CArchConfEvt_OnDelete(CArchConfEvt* self)
    {
        CListCtrl* list = (CListCtrl*)((nint)self + 192);
        int selected = GetSelectedItem(list);
        if (selected >= 0)
        {
            // Removes the selected row with LVM_DELETEITEM on the list's handle at +224, then
            // reads the new count with LVM_GETITEMCOUNT.
            SendMessageW(*(int*)((nint)self + 224), 4104u, (uint)selected, 0);
            int count = SendMessageW(*(int*)((nint)self + 224), 4100u, 0u, 0);
            // Clamps the index to the last row. Deleting row 2 of 3 leaves count 2 and reselects
            // row 1. Deleting the only row leaves count 0 and index -1, which the count check
            // below skips.
            if (selected >= count)
            {
                selected = count - 1;
            }
            // Both bound strings go to jjl, and jbw is called with 0 before any reselection
            // happens.
            jjl((ATL.af*)((nint)self + 180));
            jjl((ATL.af*)((nint)self + 184));
            jbw((CWnd*)self, 0);
            if (count > 0)
            {
                SelectItem(list, selected, true);
            }
            *(sbyte*)((nint)self + 168) = 1;
        }
        CArchConfEvt_UpdateControls(self);
    }

    internal static unsafe void CArchConfEvt_UpdateControls(CArchConfEvt* self)
    {
        bool hasSelection = GetSelectedItem((CListCtrl*)((nint)self + 192)) >= 0;
        // Control 1310 is looked up by ID and may be absent, hence the null check. The two edits
        // are members and are always updated.
        CWnd* deleteButton = jao((CWnd*)self, 1310);
        if (deleteButton != null)
        {
            jap(deleteButton, hasSelection ? 1 : 0);
        }
        jap((CWnd*)((nint)self + 320), hasSelection ? 1 : 0);
        jap((CWnd*)((nint)self + 448), hasSelection ? 1 : 0);
    }

    internal static unsafe void CArchConfEvt_OnChangeName(CArchConfEvt* self)
    {
        *(sbyte*)((nint)self + 168) = 1;
        // Both edit-change handlers set the changed byte at +168 and copy the edit values into the
        // selected row.
        CArchConfEvt_UpdateListItem(self);
    }

    internal static unsafe void CArchConfEvt_OnChangeValue(CArchConfEvt* self)
    {
        *(sbyte*)((nint)self + 168) = 1;
        CArchConfEvt_UpdateListItem(self);
    }

    internal static unsafe void CArchConfEvt_UpdateListItem(CArchConfEvt* self)
    {
        // jbw is called with 1 before the strings at +180 and +184 are written into columns 0 and
        // 1 of the selected row, and with 0 afterwards. With no selected row, the list is left
        // unchanged.
        jbw((CWnd*)self, 1);
        CListCtrl* list = (CListCtrl*)((nint)self + 192);
        int selected = GetSelectedItem(list);
        if (selected >= 0)
        {
            jib(list, selected, 0, jay((ATL.af*)((nint)self + 180)));
            jib(list, selected, 1, jay((ATL.af*)((nint)self + 184)));
        }
        jbw((CWnd*)self, 0);
    }

    internal static unsafe std.ho* Vector_End(std.hg* self, std.ho* result)
    {
        *(int*)result = *(int*)((nint)self + 4);
        return result;
    }

    internal static unsafe std.ho* Vector_Begin(std.hg* self, std.ho* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    internal static unsafe int CEventItem_GetVersion(CEventItem* self)
    {
        // Always reports version 0, and SetVersion ignores its argument, so a version round-trip
        // always yields 0.
        return 0;
    }

    internal static unsafe void CEventItem_SetVersion(CEventItem* self, int nVersion)
    {
    }

    /// <summary>
    /// These item setters are empty, so this item type keeps no document or rule id through them.
    /// </summary>
    internal static unsafe void CArchConfEvtItem_SetDoc(CArchConfEvtItem* self, CRuleBuilderDoc* pDoc)
    {
    }

    internal static unsafe void CArchConfEvtItem_SetRuleID(CArchConfEvtItem* self, int nRuleID)
    {
    }

    internal static unsafe CRuntimeClass* CArchJobEvt_GetRuntimeClass()
    {
        return jbg();
    }

    internal static unsafe void CArchJobEvt_DoDataExchange(CArchJobEvt* self, CDataExchange* pDX)
    {
        // Binds two controls: ID 1248 at +224, whose handle at +256 is later sent combo-box
        // messages, and ID 1019 at +2312.
        DDX_Control(pDX, 1248, (CWnd*)((nint)self + 224));
        DDX_Control(pDX, 1019, (CWnd*)((nint)self + 2312));
    }

    internal static unsafe AFX_MSGMAP* CArchJobEvt_GetMessageMap(CArchJobEvt* self)
    {
        return git();
    }

    internal static unsafe void CArchJobEvt_RestoreSelection(CArchJobEvt* self)
    {
        // CB_SETCURSEL selects the combo index saved at +168.
        SendMessageW(*(int*)((nint)self + 256), 334u, (uint)(*(int*)((nint)self + 168)), 0);
    }

    internal static unsafe void CArchJobEvt_OnAddRow(CArchJobEvt* self)
    {
        CUGCtrl* grid = (CUGCtrl*)((nint)self + 352);
        // Passes one more than jfs's result to jfu, then passes the old value to jfp as the second
        // argument. Control +2312 then gets 0 or 1 depending on the sign of jfo's result.
        int rows = jfs(grid);
        jfu((CDFGrid*)grid, rows + 1, 1);
        jfq(grid);
        jfp(grid, 0, rows);
        if (jfo(grid) < 0)
        {
            jap((CWnd*)((nint)self + 2312), 0);
        }
        else
        {
            jap((CWnd*)((nint)self + 2312), 1);
        }
    }

    internal static unsafe void CArchJobEvt_UpdateButtons(CArchJobEvt* self)
    {
        // CB_GETCURSEL returning -1 means no combo choice. In that case 1025 goes out with 2 and
        // control ID 1 gets 0; otherwise control 1 gets 1 and 1025 is sent with 1.
        if (SendMessageW(*(int*)((nint)self + 256), 327u, 0u, 0) == -1)
        {
            SendMessageW(*(int*)((nint)self + 32), 1025u, 2u, 0);
            jap(jao((CWnd*)self, 1), 0);
        }
        else
        {
            jap(jao((CWnd*)self, 1), 1);
            SendMessageW(*(int*)((nint)self + 32), 1025u, 1u, 0);
        }
    }

    internal static unsafe void CArchJobEvtItem_SetDoc(CArchJobEvtItem* self, CRuleBuilderDoc* pDoc)
    {
    }

    internal static unsafe void CArchJobEvtItem_SetRuleID(CArchJobEvtItem* self, int nRuleID)
    {
    }

    internal static unsafe CEventItem* CArchJobEvtItem_Create()
    {
        // Allocates 52 raw bytes and constructs the item with gjg. If gjg throws, constructed
        // stays false and the finally block frees exactly those bytes before the exception
        // propagates. A null allocation yields a null item without calling gjg. The size passed to
        // @new and delete must match.
        CArchJobEvtItem* memory = (CArchJobEvtItem*)@new(52u);
        bool constructed = false;
        CArchJobEvtItem* item;
        try
        {
            item = memory != null ? gjg(memory) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory, 52u);
            }
        }
        return (CEventItem*)item;
    }

    internal static unsafe CRuntimeClass* CArchSvcEvt_GetRuntimeClass()
    {
        return jbg();
    }

    internal static unsafe void CArchSvcEvt_DoDataExchange(CArchSvcEvt* self, CDataExchange* pDX)
    {
        // Mirrors CArchJobEvt with every offset 8 bytes higher: control 1222 at +232 with handle
        // +264, grid at +360 and control 1019 at +2320.
        DDX_Control(pDX, 1222, (CWnd*)((nint)self + 232));
        DDX_Control(pDX, 1019, (CWnd*)((nint)self + 2320));
    }

    internal static unsafe AFX_MSGMAP* CArchSvcEvt_GetMessageMap(CArchSvcEvt* self)
    {
        return gjv();
    }

    internal static unsafe void CArchSvcEvt_RestoreSelection(CArchSvcEvt* self)
    {
        SendMessageW(*(int*)((nint)self + 264), 334u, (uint)(*(int*)((nint)self + 168)), 0);
    }

    internal static unsafe void CArchSvcEvt_OnAddRow(CArchSvcEvt* self)
    {
        CUGCtrl* grid = (CUGCtrl*)((nint)self + 360);
        int rows = jfs(grid);
        jfu((CDFGrid*)grid, rows + 1, 1);
        jfq(grid);
        jfp(grid, 0, rows);
        if (jfo(grid) < 0)
        {
            jap((CWnd*)((nint)self + 2320), 0);
        }
        else
        {
            jap((CWnd*)((nint)self + 2320), 1);
        }
    }

    internal static unsafe void CArchSvcEvt_UpdateButtons(CArchSvcEvt* self)
    {
        if (SendMessageW(*(int*)((nint)self + 264), 327u, 0u, 0) == -1)
        {
            SendMessageW(*(int*)((nint)self + 32), 1025u, 2u, 0);
            jap(jao((CWnd*)self, 1), 0);
        }
        else
        {
            jap(jao((CWnd*)self, 1), 1);
            SendMessageW(*(int*)((nint)self + 32), 1025u, 1u, 0);
        }
    }

    internal static unsafe CEventItem* CArchSvcEvtItem_Create()
    {
        // Same allocate, construct and free-on-throw pattern as the job item, using 60 bytes and
        // gkj.
        CArchSvcEvtItem* memory = (CArchSvcEvtItem*)@new(60u);
        bool constructed = false;
        CArchSvcEvtItem* item;
        try
        {
            item = memory != null ? gkj(memory) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory, 60u);
            }
        }
        return (CEventItem*)item;
    }

    internal static unsafe void CArchSvcEvtItem_SetDoc(CArchSvcEvtItem* self, CRuleBuilderDoc* pDoc)
    {
        *(CRuleBuilderDoc**)((nint)self + 44) = pDoc;
    }

    internal static unsafe void CArchSvcEvtItem_SetRuleID(CArchSvcEvtItem* self, int nRuleID)
    {
        *(int*)((nint)self + 4) = nRuleID;
    }

    internal static unsafe CRuntimeClass* CEmailEvt_GetRuntimeClass()
    {
        return jbg();
    }

    internal static unsafe void CEmailEvt_DoDataExchange(CEmailEvt* self, CDataExchange* pDX)
    {
        // Exchanges four strings, +172 through +184. Only the one bound to 1103 at +172 decides
        // the button state in UpdateButtons.
        DDX_Text(pDX, 1103, (ATL.ae*)((nint)self + 172));
        DDX_Text(pDX, 1236, (ATL.ae*)((nint)self + 176));
        DDX_Text(pDX, 1233, (ATL.ae*)((nint)self + 180));
        DDX_Text(pDX, 1237, (ATL.ae*)((nint)self + 184));
    }

    internal static unsafe AFX_MSGMAP* CEmailEvt_GetMessageMap(CEmailEvt* self)
    {
        return gla();
    }

    internal static unsafe void CEmailEvt_OnChangeAddress(CEmailEvt* self)
    {
        CEmailEvt_UpdateButtons(self);
    }

    internal static unsafe void CEmailEvt_UpdateButtons(CEmailEvt* self)
    {
        // jbw is called with 1 before jbl examines the string at +172. When jbl reports true,
        // control 1 gets 0 and 1025 is sent with 2.
        jbw((CWnd*)self, 1);
        if (jbl((ATL.af*)((nint)self + 172)))
        {
            SendMessageW(*(int*)((nint)self + 32), 1025u, 2u, 0);
            jap(jao((CWnd*)self, 1), 0);
        }
        else
        {
            jap(jao((CWnd*)self, 1), 1);
            SendMessageW(*(int*)((nint)self + 32), 1025u, 1u, 0);
        }
    }

    internal static unsafe CEventItem* CEmailEvtItem_Create()
    {
        // Same allocate, construct and free-on-throw pattern, using 28 bytes and glf.
        CEmailEvtItem* memory = (CEmailEvtItem*)@new(28u);
        bool constructed = false;
        CEmailEvtItem* item;
        try
        {
            item = memory != null ? glf(memory) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory, 28u);
            }
        }
        return (CEventItem*)item;
    }

    internal static unsafe void CEmailEvtItem_SetDoc(CEmailEvtItem* self, CRuleBuilderDoc* pDoc)
    {
        *(CRuleBuilderDoc**)((nint)self + 24) = pDoc;
    }

    internal static unsafe void CEmailEvtItem_SetRuleID(CEmailEvtItem* self, int nRuleID)
    {
        *(int*)((nint)self + 4) = nRuleID;
    }

    internal static unsafe CRuntimeClass* CFileLogEvt_GetRuntimeClass()
    {
        return jbg();
    }

    internal static unsafe void CFileLogEvt_DoDataExchange(CFileLogEvt* self, CDataExchange* pDX)
    {
        DDX_Text(pDX, 1145, (ATL.ae*)((nint)self + 188));
        // Check box 1251 fills the int at +192. The string at +188 (ID 1145) alone drives
        // UpdateButtons.
        DDX_Check(pDX, 1251, (int*)((nint)self + 192));
        DDX_Text(pDX, 1233, (ATL.ae*)((nint)self + 196));
        DDX_Text(pDX, 1237, (ATL.ae*)((nint)self + 200));
        DDX_Text(pDX, 1238, (ATL.ae*)((nint)self + 204));
    }

    internal static unsafe AFX_MSGMAP* CFileLogEvt_GetMessageMap(CFileLogEvt* self)
    {
        return glz();
    }

    internal static unsafe void CFileLogEvt_OnChangeFileName(CFileLogEvt* self)
    {
        CFileLogEvt_UpdateButtons(self);
    }

    internal static unsafe void CFileLogEvt_UpdateButtons(CFileLogEvt* self)
    {
        jbw((CWnd*)self, 1);
        // Same rule as the email dialog, applied to the string at +188.
        if (jbl((ATL.af*)((nint)self + 188)))
        {
            SendMessageW(*(int*)((nint)self + 32), 1025u, 2u, 0);
            jap(jao((CWnd*)self, 1), 0);
        }
        else
        {
            jap(jao((CWnd*)self, 1), 1);
            SendMessageW(*(int*)((nint)self + 32), 1025u, 1u, 0);
        }
    }

    internal static unsafe void CFileLogEvt_OnSetFocusField1(CFileLogEvt* self)
    {
        *(int*)((nint)self + 168) = 1233;
    }

    internal static unsafe void CFileLogEvt_OnSetFocusField2(CFileLogEvt* self)
    {
        *(int*)((nint)self + 168) = 1237;
    }

    internal static unsafe void CFileLogEvt_OnSetFocusField3(CFileLogEvt* self)
    {
        *(int*)((nint)self + 168) = 1238;
    }

    internal static unsafe CEventItem* CFileLogEvtItem_Create()
    {
        // Same allocate, construct and free-on-throw pattern, using 36 bytes and gmj.
        CFileLogEvtItem* memory = (CFileLogEvtItem*)@new(36u);
        bool constructed = false;
        CFileLogEvtItem* item;
        try
        {
            item = memory != null ? gmj(memory) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory, 36u);
            }
        }
        return (CEventItem*)item;
    }

    internal static unsafe void CFileLogEvtItem_SetDoc(CFileLogEvtItem* self, CRuleBuilderDoc* pDoc)
    {
        *(CRuleBuilderDoc**)((nint)self + 32) = pDoc;
    }

    internal static unsafe void CFileLogEvtItem_SetRuleID(CFileLogEvtItem* self, int nRuleID)
    {
        *(int*)((nint)self + 4) = nRuleID;
    }

    internal static unsafe CRuntimeClass* CGenericEvt_GetRuntimeClass()
    {
        return jbg();
    }

    internal static unsafe void CGenericEvt_DoDataExchange(CGenericEvt* self, CDataExchange* pDX)
    {
        // Exchanges a single string, at +168.
        DDX_Text(pDX, 1233, (ATL.ae*)((nint)self + 168));
    }

    internal static unsafe void CGenericEvtItem_SetDoc(CGenericEvtItem* self, CRuleBuilderDoc* pDoc)
    {
    }

    internal static unsafe void CGenericEvtItem_SetRuleID(CGenericEvtItem* self, int nRuleID)
    {
    }

    internal static unsafe void CGenericEvtItem_SetData(CGenericEvtItem* self, ATL.ae* sData)
    {
        // Passes the item's string at +4, together with sData, to jbx. SetDoc and SetRuleID for
        // this type are empty.
        jbx((ATL.ae*)((nint)self + 4), sData);
    }

    internal static unsafe CRuntimeClass* CInsertField_GetRuntimeClass()
    {
        return jbg();
    }

    internal static unsafe void CInsertField_DoDataExchange(CInsertField* self, CDataExchange* pDX)
    {
        // Binds one control, ID 1056 at +176; its handle at +208 is sent list-box messages.
        DDX_Control(pDX, 1056, (CWnd*)((nint)self + 176));
    }

    internal static unsafe AFX_MSGMAP* CInsertField_GetMessageMap(CInsertField* self)
    {
        return gnq();
    }

    internal static unsafe void CInsertField_OnSelChangeList(CInsertField* self)
    {
        CInsertField_UpdateButtons(self);
    }

    internal static unsafe void CInsertField_UpdateButtons(CInsertField* self)
    {
        // LB_GETCURSEL returning -1 means no list choice, which gets the same 1025 and control-1
        // handling as the other UpdateButtons.
        if (SendMessageW(*(int*)((nint)self + 208), 392u, 0u, 0) == -1)
        {
            SendMessageW(*(int*)((nint)self + 32), 1025u, 2u, 0);
            jap(jao((CWnd*)self, 1), 0);
        }
        else
        {
            jap(jao((CWnd*)self, 1), 1);
            SendMessageW(*(int*)((nint)self + 32), 1025u, 1u, 0);
        }
    }

    internal static unsafe AFX_MSGMAP* CMyEdit_GetMessageMap(CMyEdit* self)
    {
        return gnx();
    }

    internal static unsafe uint CMyEdit_OnGetDlgCode(CMyEdit* self)
    {
        // Returns jbs's result unchanged as the dialog code.
        return (uint)jbs((CWnd*)self);
    }

    internal static unsafe void CMyEdit_OnKeyDown(CMyEdit* self, uint nChar, uint nRepCnt, uint nFlags)
    {
        int message;
        // The up arrow (VK_UP, 38) and down arrow (VK_DOWN, 40) become messages 33100 and 33101
        // for the parent. Any other key goes to jbs and nothing more happens.
        if (nChar == 38u)
        {
            message = 33100;
        }
        else if (nChar == 40u)
        {
            message = 33101;
        }
        else
        {
            jbs((CWnd*)self);
            return;
        }
        // The parent HWND is passed through jhn, and the handle 32 bytes into the result is the
        // target. The edit's own object pointer travels as wParam.
        SendMessageW(*(int*)((nint)jhn(GetParent(*(int*)((nint)self + 32))) + 32), (uint)message, (uint)self, 0);
        // EM_SETSEL with 0 and -1 selects all the edit's text, then EM_SCROLLCARET scrolls the
        // caret into view.
        SendMessageW(*(int*)((nint)self + 32), 177u, 0u, -1);
        SendMessageW(*(int*)((nint)self + 32), 183u, 0u, 0);
    }

    internal static unsafe CRuntimeClass* CRaiseEventEvt_GetRuntimeClass()
    {
        return jbg();
    }

    internal static unsafe void CRaiseEventEvt_DoDataExchange(CRaiseEventEvt* self, CDataExchange* pDX)
    {
        // Strings at +320 and +324 use IDs 1233 and 1234. The list (1270 at +192) and control 1310
        // at +328 are bound as objects, and the string at +188 uses 1103.
        DDX_Text(pDX, 1103, (ATL.ae*)((nint)self + 188));
        DDX_Control(pDX, 1270, (CWnd*)((nint)self + 192));
        DDX_Text(pDX, 1233, (ATL.ae*)((nint)self + 320));
        DDX_Text(pDX, 1234, (ATL.ae*)((nint)self + 324));
        DDX_Control(pDX, 1310, (CWnd*)((nint)self + 328));
    }

    internal static unsafe AFX_MSGMAP* CRaiseEventEvt_GetMessageMap(CRaiseEventEvt* self)
    {
        return goh();
    }

    internal static unsafe void CRaiseEventEvt_OnDelete(CRaiseEventEvt* self)
    {
        // Deletes the first selected row, if any. This handler neither reselects nor refreshes
        // controls itself.
        int selected = SendMessageW(*(int*)((nint)self + 224), 4108u, uint.MaxValue, 2);
        if (selected != -1)
        {
            SendMessageW(*(int*)((nint)self + 224), 4104u, (uint)selected, 0);
        }
    }

    internal static unsafe void CRaiseEventEvt_OnChangeName(CRaiseEventEvt* self)
    {
        // Both change handlers call jbw with 1, then write the string at +320 (column 0) or +324
        // (column 1) into the selected row. With no selection, nothing is read.
        int selected = SendMessageW(*(int*)((nint)self + 224), 4108u, uint.MaxValue, 2);
        if (selected != -1)
        {
            jbw((CWnd*)self, 1);
            jib((CListCtrl*)((nint)self + 192), selected, 0, jay((ATL.af*)((nint)self + 320)));
        }
    }

    internal static unsafe void CRaiseEventEvt_OnChangeValue(CRaiseEventEvt* self)
    {
        int selected = SendMessageW(*(int*)((nint)self + 224), 4108u, uint.MaxValue, 2);
        if (selected != -1)
        {
            jbw((CWnd*)self, 1);
            jib((CListCtrl*)((nint)self + 192), selected, 1, jay((ATL.af*)((nint)self + 324)));
        }
    }

    internal static unsafe void CRaiseEventEvt_UpdateControls(CRaiseEventEvt* self)
    {
        // With no selected row, controls 1233 and 1234 and the control at +328 get 0; any
        // selection gives all three 1.
        if (SendMessageW(*(int*)((nint)self + 224), 4108u, uint.MaxValue, 2) == -1)
        {
            jap(jao((CWnd*)self, 1233), 0);
            jap(jao((CWnd*)self, 1234), 0);
            HWND__* focus = GetFocus();
            // If the control at +328 (handle at +360) holds focus, WM_NEXTDLGCTL with wParam 1
            // moves focus to the previous control before that control gets 0.
            if ((nint)(nuint)(uint)(*(int*)((nint)self + 360)) == (nint)focus)
            {
                SendMessageW(*(int*)((nint)self + 32), 40u, 1u, 0);
            }
            jap((CWnd*)((nint)self + 328), 0);
        }
        else
        {
            jap(jao((CWnd*)self, 1233), 1);
            jap(jao((CWnd*)self, 1234), 1);
            jap((CWnd*)((nint)self + 328), 1);
        }
    }

    internal static unsafe void CRaiseEventEvtItem_SetDoc(CRaiseEventEvtItem* self, CRuleBuilderDoc* pDoc)
    {
    }

    internal static unsafe void CRaiseEventEvtItem_SetRuleID(CRaiseEventEvtItem* self, int nRuleID)
    {
    }

    internal static unsafe CEventItem* CRaiseEventEvtItem_Create()
    {
        CRaiseEventEvtItem* memory = (CRaiseEventEvtItem*)@new(28u);
        bool constructed = false;
        CRaiseEventEvtItem* item;
        try
        {
            item = memory != null ? gos(memory) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory, 28u);
            }
        }
        return (CEventItem*)item;
    }

    internal static unsafe CRuntimeClass* CReposLogEvt_GetRuntimeClass()
    {
        return jbg();
    }

    internal static unsafe void CReposLogEvt_DoDataExchange(CReposLogEvt* self, CDataExchange* pDX)
    {
        // Binds six controls. IDs 1014 at +904 and 1016 at +1032 are sent list-box messages
        // through their handles at +936 and +1064.
        DDX_Control(pDX, 1015, (CWnd*)((nint)self + 200));
        DDX_Control(pDX, 1018, (CWnd*)((nint)self + 376));
        DDX_Control(pDX, 1019, (CWnd*)((nint)self + 552));
        DDX_Control(pDX, 1020, (CWnd*)((nint)self + 728));
        DDX_Control(pDX, 1014, (CWnd*)((nint)self + 904));
        DDX_Control(pDX, 1016, (CWnd*)((nint)self + 1032));
    }

    internal static unsafe AFX_MSGMAP* CReposLogEvt_GetMessageMap(CReposLogEvt* self)
    {
        return gph();
    }

    internal static unsafe void CReposLogEvt_OnSelChangeAvailable(CReposLogEvt* self)
    {
        CReposLogEvt_UpdateControls(self);
    }

    internal static unsafe void CReposLogEvt_OnDblClkAvailable(CReposLogEvt* self)
    {
        // A selected-item count (LB_GETSELCOUNT) above 0 hands the double-click to gpk. The
        // handler for the other list does the same with gpm.
        if (SendMessageW(*(int*)((nint)self + 936), 400u, 0u, 0) > 0)
        {
            gpk(self);
        }
    }

    internal static unsafe void CReposLogEvt_OnSelChangeSelected(CReposLogEvt* self)
    {
        CReposLogEvt_UpdateControls(self);
    }

    internal static unsafe void CReposLogEvt_OnDblClkSelected(CReposLogEvt* self)
    {
        if (SendMessageW(*(int*)((nint)self + 1064), 400u, 0u, 0) > 0)
        {
            gpm(self);
        }
    }

    internal static unsafe void CReposLogEvt_UpdateControls(CReposLogEvt* self)
    {
        // Focus is read once, up front. Each control about to get 0 first moves focus back with
        // WM_NEXTDLGCTL (wParam 1) if it holds it.
        HWND__* focus = GetFocus();
        // Control +200 follows the selected count of the list at +904. Control +376 follows that
        // list's item count (LB_GETCOUNT). Controls +552 and +728 do the same for the list at
        // +1064.
        if (SendMessageW(*(int*)((nint)self + 936), 400u, 0u, 0) == 0)
        {
            if ((nint)(nuint)(uint)(*(int*)((nint)self + 232)) == (nint)focus)
            {
                SendMessageW(*(int*)((nint)self + 32), 40u, 1u, 0);
            }
            jap((CWnd*)((nint)self + 200), 0);
        }
        else
        {
            jap((CWnd*)((nint)self + 200), 1);
        }
        if (SendMessageW(*(int*)((nint)self + 936), 395u, 0u, 0) == 0)
        {
            if ((nint)(nuint)(uint)(*(int*)((nint)self + 408)) == (nint)focus)
            {
                SendMessageW(*(int*)((nint)self + 32), 40u, 1u, 0);
            }
            jap((CWnd*)((nint)self + 376), 0);
        }
        else
        {
            jap((CWnd*)((nint)self + 376), 1);
        }
        if (SendMessageW(*(int*)((nint)self + 1064), 400u, 0u, 0) == 0)
        {
            if ((nint)(nuint)(uint)(*(int*)((nint)self + 584)) == (nint)focus)
            {
                SendMessageW(*(int*)((nint)self + 32), 40u, 1u, 0);
            }
            jap((CWnd*)((nint)self + 552), 0);
        }
        else
        {
            jap((CWnd*)((nint)self + 552), 1);
        }
        if (SendMessageW(*(int*)((nint)self + 1064), 395u, 0u, 0) == 0)
        {
            if ((nint)(nuint)(uint)(*(int*)((nint)self + 760)) == (nint)focus)
            {
                SendMessageW(*(int*)((nint)self + 32), 40u, 1u, 0);
            }
            jap((CWnd*)((nint)self + 728), 0);
        }
        else
        {
            jap((CWnd*)((nint)self + 728), 1);
        }
        // Repeats the item-count check on the list at +1064. An empty list sends 1025 with 2 and
        // control 1 gets 0.
        if (SendMessageW(*(int*)((nint)self + 1064), 395u, 0u, 0) == 0)
        {
            SendMessageW(*(int*)((nint)self + 32), 1025u, 2u, 0);
            jap(jao((CWnd*)self, 1), 0);
        }
        else
        {
            jap(jao((CWnd*)self, 1), 1);
            SendMessageW(*(int*)((nint)self + 32), 1025u, 1u, 0);
        }
    }

    internal static unsafe void CReposLogEvtItem_SetDoc(CReposLogEvtItem* self, CRuleBuilderDoc* pDoc)
    {
        *(CRuleBuilderDoc**)((nint)self + 28) = pDoc;
    }

    internal static unsafe void CReposLogEvtItem_SetRuleID(CReposLogEvtItem* self, int nRuleID)
    {
        *(int*)((nint)self + 4) = nRuleID;
    }

    internal static unsafe int CompareFieldNames(ATL.ae* pItem1, ATL.ae* pItem2)
    {
        // Returns jep's result for pItem1 compared against the characters jay yields from pItem2.
        return jep(pItem1, jay((ATL.af*)pItem2));
    }

    internal static unsafe int CRuleFieldLister_GetCount(CRuleFieldLister* self)
    {
        // Returns the int at +4.
        return *(int*)((nint)self + 4);
    }

    internal static unsafe void CRunArchitectEvtItem_SetRuleID(CRunArchitectEvtItem* self, int nRuleID)
    {
    }

    internal static unsafe void CRunArchitectEvtItem_SetDoc(CRunArchitectEvtItem* self, CRuleBuilderDoc* pDoc)
    {
        *(CRuleBuilderDoc**)((nint)self + 40) = pDoc;
        *(int*)((nint)self + 4) = *(int*)((nint)pDoc + 56);
    }

    internal static unsafe CRuntimeClass* CRunLocalEvt_GetRuntimeClass()
    {
        return jbg();
    }

    internal static unsafe void CRunLocalEvt_SetView(CRunLocalEvt* self, CRuleBuilderView* pView)
    {
        *(CRuleBuilderView**)((nint)self + 176) = pView;
        *(CRuleBuilderView**)((nint)self + 180) = pView;
        *(CRuleBuilderView**)((nint)self + 220) = pView;
    }

    internal static unsafe void CRunLocalEvt_SetProperties(CRunLocalEvt* self, CRunLocalProp* rObj)
    {
        // Copies rObj into both property objects, at +180 and +220. The type int at +184 (offset 4
        // of the first object) is saved before the copies and written back after, so it survives.
        grf(self);
        CRunLocalProp.eRunLocalType type = (CRunLocalProp.eRunLocalType)(*(int*)((nint)self + 184));
        CRunLocalProp* current = (CRunLocalProp*)((nint)self + 180);
        // Guards against self-copy: clearing first would empty rObj when it is the same object.
        if (current != rObj)
        {
            CRunLocalProp_Clear(current);
            gsf(current, rObj);
        }
        CRunLocalProp* original = (CRunLocalProp*)((nint)self + 220);
        if (original != rObj)
        {
            CRunLocalProp_Clear(original);
            gsf(original, rObj);
        }
        *(int*)((nint)self + 184) = (int)type;
    }

    internal static unsafe void CRunLocalEvt_DoDataExchange(CRunLocalEvt* self, CDataExchange* pDX)
    {
        // Edits 1233 and 1234 are bound both as strings (+256, +260) and as objects (+264, +392).
        // The list 1270 is at +520.
        DDX_Text(pDX, 1233, (ATL.ae*)((nint)self + 256));
        DDX_Text(pDX, 1234, (ATL.ae*)((nint)self + 260));
        DDX_Text(pDX, 1264, (ATL.ae*)((nint)self + 652));
        DDX_Text(pDX, 1104, (ATL.ae*)((nint)self + 656));
        DDX_Text(pDX, 1111, (ATL.ae*)((nint)self + 660));
        DDX_Control(pDX, 1270, (CWnd*)((nint)self + 520));
        DDX_Control(pDX, 1233, (CWnd*)((nint)self + 264));
        DDX_Control(pDX, 1234, (CWnd*)((nint)self + 392));
        DDX_Text(pDX, 1106, (ATL.ae*)((nint)self + 664));
    }

    internal static unsafe AFX_MSGMAP* CRunLocalEvt_GetMessageMap(CRunLocalEvt* self)
    {
        return gri();
    }

    internal static unsafe int CRunLocalEvt_OnSelectPrev(CRunLocalEvt* self, uint wParam, int lParam)
    {
        // Same previous, next and next-control behaviour as CArchConfEvt, but acting on the list
        // at +520.
        SelectPrevItem((CListCtrl*)((nint)self + 520));
        return 0;
    }

    internal static unsafe int CRunLocalEvt_OnSelectNext(CRunLocalEvt* self, uint wParam, int lParam)
    {
        SelectNextItem((CListCtrl*)((nint)self + 520));
        return 0;
    }

    internal static unsafe int CRunLocalEvt_OnNextControl(CRunLocalEvt* self, uint wParam, int lParam)
    {
        SendMessageW(*(int*)((nint)self + 32), 40u, 0u, 0);
        return 0;
    }

    internal static unsafe void CRunLocalEvt_OnItemChangedList(CRunLocalEvt* self, tagNMHDR* pNMHDR, int* pResult)
    {
        PostMessageW(*(int*)((nint)self + 32), 33102u, 0u, 0);
        *pResult = 0;
    }

    internal static unsafe void CRunLocalEvt_OnChangeName(CRunLocalEvt* self)
    {
        // Unlike CArchConfEvt, these change handlers do not set a changed byte.
        CRunLocalEvt_UpdateListItem(self);
    }

    internal static unsafe void CRunLocalEvt_OnChangeValue(CRunLocalEvt* self)
    {
        CRunLocalEvt_UpdateListItem(self);
    }

    internal static unsafe void CRunLocalEvt_UpdateListItem(CRunLocalEvt* self)
    {
        jbw((CWnd*)self, 1);
        CListCtrl* list = (CListCtrl*)((nint)self + 520);
        int selected = GetSelectedItem(list);
        if (selected >= 0)
        {
            jib(list, selected, 0, jay((ATL.af*)((nint)self + 256)));
            jib(list, selected, 1, jay((ATL.af*)((nint)self + 260)));
        }
        jbw((CWnd*)self, 0);
    }

    /// <summary>
    /// Same delete, clamp and reselect steps as CArchConfEvt_OnDelete, on the list at +520 (handle
    /// +552), without setting a changed flag.
    /// </summary>
    internal static unsafe void CRunLocalEvt_OnDelete(CRunLocalEvt* self)
    {
        CListCtrl* list = (CListCtrl*)((nint)self + 520);
        int selected = GetSelectedItem(list);
        if (selected >= 0)
        {
            SendMessageW(*(int*)((nint)self + 552), 4104u, (uint)selected, 0);
            int count = SendMessageW(*(int*)((nint)self + 552), 4100u, 0u, 0);
            if (selected >= count)
            {
                selected = count - 1;
            }
            jjl((ATL.af*)((nint)self + 256));
            jjl((ATL.af*)((nint)self + 260));
            jbw((CWnd*)self, 0);
            if (count > 0)
            {
                SelectItem(list, selected, true);
            }
        }
        CRunLocalEvt_UpdateControls(self);
    }

    internal static unsafe void CRunLocalEvt_UpdateControls(CRunLocalEvt* self)
    {
        // Control 1310 may be absent, so it is null-checked. The edits at +264 and +392 follow the
        // selection.
        bool hasSelection = GetSelectedItem((CListCtrl*)((nint)self + 520)) >= 0;
        CWnd* deleteButton = jao((CWnd*)self, 1310);
        if (deleteButton != null)
        {
            jap(deleteButton, hasSelection ? 1 : 0);
        }
        jap((CWnd*)((nint)self + 264), hasSelection ? 1 : 0);
        jap((CWnd*)((nint)self + 392), hasSelection ? 1 : 0);
    }

    /// <summary>
    /// Sets the int at +4 to 1 and the int at +0 to 0; Clear leaves both untouched.
    /// </summary>
    internal static unsafe void CRunLocalProp_SetDefaults(CRunLocalProp* self)
    {
        *(int*)((nint)self + 4) = 1;
        *(int*)self = 0;
    }

    internal static unsafe void CRunLocalProp_Clear(CRunLocalProp* self)
    {
        // Passes the vector at +24 to ghp and the four strings at +8 through +20 to jjl. The ints
        // at +0 and +4, including the type SetProperties preserves, are not touched.
        ghp((std.hg*)((nint)self + 24));
        jjl((ATL.af*)((nint)self + 8));
        jjl((ATL.af*)((nint)self + 12));
        jjl((ATL.af*)((nint)self + 16));
        jjl((ATL.af*)((nint)self + 20));
    }
}
