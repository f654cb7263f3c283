/*
 * Implements the handlers behind a group of MFC dialogs, form views, a wizard page and tab pages
 * for editing rules and rule sets, plus helpers for archive serialization, a bounds-checked memory
 * move and a tree of strings. Most methods take their object as a raw pointer and reach fields by
 * fixed byte offsets. A window's handle is read at offset 32 of its object, which is why a control
 * embedded at offset N is addressed as N+32. Dialogs share one pattern: DoDataExchange binds
 * control IDs to fields, an UpdateControls method calls jbw with 1 and then sets controls and
 * picks the default button, and change handlers rerun UpdateControls.
 */
using ATL;
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Expands (bExpand true, code 2) or collapses (false, code 1) the items of the tree control
    /// whose handle is at offset 248 with TVM_EXPAND (4354), calling hkd after each item, and
    /// restores the selection afterwards.
    /// </summary>
    unsafe internal static void ReposView_ExpandAll(CReposView* self, [MarshalAs(UnmanagedType.U1)] bool bExpand)
    {
        int expandCode;
        if (!bExpand)
        {
            expandCode = 1;
        }
        else
        {
            expandCode = 2;
        }
        _TREEITEM* item, selected;
        int action = expandCode;
        // The caret item (TVM_GETNEXTITEM with flag 9) is saved before the walk because collapsing
        // a parent can move the selection; it is reselected at the end.
        selected = (_TREEITEM*)SendMessageW(*(int*)((IntPtr)self + 248), (uint)4362, (uint)9, (int)0);
        // Flag 4 with no item yields the first root item, and flag 1 in the loop steps to the next
        // sibling, so only root-level items are expanded or collapsed here.
        item = (_TREEITEM*)SendMessageW(*(int*)((IntPtr)self + 248), (uint)4362, (uint)4, (int)0);
        do
        {
            // The same expand code is sent to every visited item, and hkd runs right after it for
            // that item.
            SendMessageW(*(int*)((IntPtr)self + 248), (uint)4354, (uint)action, (int)((IntPtr)item));
            hkd(self, item);
            item = (_TREEITEM*)SendMessageW(*(int*)((IntPtr)self + 248), (uint)4362, (uint)1, (int)((IntPtr)item));
        } while (item != null) ;

        // TVM_SELECTITEM with flag 9 puts the caret back on the item saved before the walk.
        SendMessageW(*(int*)((IntPtr)self + 248), (uint)4363, (uint)9, (int)((IntPtr)selected));
    }

    /// <summary>
    /// Refresh and reload both call hke; there is no difference between the two commands.
    /// </summary>
    unsafe internal static void ReposView_OnRefreshCommand(CReposView* self)
    {
        hke(self);
    }

    unsafe internal static void ReposView_OnReloadCommand(CReposView* self)
    {
        hke(self);
    }

    /// <summary>
    /// pResult is zeroed first. The item is read at offset 60 of the notification, the hItem of the
    /// new item in NMTREEVIEW. hkd runs for both directions, while hka runs only when the action at
    /// offset 12 is 2, TVE_EXPAND.
    /// </summary>
    unsafe internal static void ReposView_OnItemExpanded(CReposView* self, tagNMHDR* pNMHDR, int* pResult)
    {
        *(int*)pResult = 0;
        _TREEITEM* item = (_TREEITEM*)*(int*)((IntPtr)pNMHDR + 60);
        hkd(self, item);
        if (*(int*)((IntPtr)pNMHDR + 12) == 2)
        {
            hka(self, item);
        }
    }

    /// <summary>
    /// Passes the command to jil and normalizes its result to exactly 0 or 1, so any nonzero value
    /// from jil reports the command as handled.
    /// </summary>
    unsafe internal static int ReposView_OnCmdMsg(CReposView* self, uint nID, int nCode, void* pExtra, AFX_CMDHANDLERINFO* pHandlerInfo)
    {
        int handled;
        if (jil((CCmdTarget*)self, nID, nCode, pExtra, pHandlerInfo) == 0)
        {
            handled = 0;
        }
        else
        {
            handled = 1;
        }
        return handled;
    }

    /// <summary>
    /// Serializes an array whose element pointer is at offset 4 and count at offset 8. Bit 1 of the
    /// archive's mode word at offset 24 picks the direction: clear means the count is written with
    /// jbq, set means it comes from jbp and is passed to hlu with -1.
    /// </summary>
    unsafe internal static void ViewInfoArray_Serialize(fo* self, CArchive* archive)
    {
        if ((*(int*)((IntPtr)archive + 24) & 1) == 0)
        {
            jbq(archive, (uint) * (int*)((IntPtr)self + 8));
        }
        else
        {
            uint count = jbp(archive);
            // hlu runs before the element pass, so the pointer at offset 4 and the count at offset
            // 8 read on the next line reflect the count just loaded.
            hlu(self, (int)count, -1);
        }

        SerializeViewInfoElements(archive, (CMonViewInfo*)*(int*)((IntPtr)self + 4), *(int*)((IntPtr)self + 8));
    }

    /// <summary>
    /// Moves nCount 28-byte CMonViewInfo records through the archive in chunks, with jbn when the
    /// mode bit is clear and jbm when it is set. A null buffer is rejected only when nCount is
    /// nonzero, so an empty array with no buffer passes and moves nothing.
    /// </summary>
    unsafe internal static void SerializeViewInfoElements(CArchive* archive, CMonViewInfo* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        uint readRemaining, writeRemaining;
        CMonViewInfo* readPos, writePos;
        if ((*(int*)((IntPtr)archive + 24) & 1) == 0)
        {
            writeRemaining = (uint)nCount;
            writePos = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int chunkCount;
                    // Chunks are capped at 76695844 elements because 76695844 × 28 = 2147483632
                    // bytes, just under int.MaxValue, so chunkBytes survives the int cast used to
                    // advance writePos. For example, nCount 3 gives one chunk of 84 bytes and the
                    // loop ends.
                    if (writeRemaining >= 76695844u)
                    {
                        chunkCount = 76695844;
                    }
                    else
                    {
                        chunkCount = (int)writeRemaining;
                    }

                    uint chunkBytes;
                    uint chunk = (uint)chunkCount;
                    chunkBytes = chunk * 28;
                    jbn(archive, (void*)writePos, chunkBytes);
                    writeRemaining = writeRemaining - chunk;
                    writePos = (CMonViewInfo*)((IntPtr)writePos + (int)chunkBytes);
                } while (writeRemaining > 0);
            }
        }
        else
        {
            readRemaining = (uint)nCount;
            readPos = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int chunkCount;
                    if (readRemaining >= 76695844u)
                    {
                        chunkCount = 76695844;
                    }
                    else
                    {
                        chunkCount = (int)readRemaining;
                    }

                    uint chunk = (uint)chunkCount;
                    uint chunkBytes = chunk * 28;
                    // A short read, where jbm returns fewer bytes than the chunk asked for, raises
                    // an archive exception with cause 3, MFC's end-of-file code. The return after
                    // it is not reached because the throw leaves the method.
                    if (jbm(archive, (void*)readPos, chunkBytes) != chunkBytes)
                    {
                        AfxThrowArchiveException(3, 0);
                        return;
                    }

                    readRemaining = readRemaining - chunk;
                    readPos = (CMonViewInfo*)((IntPtr)readPos + (int)chunkBytes);
                } while (readRemaining > 0);
            }
        }
    }

    /// <summary>
    /// Checked move in the manner of memmove_s. It returns 0 on success, EINVAL (22) for a null
    /// pointer and ERANGE (34) when the destination is smaller than the source count. In each
    /// failure case it sets errno and calls the invalid-parameter handler before returning.
    /// </summary>
    unsafe internal static int MemMoveChecked(void* _Destination, uint _DestinationSize, void* _Source, uint _SourceSize)
    {
        // A zero-byte move succeeds before any null check, so both pointers may be null when
        // _SourceSize is 0.
        if (_SourceSize == 0)
        {
            return 0;
        }

        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        // Example: _DestinationSize 8 with _SourceSize 10 returns 34 and copies nothing, while
        // sizes 10 and 10 copy all 10 bytes; memmove handles overlapping ranges.
        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    unsafe internal static CRuntimeClass* ResolveDlg_GetBaseClass()
    {
        return jbg();
    }

    /// <summary>
    /// Binds the radio group starting at control 1301 to the int at offset 196, the value
    /// ResolveDlg_UpdateControls branches on, and control 1012 to the string at offset 200.
    /// </summary>
    unsafe internal static void ResolveDlg_DoDataExchange(CResolveDlg* self, CDataExchange* pDX)
    {
        DDX_Radio(pDX, 1301, (int*)((IntPtr)self + 196));
        DDX_Text(pDX, 1012, (ae*)((IntPtr)self + 200));
    }

    unsafe internal static AFX_MSGMAP* ResolveDlg_GetMessageMap(CResolveDlg* self)
    {
        return hmj();
    }

    /// <summary>
    /// jbw is called with 1 before the radio value at offset 196 is read, so the branch uses the
    /// value as it stands after that call. Value 0 gives control 1124 a 0 when the int at offset
    /// 180 equals 1 and a 1 otherwise, and gives 1197 and 1012 a 0. Value 1 gives 1124 a 0 and both
    /// others a 1. Value 2 gives all three a 0. Any other value changes nothing.
    /// </summary>
    unsafe internal static void ResolveDlg_UpdateControls(CResolveDlg* self)
    {
        jbw((CWnd*)self, 1);
        int choice = *(int*)((IntPtr)self + 196);
        if (choice == 0)
        {
            if (*(int*)((IntPtr)self + 180) == 1)
            {
                jap(jao((CWnd*)self, 1124), 0);
            }
            else
            {
                jap(jao((CWnd*)self, 1124), 1);
            }

            jap(jao((CWnd*)self, 1197), 0);
            jap(jao((CWnd*)self, 1012), 0);
        }
        else if (choice == 1)
        {
            jap(jao((CWnd*)self, 1124), 0);
            jap(jao((CWnd*)self, 1197), 1);
            jap(jao((CWnd*)self, 1012), 1);
        }
        else if (choice == 2)
        {
            jap(jao((CWnd*)self, 1124), 0);
            jap(jao((CWnd*)self, 1197), 0);
            jap(jao((CWnd*)self, 1012), 0);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool check_license()
    {
        return true;
    }

    unsafe internal static ushort* App_GetStaticText()
    {
        return dbd;
    }

    /// <summary>
    /// Returns the fixed value 5000 whatever self is; GetContext and GetFlags likewise return null
    /// and 0.
    /// </summary>
    unsafe internal static uint App_GetInterval(CWinApp* self)
    {
        return 5000;
    }

    unsafe internal static void* App_GetContext(CWinApp* self)
    {
        return null;
    }

    unsafe internal static uint App_GetFlags(CWinApp* self)
    {
        return 0;
    }

    /// <summary>
    /// Each TestOption method masks one bit of the word at offset 172 and returns the masked value,
    /// not 0 or 1: App_TestOption32 returns 32 when the bit is set, so callers must compare against
    /// zero.
    /// </summary>
    unsafe internal static int App_TestOption32(CWinApp* self)
    {
        return *(int*)((IntPtr)self + 172) & 32;
    }

    unsafe internal static int App_TestOption16(CWinApp* self)
    {
        return *(int*)((IntPtr)self + 172) & 16;
    }

    unsafe internal static int App_TestOption8(CWinApp* self)
    {
        return *(int*)((IntPtr)self + 172) & 8;
    }

    unsafe internal static int App_TestOption4(CWinApp* self)
    {
        return *(int*)((IntPtr)self + 172) & 4;
    }

    unsafe internal static int App_TestOption2(CWinApp* self)
    {
        return *(int*)((IntPtr)self + 172) & 2;
    }

    unsafe internal static int App_TestOption1(CWinApp* self)
    {
        return *(int*)((IntPtr)self + 172) & 1;
    }

    internal static void App_DoNothing()
    {
    }

    unsafe internal static CObject* RuleBuilderDoc_CreateObject()
    {
        CRuleBuilderDoc* document = (CRuleBuilderDoc*)@new((uint)60);
        bool constructed = false;
        CRuleBuilderDoc* result;
        try
        {
            if (document != null)
            {
                result = hnn(document);
            }
            else
            {
                result = null;
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&etp), (void*)document);
            }
        }

        return (CObject*)result;
    }

    unsafe internal static CRuntimeClass* RuleBuilderDoc_GetBaseClass()
    {
        return jmp();
    }

    /// <summary>
    /// Returns the pointer stored at offset 44 as is, possibly null; GetDmonView does the same with
    /// offset 48.
    /// </summary>
    unsafe internal static DmonAdmin* RuleBuilderDoc_GetDmonAdmin(CRuleBuilderDoc* self)
    {
        return (DmonAdmin*)*(int*)((IntPtr)self + 44);
    }

    unsafe internal static DmonView* RuleBuilderDoc_GetDmonView(CRuleBuilderDoc* self)
    {
        return (DmonView*)*(int*)((IntPtr)self + 48);
    }

    /// <summary>
    /// Hands sTitle to jbx together with the string field at offset 32 of the document.
    /// </summary>
    unsafe internal static void RuleBuilderDoc_SetTitle(CRuleBuilderDoc* self, ushort* sTitle)
    {
        jbx((ae*)((IntPtr)self + 32), sTitle);
    }

    internal static int _AfxInitManaged()
    {
        return 0;
    }

    /// <summary>
    /// Registers hpf with _atexit_m, so it runs when the module's managed exit handlers run.
    /// </summary>
    unsafe internal static void RegisterExitHandler()
    {
        _atexit_m((delegate*<void>)(&hpf));
    }

    unsafe internal static CRuntimeClass* RuleBuilderMain_GetBaseClass()
    {
        return jmp();
    }

    unsafe internal static AFX_MSGMAP* RuleBuilderMain_GetMessageMap(CRuleBuilderMain* self)
    {
        return hpn();
    }

    unsafe internal static CRuntimeClass* RuleBuilderView_GetBaseClass()
    {
        return jbg();
    }

    unsafe internal static void RuleBuilderView_DoDataExchange(CRuleBuilderView* self, CDataExchange* pDX)
    {
    }

    unsafe internal static AFX_MSGMAP* RuleBuilderView_GetMessageMap(CRuleBuilderView* self)
    {
        return hpz();
    }

    /// <summary>
    /// Creates the form from dialog template 359 with the parent window pointer stored at offset
    /// 148; the other Create methods follow this shape with their own template IDs.
    /// </summary>
    unsafe internal static int RuleBuilderView_Create(CRuleBuilderView* self)
    {
        CWnd* parent = (CWnd*)*(int*)((IntPtr)self + 148);
        return etm((CDialog*)self, (uint)359, parent);
    }

    /// <summary>
    /// Does nothing, so an OK command routed here neither validates nor closes the embedded form;
    /// OnCancel below is empty as well.
    /// </summary>
    unsafe internal static void RuleBuilderView_OnOK(CRuleBuilderView* self)
    {
    }

    unsafe internal static void RuleBuilderView_OnCancel(CRuleBuilderView* self)
    {
    }

    unsafe internal static CRuntimeClass* RuleDlg_GetBaseClass()
    {
        return jbg();
    }

    /// <summary>
    /// Binds text fields at 280, 284, 288 and 1128, the radio group at 1050 to the int at 292, and
    /// controls at 296, 424 and 552, spaced 128 bytes apart. RuleDlg_UpdateControls tests the
    /// string at 280, bound to control 1013.
    /// </summary>
    unsafe internal static void RuleDlg_DoDataExchange(CRuleDlg* self, CDataExchange* pDX)
    {
        DDX_Text(pDX, 1013, (ae*)((IntPtr)self + 280));
        DDX_Radio(pDX, 1050, (int*)((IntPtr)self + 292));
        DDX_Control(pDX, 1053, (CWnd*)((IntPtr)self + 296));
        DDX_Control(pDX, 1054, (CWnd*)((IntPtr)self + 424));
        DDX_Control(pDX, 1223, (CWnd*)((IntPtr)self + 552));
        DDX_Text(pDX, 1233, (ae*)((IntPtr)self + 1128));
        DDX_Text(pDX, 1012, (ae*)((IntPtr)self + 284));
        DDX_Text(pDX, 1103, (ae*)((IntPtr)self + 288));
    }

    unsafe internal static AFX_MSGMAP* RuleDlg_GetMessageMap(CRuleDlg* self)
    {
        return hrj();
    }

    /// <summary>
    /// When the window whose handle is at offset 32 is minimized and an icon handle is stored at
    /// offset 276, this returns 1 so the background counts as erased. Otherwise the call goes on to
    /// jbs.
    /// </summary>
    unsafe internal static int RuleDlg_OnEraseBkgnd(CRuleDlg* self, CDC* pDC)
    {
        if (IsIconic(*(int*)((IntPtr)self + 32)) != 0 && *(int*)((IntPtr)self + 276) != 0)
        {
            return 1;
        }

        return jbs((CWnd*)self);
    }

    /// <summary>
    /// Returns the same icon handle at offset 276 that OnEraseBkgnd tests, or 0 when none is
    /// stored.
    /// </summary>
    unsafe internal static HICON__* RuleDlg_OnQueryDragIcon(CRuleDlg* self)
    {
        return (HICON__*)*(int*)((IntPtr)self + 276);
    }

    /// <summary>
    /// Keeps the sizing rectangle at least as large as the rectangle stored at offset 220 by
    /// pushing the right or bottom edge out, while the left and top edges stay put. Example: with a
    /// stored rectangle of 0,0,300,200 and a drag to left 10, right 200, the width of 190 is below
    /// 300, so right becomes 310.
    /// </summary>
    unsafe internal static void RuleDlg_OnSizing(CRuleDlg* self, uint fwSide, tagRECT* pRect)
    {
        CRect* minRect = (CRect*)((IntPtr)self + 220);
        int left = *(int*)pRect;
        if (*(int*)((IntPtr)pRect + 8) - left < *(int*)((IntPtr)minRect + 8) - *(int*)minRect)
        {
            *(int*)((IntPtr)pRect + 8) = *(int*)((IntPtr)minRect + 8) - *(int*)minRect + left;
        }

        int top = *(int*)((IntPtr)pRect + 4);
        if (*(int*)((IntPtr)pRect + 12) - top < *(int*)((IntPtr)minRect + 12) - *(int*)((IntPtr)minRect + 4))
        {
            *(int*)((IntPtr)pRect + 12) = *(int*)((IntPtr)minRect + 12) - *(int*)((IntPtr)minRect + 4) + top;
        }

        // jbs runs after any adjustment, once the corrected edges are already written back through
        // pRect.
        jbs((CWnd*)self);
    }

    /// <summary>
    /// After jbw with 1, control ID 1 gets 1 and becomes the default button only when three
    /// conditions all hold. jbl must return false for the string at offset 280 and for the string 8
    /// bytes into the object pointed to from offset 252, and the byte at offset 272 must be 0. The
    /// default is set through DM_SETDEFID (message 1025). Failing any of the three, ID 2 becomes
    /// the default and control 1 gets 0.
    /// </summary>
    unsafe internal static void RuleDlg_UpdateControls(CRuleDlg* self)
    {
        jbw((CWnd*)self, 1);
        if (!jbl((af*)((IntPtr)self + 280)) && !jbl((af*)(*(int*)((IntPtr)self + 252) + 8)) && *(byte*)((IntPtr)self + 272) == 0)
        {
            jap(jao((CWnd*)self, 1), 1);
            SendMessageW(*(int*)((IntPtr)self + 32), (uint)1025, (uint)1, (int)0);
        }
        else
        {
            SendMessageW(*(int*)((IntPtr)self + 32), (uint)1025, (uint)2, (int)0);
            jap(jao((CWnd*)self, 1), 0);
        }
    }

    unsafe internal static void RuleDlg_OnChange(CRuleDlg* self)
    {
        RuleDlg_UpdateControls(self);
    }

    /// <summary>
    /// Copies the first 4-byte field of self into the caller's result and returns that same result
    /// pointer; the caller supplies the storage.
    /// </summary>
    unsafe internal static std.ki* StringSet_Begin(std.kk* self, std.ki* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    /// <summary>
    /// Releases the block whose pointer is at offset 0 through euz with count 1 and size 40; every
    /// node freed in this file uses the same 40-byte size.
    /// </summary>
    unsafe internal static void StringSet_FreeHead(std.kn* self)
    {
        euz((void*)*(int*)self, 1u, 40u);
    }

    /// <summary>
    /// Zeroes both 4-byte fields before hsk runs, then stores hsk's result at offset 0; _Parg is
    /// not read.
    /// </summary>
    unsafe internal static std.kn* StringSet_Construct(std.kn* self, DfbStringLessInsensitive* _Parg)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)self = hsk(self);
        return self;
    }

    /// <summary>
    /// Frees a subtree of 40-byte nodes whose links are at offsets 0 and 8 and whose stop byte is
    /// at offset 13. It recurses into the offset-8 child and loops along the offset-0 child, so
    /// recursion depth grows only with chains of offset-8 links. Each node's value at offset 16
    /// goes to jar before euz releases it, and a node with a nonzero byte at 13 ends the walk
    /// unfreed.
    /// </summary>
    unsafe internal static void StringSet_EraseSubtree(std.kk* self, std.km* _Rootnode)
    {
        std.km* node = _Rootnode;
        if (*(sbyte*)((IntPtr)_Rootnode + 13) == 0)
        {
            do
            {
                StringSet_EraseSubtree(self, (std.km*)*(int*)((IntPtr)node + 8));
                // The next node is read from the current one before that one is freed, since its
                // memory is gone after euz.
                node = (std.km*)*(int*)node;
                std.kj* value = (std.kj*)((IntPtr)_Rootnode + 16);
                jar((DfbString*)value);
                euz((void*)_Rootnode, 1u, 40u);
                _Rootnode = node;
            } while (*(sbyte*)((IntPtr)node + 13) == 0);
        }
    }

    /// <summary>
    /// Stores the value pointer itself in the first field; the string is not copied.
    /// </summary>
    unsafe internal static std.kp* StringIterator_Construct(std.kp* self, DfbString* value)
    {
        *(int*)self = (int)value;
        return self;
    }

    /// <summary>
    /// Performs one step of the teardown in StringSet_EraseSubtree: the value at offset 16 goes to
    /// jar, then the 40-byte node goes to euz, without touching any links.
    /// </summary>
    unsafe internal static void StringSet_FreeNode(std.kk* self, std.km* _Newnode)
    {
        std.kj* value = (std.kj*)((IntPtr)_Newnode + 16);
        jar((DfbString*)value);
        euz((void*)_Newnode, 1u, 40u);
    }

    unsafe internal static CRuntimeClass* RuleSetDlg_GetBaseClass()
    {
        return jbg();
    }

    /// <summary>
    /// Binds the name at 192 to control 1013, the lists 1014 and 1016 at 200 and 328, the buttons
    /// 1015, 1018, 1019 and 1020, text 1022 and control 1021. Window handles are read at each
    /// control's offset plus 32, so the rest of the class addresses these lists as 232 and 360.
    /// </summary>
    unsafe internal static void RuleSetDlg_DoDataExchange(CRuleSetDlg* self, CDataExchange* pDX)
    {
        DDX_Text(pDX, 1013, (ae*)((IntPtr)self + 192));
        DDX_Control(pDX, 1014, (CWnd*)((IntPtr)self + 200));
        DDX_Control(pDX, 1016, (CWnd*)((IntPtr)self + 328));
        DDX_Control(pDX, 1015, (CWnd*)((IntPtr)self + 456));
        DDX_Control(pDX, 1018, (CWnd*)((IntPtr)self + 632));
        DDX_Control(pDX, 1019, (CWnd*)((IntPtr)self + 808));
        DDX_Control(pDX, 1020, (CWnd*)((IntPtr)self + 984));
        DDX_Text(pDX, 1022, (ae*)((IntPtr)self + 1160));
        DDX_Control(pDX, 1021, (CWnd*)((IntPtr)self + 1168));
    }

    unsafe internal static AFX_MSGMAP* RuleSetDlg_GetMessageMap(CRuleSetDlg* self)
    {
        return hth();
    }

    /// <summary>
    /// LB_GETSELCOUNT (400) on the list at 200 must be positive before htk runs, so Add with
    /// nothing selected does nothing. OnRemove checks the list at 328 the same way before calling
    /// htm.
    /// </summary>
    unsafe internal static void RuleSetDlg_OnAdd(CRuleSetDlg* self)
    {
        if (SendMessageW(*(int*)((IntPtr)self + 232), (uint)400, (uint)0, (int)0) > 0)
        {
            htk(self);
        }
    }

    /// <summary>
    /// Calls htz first and then the full UpdateControls pass; OnSelectedChanged does exactly the
    /// same.
    /// </summary>
    unsafe internal static void RuleSetDlg_OnAvailableChanged(CRuleSetDlg* self)
    {
        htz(self);
        RuleSetDlg_UpdateControls(self);
    }

    unsafe internal static void RuleSetDlg_OnRemove(CRuleSetDlg* self)
    {
        if (SendMessageW(*(int*)((IntPtr)self + 360), (uint)400, (uint)0, (int)0) > 0)
        {
            htm(self);
        }
    }

    unsafe internal static void RuleSetDlg_OnSelectedChanged(CRuleSetDlg* self)
    {
        htz(self);
        RuleSetDlg_UpdateControls(self);
    }

    unsafe internal static void RuleSetDlg_OnNameChanged(CRuleSetDlg* self)
    {
        RuleSetDlg_UpdateControls(self);
    }

    /// <summary>
    /// Sets four buttons from the two lists. Button 1015 (at 456) follows the selection count of
    /// the list at 200, and 1018 (at 632) follows that list's item count (LB_GETCOUNT, 395).
    /// Buttons 1019 (at 808) and 1020 (at 984) do the same for the list at 328. A zero count gives
    /// a button 0, any other count gives it 1.
    /// </summary>
    unsafe internal static void RuleSetDlg_UpdateControls(CRuleSetDlg* self)
    {
        if (SendMessageW(*(int*)((IntPtr)self + 232), (uint)400, (uint)0, (int)0) == 0)
        {
            // If the button about to get 0 holds the focus, WM_NEXTDLGCTL with wParam 1 first
            // moves focus to the previous control, so focus does not stay on that button. The same
            // step guards the other three buttons.
            if (!((IntPtr)GetFocus() != (IntPtr)(uint)(uint) * (int*)((IntPtr)self + 488)))
            {
                SendMessageW(*(int*)((IntPtr)self + 32), (uint)40, (uint)1, (int)0);
            }

            jap((CWnd*)((IntPtr)self + 456), 0);
        }
        else
        {
            jap((CWnd*)((IntPtr)self + 456), 1);
        }

        if (SendMessageW(*(int*)((IntPtr)self + 232), (uint)395, (uint)0, (int)0) == 0)
        {
            if (!((IntPtr)GetFocus() != (IntPtr)(uint)(uint) * (int*)((IntPtr)self + 664)))
            {
                SendMessageW(*(int*)((IntPtr)self + 32), (uint)40, (uint)1, (int)0);
            }

            jap((CWnd*)((IntPtr)self + 632), 0);
        }
        else
        {
            jap((CWnd*)((IntPtr)self + 632), 1);
        }

        if (SendMessageW(*(int*)((IntPtr)self + 360), (uint)400, (uint)0, (int)0) == 0)
        {
            if (!((IntPtr)GetFocus() != (IntPtr)(uint)(uint) * (int*)((IntPtr)self + 840)))
            {
                SendMessageW(*(int*)((IntPtr)self + 32), (uint)40, (uint)1, (int)0);
            }

            jap((CWnd*)((IntPtr)self + 808), 0);
        }
        else
        {
            jap((CWnd*)((IntPtr)self + 808), 1);
        }

        if (SendMessageW(*(int*)((IntPtr)self + 360), (uint)395, (uint)0, (int)0) == 0)
        {
            if (!((IntPtr)GetFocus() != (IntPtr)(uint)(uint) * (int*)((IntPtr)self + 1016)))
            {
                SendMessageW(*(int*)((IntPtr)self + 32), (uint)40, (uint)1, (int)0);
            }

            jap((CWnd*)((IntPtr)self + 984), 0);
        }
        else
        {
            jap((CWnd*)((IntPtr)self + 984), 1);
        }

        // After jbw with 1, OK (ID 1) gets 1 and becomes the default through DM_SETDEFID only when
        // jbl returns false for the name at 192 and the list at 328 holds at least one item.
        // Otherwise ID 2 becomes the default and OK gets 0.
        jbw((CWnd*)self, 1);
        if (!jbl((af*)((IntPtr)self + 192)) && SendMessageW(*(int*)((IntPtr)self + 360), (uint)395, (uint)0, (int)0) != 0)
        {
            jap(jao((CWnd*)self, 1), 1);
            SendMessageW(*(int*)((IntPtr)self + 32), (uint)1025, (uint)1, (int)0);
        }
        else
        {
            SendMessageW(*(int*)((IntPtr)self + 32), (uint)1025, (uint)2, (int)0);
            jap(jao((CWnd*)self, 1), 0);
        }
    }

    /// <summary>
    /// Frees the per-item data of both lists before jdq runs. Each item's LB_GETITEMDATA (409)
    /// value is a rule_info pointer, and a non-null one has its field at offset 4 passed to jaw and
    /// is then deleted as 8 bytes. The count is re-read on every pass, so with 3 items the indexes
    /// 0, 1 and 2 are visited; the items stay in the lists.
    /// </summary>
    unsafe internal static void RuleSetDlg_OnDestroy(CRuleSetDlg* self)
    {
        int selectedIndex;
        int availableIndex = 0;
        CRuleSetDlg.rule_info* selectedInfo;
        HWND__* selectedList;
        CRuleSetDlg.rule_info* availableInfo;
        HWND__* availableList = (HWND__*)*(int*)((IntPtr)self + 232);
        if (0 < SendMessageW(availableList, (uint)395, (uint)0, (int)0))
        {
            do
            {
                availableInfo = (CRuleSetDlg.rule_info*)SendMessageW(*(int*)((IntPtr)self + 232), (uint)409, (uint)availableIndex, (int)0);
                if (availableInfo != null)
                {
                    jaw((ae*)((IntPtr)availableInfo + 4));
                    delete((void*)availableInfo, (uint)8);
                }

                availableIndex = availableIndex + 1;
                availableList = (HWND__*)*(int*)((IntPtr)self + 232);
            } while (availableIndex < SendMessageW(availableList, (uint)395, (uint)0, (int)0));
        }

        selectedIndex = 0;
        selectedList = (HWND__*)*(int*)((IntPtr)self + 360);
        if (0 < SendMessageW(selectedList, (uint)395, (uint)0, (int)0))
        {
            do
            {
                selectedInfo = (CRuleSetDlg.rule_info*)SendMessageW(*(int*)((IntPtr)self + 360), (uint)409, (uint)selectedIndex, (int)0);
                if (selectedInfo != null)
                {
                    jaw((ae*)((IntPtr)selectedInfo + 4));
                    delete((void*)selectedInfo, (uint)8);
                }

                selectedIndex = selectedIndex + 1;
                selectedList = (HWND__*)*(int*)((IntPtr)self + 360);
            } while (selectedIndex < SendMessageW(selectedList, (uint)395, (uint)0, (int)0));
        }

        // jdq runs last, after the data of both lists has been released.
        jdq((CWnd*)self);
    }

    /// <summary>
    /// Records the list at offset 200 in the field at 168 when it gains focus. OnSelectedFocus
    /// records the list at 328 instead, so the field holds whichever of the two lists these
    /// handlers saw focused last.
    /// </summary>
    unsafe internal static void RuleSetDlg_OnAvailableFocus(CRuleSetDlg* self)
    {
        *(int*)((IntPtr)self + 168) = (int)((IntPtr)self + 200);
    }

    unsafe internal static void RuleSetDlg_OnSelectedFocus(CRuleSetDlg* self)
    {
        *(int*)((IntPtr)self + 168) = (int)((IntPtr)self + 328);
    }

    unsafe internal static CRuntimeClass* RuleSetView_GetBaseClass()
    {
        return jbg();
    }

    /// <summary>
    /// Binds control 1296 at offset 264; its window handle therefore sits at 264 + 32 = 296, the
    /// value OnGetHandle returns.
    /// </summary>
    unsafe internal static void RuleSetView_DoDataExchange(CRuleSetView* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1296, (CWnd*)((IntPtr)self + 264));
    }

    unsafe internal static AFX_MSGMAP* RuleSetView_GetMessageMap(CRuleSetView* self)
    {
        return huk();
    }

    /// <summary>
    /// Creates the form from template 277 with the parent pointer at offset 148.
    /// </summary>
    unsafe internal static int RuleSetView_Create(CRuleSetView* self)
    {
        CWnd* parent = (CWnd*)*(int*)((IntPtr)self + 148);
        return etm((CDialog*)self, (uint)277, parent);
    }

    unsafe internal static void RuleSetView_OnOK(CRuleSetView* self)
    {
    }

    unsafe internal static void RuleSetView_OnCancel(CRuleSetView* self)
    {
    }

    /// <summary>
    /// Returns the window handle of control 1296 read at offset 296; wParam and lParam are ignored.
    /// </summary>
    unsafe internal static int RuleSetView_OnGetHandle(CRuleSetView* self, uint wParam, int lParam)
    {
        return *(int*)((IntPtr)self + 296);
    }

    unsafe internal static int RuleSetView_OnCmdMsg(CRuleSetView* self, uint nID, int nCode, void* pExtra, AFX_CMDHANDLERINFO* pHandlerInfo)
    {
        int handled;
        if (jil((CCmdTarget*)self, nID, nCode, pExtra, pHandlerInfo) == 0)
        {
            handled = 0;
        }
        else
        {
            handled = 1;
        }

        return handled;
    }

    unsafe internal static CRuntimeClass* RuleView_GetBaseClass()
    {
        return jbg();
    }

    /// <summary>
    /// Binds controls 1295, 1056 and 1297 at 264, 392 and 520, 128 bytes apart. OnGetHandle returns
    /// the word at 552 = 520 + 32, the window handle of control 1297.
    /// </summary>
    unsafe internal static void RuleView_DoDataExchange(CRuleView* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1295, (CWnd*)((IntPtr)self + 264));
        DDX_Control(pDX, 1056, (CWnd*)((IntPtr)self + 392));
        DDX_Control(pDX, 1297, (CWnd*)((IntPtr)self + 520));
    }

    unsafe internal static AFX_MSGMAP* RuleView_GetMessageMap(CRuleView* self)
    {
        return hvg();
    }

    /// <summary>
    /// Creates the form from template 276 with the parent pointer at offset 148.
    /// </summary>
    unsafe internal static int RuleView_Create(CRuleView* self)
    {
        CWnd* parent = (CWnd*)*(int*)((IntPtr)self + 148);
        return etm((CDialog*)self, (uint)276, parent);
    }

    unsafe internal static void RuleView_OnOK(CRuleView* self)
    {
    }

    unsafe internal static void RuleView_OnCancel(CRuleView* self)
    {
    }

    unsafe internal static int RuleView_OnGetHandle(CRuleView* self, uint wParam, int lParam)
    {
        return *(int*)((IntPtr)self + 552);
    }

    unsafe internal static int RuleView_OnCmdMsg(CRuleView* self, uint nID, int nCode, void* pExtra, AFX_CMDHANDLERINFO* pHandlerInfo)
    {
        int handled;
        if (jil((CCmdTarget*)self, nID, nCode, pExtra, pHandlerInfo) == 0)
        {
            handled = 0;
        }
        else
        {
            handled = 1;
        }

        return handled;
    }

    unsafe internal static CRuntimeClass* SourceDlg_GetBaseClass()
    {
        return jbg();
    }

    /// <summary>
    /// Binds control 1013 to the string at 184 and control 1012 to the string at 180, the one
    /// SourceDlg_UpdateControls tests.
    /// </summary>
    unsafe internal static void SourceDlg_DoDataExchange(CSourceDlg* self, CDataExchange* pDX)
    {
        DDX_Text(pDX, 1013, (ae*)((IntPtr)self + 184));
        DDX_Text(pDX, 1012, (ae*)((IntPtr)self + 180));
    }

    unsafe internal static AFX_MSGMAP* SourceDlg_GetMessageMap(CSourceDlg* self)
    {
        return hwc();
    }

    unsafe internal static void SourceDlg_OnChange(CSourceDlg* self)
    {
        SourceDlg_UpdateControls(self);
    }

    /// <summary>
    /// After jbw with 1, a true result from jbl on the string at 180 makes ID 2 the default through
    /// DM_SETDEFID and gives OK (ID 1) a 0. Otherwise OK gets 1 and becomes the default.
    /// </summary>
    unsafe internal static void SourceDlg_UpdateControls(CSourceDlg* self)
    {
        jbw((CWnd*)self, 1);
        if (jbl((af*)((IntPtr)self + 180)))
        {
            SendMessageW(*(int*)((IntPtr)self + 32), (uint)1025, (uint)2, (int)0);
            jap(jao((CWnd*)self, 1), 0);
        }
        else
        {
            jap(jao((CWnd*)self, 1), 1);
            SendMessageW(*(int*)((IntPtr)self + 32), (uint)1025, (uint)1, (int)0);
        }
    }

    unsafe internal static CRuntimeClass* SourceView_GetBaseClass()
    {
        return jbg();
    }

    /// <summary>
    /// Binds control 1298 at 264; OnGetHandle below returns its window handle at 296.
    /// </summary>
    unsafe internal static void SourceView_DoDataExchange(CSourceView* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1298, (CWnd*)((IntPtr)self + 264));
    }

    unsafe internal static AFX_MSGMAP* SourceView_GetMessageMap(CSourceView* self)
    {
        return hwq();
    }

    unsafe internal static int SourceView_Create(CSourceView* self)
    {
        CWnd* parent = (CWnd*)*(int*)((IntPtr)self + 148);
        return etm((CDialog*)self, (uint)281, parent);
    }

    unsafe internal static void SourceView_OnOK(CSourceView* self)
    {
    }

    unsafe internal static void SourceView_OnCancel(CSourceView* self)
    {
    }

    unsafe internal static int SourceView_OnGetHandle(CSourceView* self, uint wParam, int lParam)
    {
        return *(int*)((IntPtr)self + 296);
    }

    unsafe internal static int SourceView_OnCmdMsg(CSourceView* self, uint nID, int nCode, void* pExtra, AFX_CMDHANDLERINFO* pHandlerInfo)
    {
        int handled;
        if (jil((CCmdTarget*)self, nID, nCode, pExtra, pHandlerInfo) == 0)
        {
            handled = 0;
        }
        else
        {
            handled = 1;
        }

        return handled;
    }

    unsafe internal static CRuntimeClass* SrcReposWiz_GetBaseClass()
    {
        return jhv();
    }

    /// <summary>
    /// Binds control 1270 at offset 216; its handle at 248 is the list view that OnInitDialog and
    /// OnItemChanged send messages to.
    /// </summary>
    unsafe internal static void SrcReposWiz_DoDataExchange(CSrcReposWiz* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1270, (CWnd*)((IntPtr)self + 216));
    }

    unsafe internal static AFX_MSGMAP* SrcReposWiz_GetMessageMap(CSrcReposWiz* self)
    {
        return hxl();
    }

    /// <summary>
    /// jba runs first, then jby sets up the image list at offset 192 with 16, 16, 5, 1 and 0. Icon
    /// 283, located through AfxFindResourceHandle with type 14 (RT_GROUP_ICON), is appended with
    /// index -1 to the list handle at 196. That handle becomes the list view's small-image list
    /// (LVM_SETIMAGELIST, LVSIL_SMALL), then hxq runs and 1 is returned.
    /// </summary>
    unsafe internal static int SrcReposWiz_OnInitDialog(CSrcReposWiz* self)
    {
        jba((CDialog*)self);
        _IMAGELIST* imageListHandle;
        CImageList* imageList;
        CSrcReposWiz* imageListField = (CSrcReposWiz*)((IntPtr)self + 192);
        jby((CImageList*)imageListField, 16, 16, 5, 1, 0);
        AfxGetModuleState();
        HICON__* icon = LoadIconW(AfxFindResourceHandle(283, 14), 283);
        ImageList_ReplaceIcon(*(int*)((IntPtr)self + 196), -1, icon);
        imageList = (CImageList*)imageListField;
        if (imageList == null)
        {
            imageListHandle = null;
        }
        else
        {
            // The handle read here is the same word at 196 that received the icon, because the
            // image-list object starts at 192.
            imageListHandle = (_IMAGELIST*)*(int*)((IntPtr)imageList + 4);
        }

        jgx(SendMessageW(*(int*)((IntPtr)self + 248), (uint)4099, (uint)1, (int)((IntPtr)imageListHandle)));
        hxq(self);
        return 1;
    }

    /// <summary>
    /// Posts message 1136 with lParam 2 to the window of the object jhn returns for this page's
    /// parent, then returns whatever jhl returns. A posted message is queued, so it is handled
    /// after OnSetActive has returned.
    /// </summary>
    unsafe internal static int SrcReposWiz_OnSetActive(CSrcReposWiz* self)
    {
        PostMessageW(*(int*)((IntPtr)jhn(GetParent(*(int*)((IntPtr)self + 32))) + 32), (uint)1136, (uint)0, (int)2);
        return jhl((CPropertyPage*)self);
    }

    /// <summary>
    /// pResult is zeroed, then LVM_GETNEXTITEM from -1 with LVNI_SELECTED finds the first selected
    /// item. Only when one exists is message 1137 with wParam 1 sent, synchronously, to the
    /// parent's window, so a change that leaves nothing selected sends nothing.
    /// </summary>
    unsafe internal static void SrcReposWiz_OnItemChanged(CSrcReposWiz* self, tagNMHDR* pNMHDR, int* pResult)
    {
        *(int*)pResult = 0;
        if (SendMessageW(*(int*)((IntPtr)self + 248), (uint)4108, uint.MaxValue, (int)2) != -1)
        {
            SendMessageW(*(int*)((IntPtr)jhn(GetParent(*(int*)((IntPtr)self + 32))) + 32), (uint)1137, (uint)1, (int)0);
        }
    }

    /// <summary>
    /// Refresh reruns hxq, the same call that ends OnInitDialog.
    /// </summary>
    unsafe internal static void SrcReposWiz_OnRefresh(CSrcReposWiz* self)
    {
        hxq(self);
    }

    unsafe internal static CRuntimeClass* TabActions_GetBaseClass()
    {
        return jbg();
    }

    unsafe internal static void TabActions_DoDataExchange(CTabActions* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1225, (CWnd*)((IntPtr)self + 240));
    }

    unsafe internal static AFX_MSGMAP* TabActions_GetMessageMap(CTabActions* self)
    {
        return hyc();
    }

    /// <summary>
    /// self points 168 bytes into the dialog object, so the dialog is at self - 168. Its parent
    /// pointer, at offset 148 as in the other Create methods, is at self - 20 (-168 + 148). Creates
    /// from template 263.
    /// </summary>
    unsafe internal static int TabActions_Create(CTabActions* self)
    {
        CWnd* parent = (CWnd*)*(int*)((IntPtr)self - 20);
        return etm((CDialog*)((IntPtr)self - 168), (uint)263, parent);
    }

    /// <summary>
    /// Stores the document pointer at offset 60; SetRule below stores the rule pointer at 64;
    /// neither is checked for null.
    /// </summary>
    unsafe internal static void TabActions_SetDocument(CTabActions* self, CRuleBuilderDoc* pDoc)
    {
        *(int*)((IntPtr)self + 60) = (int)pDoc;
    }

    unsafe internal static void TabActions_SetRule(CTabActions* self, CInternalRule* pRule)
    {
        *(int*)((IntPtr)self + 64) = (int)pRule;
    }

    /// <summary>
    /// Returns true for either bValidate value; nothing is written.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool TabActions_SaveData(CTabActions* self, [MarshalAs(UnmanagedType.U1)] bool bValidate)
    {
        return true;
    }

    /// <summary>
    /// Reports the byte at offset 4 as a bool; TabExpression_IsModified reads the same offset of
    /// its own object.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool TabActions_IsModified(CTabActions* self)
    {
        return *(byte*)((IntPtr)self + 4) != 0;
    }

    unsafe internal static CRuntimeClass* TabExpression_GetBaseClass()
    {
        return jbg();
    }

    /// <summary>
    /// Binds 18 controls. The tab control 1055 at 416 has its handle at 448, which OnTabSelChange
    /// reads. The control 1068 at 1648 has its handle at 1680, the target of the edit commands
    /// below.
    /// </summary>
    unsafe internal static void TabExpression_DoDataExchange(CTabExpression* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1057, (CWnd*)((IntPtr)self + 544));
        DDX_Control(pDX, 1025, (CWnd*)((IntPtr)self + 672));
        DDX_Control(pDX, 1026, (CWnd*)((IntPtr)self + 816));
        DDX_Control(pDX, 1056, (CWnd*)((IntPtr)self + 960));
        DDX_Control(pDX, 1067, (CWnd*)((IntPtr)self + 1088));
        DDX_Control(pDX, 1017, (CWnd*)((IntPtr)self + 1216));
        DDX_Control(pDX, 1114, (CWnd*)((IntPtr)self + 1344));
        DDX_Control(pDX, 1055, (CWnd*)((IntPtr)self + 416));
        DDX_Control(pDX, 1015, (CWnd*)((IntPtr)self + 1472));
        DDX_Control(pDX, 1068, (CWnd*)((IntPtr)self + 1648));
        DDX_Control(pDX, 1066, (CWnd*)((IntPtr)self + 1776));
        DDX_Control(pDX, 1069, (CWnd*)((IntPtr)self + 1952));
        DDX_Control(pDX, 1065, (CWnd*)((IntPtr)self + 2128));
        DDX_Control(pDX, 1064, (CWnd*)((IntPtr)self + 2304));
        DDX_Control(pDX, 1063, (CWnd*)((IntPtr)self + 2480));
        DDX_Control(pDX, 1070, (CWnd*)((IntPtr)self + 2656));
        DDX_Control(pDX, 1062, (CWnd*)((IntPtr)self + 2784));
        DDX_Control(pDX, 1061, (CWnd*)((IntPtr)self + 2912));
    }

    unsafe internal static AFX_MSGMAP* TabExpression_GetMessageMap(CTabExpression* self)
    {
        return hyw();
    }

    /// <summary>
    /// Creates from template 264 using the same -168 adjustment and the parent pointer at self - 20
    /// as TabActions_Create.
    /// </summary>
    unsafe internal static int TabExpression_Create(CTabExpression* self)
    {
        CWnd* parent = (CWnd*)*(int*)((IntPtr)self - 20);
        return etm((CDialog*)((IntPtr)self - 168), (uint)264, parent);
    }

    unsafe internal static void TabExpression_SetDocument(CTabExpression* self, CRuleBuilderDoc* pDoc)
    {
        *(int*)((IntPtr)self + 188) = (int)pDoc;
    }

    unsafe internal static void TabExpression_SetRule(CTabExpression* self, CInternalRule* pRule)
    {
        *(int*)((IntPtr)self + 192) = (int)pRule;
    }

    /// <summary>
    /// With bValidate set, iaf runs on the dialog at self - 168 with false and true, and a false
    /// result returns before anything is written. Otherwise, or once validation passes, jja gets
    /// the control at 1480 and the address 8 bytes into the rule stored at 192, and true is
    /// returned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool TabExpression_SaveData(CTabExpression* self, [MarshalAs(UnmanagedType.U1)] bool bValidate)
    {
        if (bValidate && !iaf((CTabExpression*)((IntPtr)self - 168), false, true))
        {
            return false;
        }

        jja((CWnd*)((IntPtr)self + 1480), *(int*)((IntPtr)self + 192) + 8);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool TabExpression_IsModified(CTabExpression* self)
    {
        return *(byte*)((IntPtr)self + 4) != 0;
    }

    /// <summary>
    /// Gives 5 to controls 1056 and 1017 and 0 to controls 1067 and 1114 through jgs, and passes
    /// false for button 1026 and true for button 1025 to jgr. Then iag runs; ShowSecondPanel
    /// applies the mirror image.
    /// </summary>
    unsafe internal static void TabExpression_ShowFirstPanel(CTabExpression* self)
    {
        jgs((CWnd*)((IntPtr)self + 960), 5);
        jgs((CWnd*)((IntPtr)self + 1216), 5);
        jgs((CWnd*)((IntPtr)self + 1088), 0);
        jgs((CWnd*)((IntPtr)self + 1344), 0);
        jgr((CIconPushButton*)((IntPtr)self + 816), false);
        jgr((CIconPushButton*)((IntPtr)self + 672), true);
        iag(self);
    }

    unsafe internal static void TabExpression_ShowSecondPanel(CTabExpression* self)
    {
        jgs((CWnd*)((IntPtr)self + 1088), 5);
        jgs((CWnd*)((IntPtr)self + 1344), 5);
        jgs((CWnd*)((IntPtr)self + 960), 0);
        jgs((CWnd*)((IntPtr)self + 1216), 0);
        jgr((CIconPushButton*)((IntPtr)self + 672), false);
        jgr((CIconPushButton*)((IntPtr)self + 816), true);
        iag(self);
    }

    /// <summary>
    /// Reads the current tab of the control at 448 with TCM_GETCURSEL, which gives -1 when none is
    /// selected, and passes the index to iaj. iag follows only for tab 1, so index 0 or -1 goes
    /// only to iaj.
    /// </summary>
    unsafe internal static void TabExpression_OnTabSelChange(CTabExpression* self, tagNMHDR* pNMHDR, int* pResult)
    {
        *(int*)pResult = 0;
        int selectedTab = SendMessageW(*(int*)((IntPtr)self + 448), (uint)4875, (uint)0, (int)0);
        iaj(self, selectedTab);
        if (selectedTab == 1)
        {
            iag(self);
        }
    }

    /// <summary>
    /// Each edit command sends one standard message to the handle at 1680 and then runs iag:
    /// EM_UNDO here, and EM_REDO, WM_CUT, WM_COPY and WM_PASTE in the handlers below.
    /// </summary>
    unsafe internal static void TabExpression_OnUndo(CTabExpression* self)
    {
        SendMessageW(*(int*)((IntPtr)self + 1680), (uint)199, (uint)0, (int)0);
        iag(self);
    }

    unsafe internal static void TabExpression_OnRedo(CTabExpression* self)
    {
        SendMessageW(*(int*)((IntPtr)self + 1680), (uint)1108, (uint)0, (int)0);
        iag(self);
    }

    unsafe internal static void TabExpression_OnCut(CTabExpression* self)
    {
        SendMessageW(*(int*)((IntPtr)self + 1680), (uint)768, (uint)0, (int)0);
        iag(self);
    }

    unsafe internal static void TabExpression_OnCopy(CTabExpression* self)
    {
        SendMessageW(*(int*)((IntPtr)self + 1680), (uint)769, (uint)0, (int)0);
        iag(self);
    }

    unsafe internal static void TabExpression_OnPaste(CTabExpression* self)
    {
        SendMessageW(*(int*)((IntPtr)self + 1680), (uint)770, (uint)0, (int)0);
        iag(self);
    }

    /// <summary>
    /// jiy gets 0 and -1 on the control at 1648 before WM_CLEAR, which deletes the current
    /// selection, so what is cleared is the range that call leaves selected.
    /// </summary>
    unsafe internal static void TabExpression_OnClearAll(CTabExpression* self)
    {
        jiy((CRichEditCtrl*)((IntPtr)self + 1648), 0, -1);
        SendMessageW(*(int*)((IntPtr)self + 1680), (uint)771, (uint)0, (int)0);
        iag(self);
    }

    /// <summary>
    /// The result of iaf, called with true and true, is discarded; iag runs whether validation
    /// passes or fails.
    /// </summary>
    unsafe internal static void TabExpression_OnValidate(CTabExpression* self)
    {
        iaf(self, true, true);
        iag(self);
    }

    /// <summary>
    /// Zeroes pResult and reruns iag on every edit-change notification.
    /// </summary>
    unsafe internal static void TabExpression_OnEditChange(CTabExpression* self, tagNMHDR* pNMHDR, int* pResult)
    {
        *(int*)pResult = 0;
        iag(self);
    }
}
