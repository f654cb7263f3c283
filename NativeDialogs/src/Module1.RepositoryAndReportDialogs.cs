/*
 * Dialog, view and property-page handlers for several MFC windows, plus copy and serialization
 * helpers for two element arrays. Each window object is reached by raw byte offsets from its
 * pointer, and each child control's window handle sits 0x20 bytes past the control's own offset:
 * the button at 0xe0 has its handle at 0x100, and the list at 0x3a0 has its handle at 0x3c0. The
 * dual-list dialogs share one rule: a button is turned off when its source list has no selection
 * or no items, and focus is moved away first if that button holds it. The array helpers copy
 * 0x18-byte or 8-byte elements and move them through a CArchive in chunks.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Binds one text field and six controls. The controls at 0x3a0 (ID 0x3f6) and 0x420 (ID 0x3f8)
    /// are the two lists whose handles hdj later queries at 0x3c0 and 0x440.
    /// </summary>
    unsafe internal static void hct(CImpDBDlg *c, CDataExchange *pDX)
    {
        DDX_Text(pDX, 1105, (ATL.ae*)((nint)c+(nint)0xdc));
        DDX_Control(pDX, 1109, (CWnd*)((nint)c+(nint)0xe0));
        DDX_Control(pDX, 1018, (CWnd*)((nint)c+(nint)400));
        DDX_Control(pDX, 1115, (CWnd*)((nint)c+(nint)0x240));
        DDX_Control(pDX, 1020, (CWnd*)((nint)c+(nint)0x2f0));
        DDX_Control(pDX, 0x3f6, (CWnd*)((nint)c+(nint)0x3a0));
        DDX_Control(pDX, 0x3f8, (CWnd*)((nint)c+(nint)0x420));
        return;
    }


    /// <summary>
    /// Returns what hcv returns. c is not read.
    /// </summary>
    unsafe internal static AFX_MSGMAP *hcu(CImpDBDlg *c)

    {
        AFX_MSGMAP *messageMap;
        
        messageMap = hcv();
        return messageMap;
    }


    /// <summary>
    /// First runs jba on the dialog, then gives four buttons their icon pairs. It then stores the
    /// hmx result at 0xc4 before branching, so the field is set even when it is null. Both branches
    /// return 1.
    /// </summary>
    unsafe internal static int hcw(CImpDBDlg *c)
    {
        int result;
        StepEngine *engine;
        
        jba((CDialog*)c);
        jdy((CIconButton *)((nint)c+(nint)0xe0), 0x8e, 0x8f, false, 0x10);
        jdy((CIconButton *)((nint)c+(nint)400), 0x8c, 0x8d, false, 0x10);
        jdy((CIconButton *)((nint)c+(nint)0x240), 0x92, 0x93, false, 0x10);
        jdy((CIconButton *)((nint)c+(nint)0x2f0), 0x90, 0x91, false, 0x10);
        // The argument is the int 4 bytes into the current MFC module state.
        engine = hmx(*(int *)((nint)AfxGetModuleState() + 4));
        *(StepEngine **)((nint)c+(nint)0xc4) = engine;
        if (engine != null) {
            // With an engine present, the button states are set from the lists' current contents.
            hdj(c);
            result = 1;
        }
        else {
            jas((CDialog*)c, 2);
            result = 1;
        }
        return result;
    }


    unsafe internal static void hde(CImpDBDlg *c)
    {
        hdj(c);
        return;
    }


    /// <summary>
    /// Calls hda only when list 0x3c0 has at least one selected item (LB_GETSELCOUNT, 0x190). A
    /// count of 0, or an error below zero, does nothing.
    /// </summary>
    unsafe internal static void hdf(CImpDBDlg *c)
    {
        int count;
        
        count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x3c0), 0x190, 0, 0);
        if (0 < count) {
            hda(c);
        }
        return;
    }


    unsafe internal static void hdg(CImpDBDlg *c)
    {
        hdj(c);
        return;
    }


    /// <summary>
    /// Does the same for the second list: hdc runs only when list 0x440 reports one or more
    /// selected items.
    /// </summary>
    unsafe internal static void hdh(CImpDBDlg *c)
    {
        int count;
        
        count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x440), 0x190, 0, 0);
        if (0 < count) {
            hdc(c);
        }
        return;
    }


    /// <summary>
    /// Recomputes four button states and the OK/default button from the two lists. Focus is read
    /// once at the start and compared against each button before that button is switched off.
    /// </summary>
    unsafe internal static void hdj(CImpDBDlg *c)
    {
        int buttonHandle;
        int count;
        HWND__ *focus;
        
        focus = GetFocus();
        // The first button follows the selection count of the first list (LB_GETSELCOUNT).
        count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x3c0), 0x190, 0, 0);
        if (count == 0) {
            buttonHandle = *(int *)((nint)c+(nint)0x100);
            // If the button about to be turned off has focus, WM_NEXTDLGCTL (0x28) with wParam 1
            // moves focus to the previous control first. Without this, focus would stay on a
            // control the user can no longer use.
            if (focus == (HWND__ *)(uint)buttonHandle) {
                SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x28, 1, 0);
            }
            // For all four buttons, jap gets 0 on the empty branch and 1 otherwise.
            jap((CWnd*)((nint)c+(nint)0xe0), 0);
        }
        else {
            jap((CWnd*)((nint)c+(nint)0xe0), 1);
        }
        // The second button follows the item count of the first list (LB_GETCOUNT, 0x18b), not its
        // selection.
        count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x3c0), 0x18b, 0, 0);
        if (count == 0) {
            buttonHandle = *(int *)((nint)c+(nint)0x1b0);
            if (focus == (HWND__ *)(uint)buttonHandle) {
                SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x28, 1, 0);
            }
            jap((CWnd*)((nint)c+(nint)400), 0);
        }
        else {
            jap((CWnd*)((nint)c+(nint)400), 1);
        }
        // The third and fourth buttons repeat the pattern for list 0x440: the third follows its
        // selection count and the fourth its item count.
        count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x440), 0x190, 0, 0);
        if (count == 0) {
            buttonHandle = *(int *)((nint)c+(nint)0x260);
            if (focus == (HWND__ *)(uint)buttonHandle) {
                SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x28, 1, 0);
            }
            jap((CWnd*)((nint)c+(nint)0x240), 0);
        }
        else {
            jap((CWnd*)((nint)c+(nint)0x240), 1);
        }
        count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x440), 0x18b, 0, 0);
        if (count == 0) {
            buttonHandle = *(int *)((nint)c+(nint)0x310);
            if (focus == (HWND__ *)(uint)buttonHandle) {
                SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x28, 1, 0);
            }
            jap((CWnd*)((nint)c+(nint)0x2f0), 0);
        }
        else {
            jap((CWnd*)((nint)c+(nint)0x2f0), 1);
        }
        // OK depends on the second list having items. When it is empty, DM_SETDEFID (0x401) makes
        // ID 2 the default before control 1 is turned off. When it has items, control 1 is turned
        // on and made the default again.
        count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x440), 0x18b, 0, 0);
        if (count == 0) {
            SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x401, 2, 0);
            CWnd* okButton = jao((CWnd*)c, 1);
            jap(okButton, 0);
        }
        else {
            CWnd* okButton = jao((CWnd*)c, 1);
            jap(okButton, 1);
            SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x401, 1, 0);
        }
        return;
    }


    unsafe internal static CRuntimeClass *hdk()
    {
        CRuntimeClass *runtimeClass;
        
        runtimeClass = jhv();
        return runtimeClass;
    }


    /// <summary>
    /// Binds the text at 0xe0 and six controls. The list at 0xe8 (handle 0x108) and the list at
    /// 0x428 (handle 0x448) feed hea.
    /// </summary>
    unsafe internal static void hdp(CImportCCBPP *c, CDataExchange *pDX)
    {
        DDX_Text(pDX, 0x471, (ATL.ae*)((nint)c+(nint)0xe0));
        DDX_Control(pDX, 1014, (CWnd*)((nint)c+(nint)0xe8));
        DDX_Control(pDX, 0x3ef, (CWnd*)((nint)c+(nint)0x168));
        DDX_Control(pDX, 0x3fa, (CWnd*)((nint)c+(nint)0x218));
        DDX_Control(pDX, 0x3fb, (CWnd*)((nint)c+(nint)0x2c8));
        DDX_Control(pDX, 0x3fc, (CWnd*)((nint)c+(nint)0x378));
        DDX_Control(pDX, 0x3f8, (CWnd*)((nint)c+(nint)0x428));
        return;
    }


    /// <summary>
    /// Returns what hdr returns. c is not read.
    /// </summary>
    unsafe internal static AFX_MSGMAP *hdq(CImportCCBPP *c)

    {
        AFX_MSGMAP *messageMap;
        
        messageMap = hdr();
        return messageMap;
    }


    /// <summary>
    /// Runs jba, then assigns icon pairs to four buttons, using the same icon IDs as hcw in the
    /// same order. Always returns 1.
    /// </summary>
    unsafe internal static int hds(CImportCCBPP *c)
    {
        jba((CDialog*)c);
        jdy((CIconButton *)((nint)c+(nint)0x168), 0x8e, 0x8f, false, 0x10);
        jdy((CIconButton *)((nint)c+(nint)0x218), 0x8c, 0x8d, false, 0x10);
        jdy((CIconButton *)((nint)c+(nint)0x2c8), 0x92, 0x93, false, 0x10);
        jdy((CIconButton *)((nint)c+(nint)0x378), 0x90, 0x91, false, 0x10);
        return 1;
    }


    /// <summary>
    /// The sheet's window handle is read 32 bytes into the object that jhn returns for the page's
    /// parent window. PSM_SETWIZBUTTONS (0x470) with lParam 2 (PSWIZB_NEXT) enables Next. The flag
    /// at 0xc0 makes hdw run once: it is cleared right after the call. The return value comes from
    /// jhl.
    /// </summary>
    unsafe internal static int hdt(CImportCCBPP *c)
    {
        PostMessageW(*(HWND__ **)((nint)jhn(GetParent(*(HWND__ **)((nint)c+(nint)0x20))) + 32), 0x470
                     ,0,2);
        if (*(bool *)((nint)c+(nint)0xc0) != false) {
            hdw(c);
            *(byte *)((nint)c+(nint)0xc0) = 0;
        }
        return jhl((CPropertyPage*)c);
    }


    /// <summary>
    /// Only forwards to jbs on the page.
    /// </summary>
    unsafe internal static void hdu(CImportCCBPP *c)
    {
        jbs((CWnd*)c);
        return;
    }


    /// <summary>
    /// Works like hdj on this page, but reads focus again before each comparison instead of once.
    /// It also ends by setting the wizard buttons rather than the OK button.
    /// </summary>
    unsafe internal static void hea(CImportCCBPP *c)
    {
        int buttonHandle;
        int count;
        HWND__ *focus;
        
        // Selection count of list 0x108 decides the button at 0x168. Its handle at 0x188 is
        // compared with focus.
        count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x108), 0x190, 0, 0);
        if (count == 0) {
            buttonHandle = *(int *)((nint)c+(nint)0x188);
            focus = GetFocus();
            if (focus == (HWND__ *)(uint)buttonHandle) {
                SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x28, 1, 0);
            }
            jap((CWnd*)((nint)c+(nint)0x168), 0);
        }
        else {
            jap((CWnd*)((nint)c+(nint)0x168), 1);
        }
        // Item count of list 0x108 decides the button at 0x218.
        count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x108), 0x18b, 0, 0);
        if (count == 0) {
            buttonHandle = *(int *)((nint)c+(nint)0x238);
            focus = GetFocus();
            if (focus == (HWND__ *)(uint)buttonHandle) {
                SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x28, 1, 0);
            }
            jap((CWnd*)((nint)c+(nint)0x218), 0);
        }
        else {
            jap((CWnd*)((nint)c+(nint)0x218), 1);
        }
        // Selection count and item count of list 0x448 decide the buttons at 0x2c8 and 0x378.
        count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x448), 0x190, 0, 0);
        if (count == 0) {
            buttonHandle = *(int *)((nint)c+(nint)0x2e8);
            focus = GetFocus();
            if (focus == (HWND__ *)(uint)buttonHandle) {
                SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x28, 1, 0);
            }
            jap((CWnd*)((nint)c+(nint)0x2c8), 0);
        }
        else {
            jap((CWnd*)((nint)c+(nint)0x2c8), 1);
        }
        count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x448), 0x18b, 0, 0);
        if (count == 0) {
            buttonHandle = *(int *)((nint)c+(nint)0x398);
            focus = GetFocus();
            if (focus == (HWND__ *)(uint)buttonHandle) {
                SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x28, 1, 0);
            }
            jap((CWnd*)((nint)c+(nint)0x378), 0);
        }
        else {
            jap((CWnd*)((nint)c+(nint)0x378), 1);
        }
        // Next is enabled (lParam 2) only when jbl reports the text at 0xe0 as not empty and list
        // 0x448 has at least one item. Every other case posts 0, which leaves no wizard button
        // enabled. jbw(c, 1) runs first so the test uses the value it produces.
        CPropertySheet* sheet = (CPropertySheet*)jhn(GetParent(*(HWND__ **)((nint)c+(nint)0x20)));
        jbw((CWnd*)c, 1);
        bool isEmpty = jbl((ATL.af*)((nint)c+(nint)0xe0));
        if (!isEmpty) 
        {
            int selectedCount = SendMessageW(*(HWND__ **)((nint)c+(nint)0x448), 0x18b, 0, 0);
            if (selectedCount != 0) 
            {
                PostMessageW(*(HWND__ **)((nint)sheet + (nint)0x20), 0x470, 0, 2);
            }
            else {
                PostMessageW(*(HWND__ **)((nint)sheet + (nint)0x20), 0x470, 0, 0);
            }
        }
        else {
            PostMessageW(*(HWND__ **)((nint)sheet + (nint)0x20), 0x470, 0, 0);
        }
        return;
    }


    /// <summary>
    /// Both hef and heg simply re-run hea.
    /// </summary>
    unsafe internal static void hef(CImportCCBPP *c)
    {
        hea(c);
        return;
    }


    unsafe internal static void heg(CImportCCBPP *c)
    {
        hea(c);
        return;
    }


    unsafe internal static CRuntimeClass *heh()
    {
        CRuntimeClass *runtimeClass;
        
        runtimeClass = jbg();
        return runtimeClass;
    }


    /// <summary>
    /// Binds the single list control at 0xb8. hex, hfj and the header query use it.
    /// </summary>
    unsafe internal static void hen(CItemView *c, CDataExchange *pDX)
    {
        DDX_Control(pDX, 0x3e9, (CWnd*)((nint)c+(nint)0xb8));
        return;
    }


    /// <summary>
    /// Returns what hep returns. c is not read.
    /// </summary>
    unsafe internal static AFX_MSGMAP *heo(CItemView *c)

    {
        AFX_MSGMAP *messageMap;
        
        messageMap = hep();
        return messageMap;
    }


    /// <summary>
    /// Passes 0x10d and the CWnd pointer stored at 0x94 to etm and returns etm's result unchanged.
    /// </summary>
    unsafe internal static int heq(CItemView *c)
    {
        int result;
        CWnd *parent;
        
        parent = *(CWnd **)((nint)c+(nint)0x94);
        result = etm((CDialog*)c, 0x10d, parent);
        return result;
    }


    /// <summary>
    /// Handler with an empty body; it returns at once.
    /// </summary>
    unsafe internal static void hes(CItemView *c)
    {
        return;
    }


    /// <summary>
    /// Handler with an empty body; it returns at once.
    /// </summary>
    unsafe internal static void het(CItemView *c)
    {
        return;
    }


    /// <summary>
    /// Only sets *pResult to 0; pNMHDR is not read.
    /// </summary>
    unsafe internal static void hew(CItemView *c, tagNMHDR *pNMHDR, int *pResult)
    {
        *pResult = 0;
        return;
    }


    /// <summary>
    /// Sets *pResult to 0, then calls hfp only when ifx returns an index other than -1.
    /// </summary>
    unsafe internal static void hex(CItemView *c, tagNMHDR *pNMHDR, int *pResult)
    {
        *pResult = 0;
        int selected = ifx((CTaskListCtrl *)((nint)c + (nint)0xb8));
        if (selected != -1) {
            hfp(c);
        }
        return;
    }


    /// <summary>
    /// Gets an item count from HDM_GETITEMCOUNT (0x1200), sent to the window whose handle is 0x20
    /// into the object jlp returns for the list. It then calls igb(list, 0) once per counted item.
    /// Example: a count of 3 gives three calls, each with index 0. A count of 0 or -1 makes no
    /// calls.
    /// </summary>
    unsafe internal static void hfj(CItemView *c)
    {
        int count;
        CTaskListCtrl *list;
        
        list = (CTaskListCtrl *)((nint)c + (nint)0xb8);
        count = SendMessageW(*(HWND__ **)((nint)jlp((CListCtrl *)list) + (nint)0x20), 0x1200, 0, 0);
        if (0 < count) {
            do {
                igb(list, 0);
                count = count + -1;
            } while (0 < count);
        }
        return;
    }


    /// <summary>
    /// Forwards to hql with the UIView pointer stored at 0xac.
    /// </summary>
    unsafe internal static void hfq(CItemView *c)
    {
        hql(*(UIView **)((nint)c+(nint)0xac));
        return;
    }


    /// <summary>
    /// Forwards to hqm with the same UIView pointer at 0xac.
    /// </summary>
    unsafe internal static void hfr(CItemView *c)
    {
        hqm(*(UIView **)((nint)c+(nint)0xac));
        return;
    }


    /// <summary>
    /// Returns the int stored at 0xd8. wParam and lParam are ignored.
    /// </summary>
    unsafe internal static int hfs(CItemView *c, uint wParam, int lParam)
    {
        return *(int *)((nint)c+(nint)0xd8);
    }
    

    /// <summary>
    /// Collapses jil's result to exactly 0 or 1, so any nonzero value becomes 1.
    /// </summary>
    unsafe internal static int hft(CItemView *c, uint nID, int nCode, void *pExtra, AFX_CMDHANDLERINFO *pHandlerInfo)
    {
        int result;
        int handled;
        
        handled = jil((CCmdTarget *)c, nID, nCode, pExtra, pHandlerInfo);
        if (handled == 0) {
            result = 0;
        }
        else {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Returns what jbg returns.
    /// </summary>
    unsafe internal static CRuntimeClass *hfu()
    {
        CRuntimeClass *runtimeClass;
        
        runtimeClass = jbg();
        return runtimeClass;
    }


    /// <summary>
    /// Exchanges two strings (IDs 0x4d1 and 0x44f) and one check box (0x4b5).
    /// </summary>
    unsafe internal static void hfz(CLoginDlg *c, CDataExchange *pDX)
    {
        CLoginDlg *firstText;
        CLoginDlg *secondText;
        
        firstText = (CLoginDlg *)((nint)c+(nint)0xac);
        DDX_Text(pDX, 0x4d1, (ATL.ae*)firstText);
        secondText = (CLoginDlg *)((nint)c+(nint)0xb0);
        DDX_Text(pDX, 0x44f, (ATL.ae*)secondText);
        DDX_Check(pDX, 0x4b5, (int*)((nint)c+(nint)0xb4));
        // The first int of CDataExchange is m_bSaveAndValidate. The length limits apply only when
        // saving and only while the flag at 0xa8 is set. The flag is cleared first, so one save
        // checks the limits and later saves skip them.
        if (*(int *)pDX != 0) {
            if (*(bool *)((nint)c+(nint)0xa8) != false) {
                *(byte *)((nint)c+(nint)0xa8) = 0;
                // The string at 0xb0 is capped at 128 characters (0x80) and the one at 0xac at 20
                // (0x14).
                DDV_MaxChars(pDX, (ATL.ae*)secondText, 0x80);
                DDV_MaxChars(pDX, (ATL.ae*)firstText, 0x14);
                return;
            }
        }
        return;
    }


    /// <summary>
    /// Returns what hgb returns. c is not read.
    /// </summary>
    unsafe internal static AFX_MSGMAP *hga(CLoginDlg *c)

    {
        AFX_MSGMAP *messageMap;
        
        messageMap = hgb();
        return messageMap;
    }


    /// <summary>
    /// Simply re-runs hgf.
    /// </summary>
    unsafe internal static void hge(CLoginDlg *c)
    {
        hgf(c);
        return;
    }


    /// <summary>
    /// jbw(c, 1) runs before jbl tests the string at 0xac. If the string is not empty, control 1 is
    /// turned on and made the default. If it is empty, ID 2 becomes the default before control 1 is
    /// turned off.
    /// </summary>
    unsafe internal static void hgf(CLoginDlg *c)
    {
        bool isEmpty;
        
        jbw((CWnd*)c, 1);
        isEmpty = jbl((ATL.af*)((nint)c+(nint)0xac));
        if (!isEmpty) {
            CWnd* okButton = jao((CWnd*)c, 1);
            jap(okButton, 1);
            SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x401, 1, 0);
        }
        else {
            SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x401, 2, 0);
            CWnd* okButton = jao((CWnd*)c, 1);
            jap(okButton, 0);
        }
        return;
    }


    /// <summary>
    /// Copies every field from offset 4 through 0x18 of cInfo into c and returns c, so assignments
    /// can be chained. Assigning an object to itself is skipped. Offset 0 is not touched.
    /// </summary>
    unsafe internal static CMonViewInfo *hgj(CMonViewInfo *c, CMonViewInfo *cInfo)
    {
        if (c != cInfo) {
            *(int *)((nint)c + (nint)4) = *(int *)((nint)cInfo + (nint)4);
            *(int *)((nint)c + (nint)8) = *(int *)((nint)cInfo + (nint)8);
            *(int *)((nint)c + (nint)12) = *(int *)((nint)cInfo + (nint)12);
            *(bool *)((nint)c + (nint)0x10) = *(bool *)((nint)cInfo + (nint)0x10);
            *(bool *)((nint)c + (nint)0x11) = *(bool *)((nint)cInfo + (nint)0x11);
            // The two members at 0x14 and 0x18 are copied through jbx, not with a plain store like
            // the ints and bools.
            jbx((ATL.ae*)((nint)c + (nint)0x14), (ATL.ae*)((nint)cInfo + (nint)0x14));
            jbx((ATL.ae*)((nint)c + (nint)0x18), (ATL.ae*)((nint)cInfo + (nint)0x18));
        }
        return c;
    }


    /// <summary>
    /// Returns what jhv returns.
    /// </summary>
    unsafe internal static CRuntimeClass *hgk()
    {
        CRuntimeClass *runtimeClass;
        
        runtimeClass = jhv();
        return runtimeClass;
    }


    /// <summary>
    /// Binds the control at 0x130 (ID 0x4f5), whose handle hgs reads at 0x150, and a check box
    /// stored at 0x1b0.
    /// </summary>
    unsafe internal static void hgp(CObjectsWiz *c, CDataExchange *pDX)
    {
        DDX_Control(pDX, 0x4f5, (CWnd*)((nint)c+(nint)0x130));
        DDX_Check(pDX, 0x4b5, (int*)((nint)c+(nint)0x1b0));
        return;
    }


    /// <summary>
    /// Returns what hgr returns. c is not read.
    /// </summary>
    unsafe internal static AFX_MSGMAP *hgq(CObjectsWiz *c)

    {
        AFX_MSGMAP *messageMap;
        
        messageMap = hgr();
        return messageMap;
    }


    /// <summary>
    /// Builds two 16x16 image lists and attaches them to the control at 0x130. The last number
    /// passed to jby matches the icon count added right after: 10 object icons and 4 state icons.
    /// Always returns 1.
    /// </summary>
    unsafe internal static int hgs(CObjectsWiz *c)
    {
        CImageList *objectImages;
        CImageList *stateImages;
        HINSTANCE__ *resource;
        HICON__ *icon;
        _IMAGELIST *objectImageHandle;
        _IMAGELIST *stateImageHandle;
        
        jba((CDialog*)c);
        objectImages = (CImageList *)((nint)c+(nint)0xec);
        // Each icon is found with AfxFindResourceHandle using type 14 (RT_GROUP_ICON). It is then
        // appended with ImageList_ReplaceIcon at index -1, so the order of these blocks is the
        // order of image indices. The list handle is read at 0xf0, 4 bytes into the image list at
        // 0xec.
        jby(objectImages, 0x10, 0x10, 0xff, 10, 0);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x9d, 14);
        icon = LoadIconW(resource, 0x9d);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf0), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x9e, 14);
        icon = LoadIconW(resource, 0x9e);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf0), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x10e, 14);
        icon = LoadIconW(resource, 0x10e);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf0), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x9f, 14);
        icon = LoadIconW(resource, 0x9f);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf0), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0xab, 14);
        icon = LoadIconW(resource, 0xab);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf0), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x111, 14);
        icon = LoadIconW(resource, 0x111);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf0), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x112, 14);
        icon = LoadIconW(resource, 0x112);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf0), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x18b, 14);
        icon = LoadIconW(resource, 0x18b);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf0), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x18c, 14);
        icon = LoadIconW(resource, 0x18c);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf0), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x18d, 14);
        icon = LoadIconW(resource, 0x18d);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf0), -1, icon);
        stateImages = (CImageList *)((nint)c+(nint)0xf4);
        // The first state icon (0x120) is added twice. A tree-view treats state image index 0 as
        // "no state image", so the visible state icons start at index 1.
        jby(stateImages, 0x10, 0x10, 0xff, 4, 0);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x120, 14);
        icon = LoadIconW(resource, 0x120);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x120, 14);
        icon = LoadIconW(resource, 0x120);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x11e, 14);
        icon = LoadIconW(resource, 0x11e);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x11f, 14);
        icon = LoadIconW(resource, 0x11f);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xf8), -1, icon);
        if (objectImages == null) {
            objectImageHandle = null;
        }
        else {
            objectImageHandle = *(_IMAGELIST **)((nint)objectImages + (nint)4);
        }
        // TVM_SETIMAGELIST (0x1109) attaches the normal list with wParam 0 (TVSIL_NORMAL) and the
        // state list with wParam 2 (TVSIL_STATE). The handle is read from offset 4 of each
        // CImageList.
        jgx(SendMessageW(*(HWND__ **)((nint)c+(nint)0x150), 0x1109, 0, (int)objectImageHandle));
        if (stateImages == null) {
            stateImageHandle = null;
        }
        else {
            stateImageHandle = *(_IMAGELIST **)((nint)stateImages + (nint)4);
        }
        jgx(SendMessageW(*(HWND__ **)((nint)c+(nint)0x150), 0x1109, 2, (int)stateImageHandle));
        // Passes 0 to jgs for the control with ID 0x514.
        jgs(jao((CWnd*)c, 0x514), 0);
        return 1;
    }


    /// <summary>
    /// Returns what jbg returns.
    /// </summary>
    unsafe internal static CRuntimeClass *hha()
    {
        CRuntimeClass *runtimeClass;
        
        runtimeClass = jbg();
        return runtimeClass;
    }


    /// <summary>
    /// Exchanges two strings, an int (ID 1014) and three controls. The controls at 0x120 and 0x1a0
    /// are the combo boxes that hhs and hht search through their handles at 0x140 and 0x1c0.
    /// </summary>
    unsafe internal static void hhf(CReportGroupDlg *c, CDataExchange *pDX)
    {
        DDX_Text(pDX, 1012, (ATL.ae*)((nint)c+(nint)0x10c));
        DDX_Text(pDX, 1013, (ATL.ae*)((nint)c+(nint)0x110));
        DDX_Text(pDX, 1014, (int*)((nint)c+(nint)0x118));
        DDX_Control(pDX, 0x4c6, (CWnd*)((nint)c+(nint)0x120));
        DDX_Control(pDX, 0x4c7, (CWnd*)((nint)c+(nint)0x1a0));
        DDX_Control(pDX, 0x52f, (CWnd*)((nint)c+(nint)0x220));
        // Only when saving with the flag at 0x104 set: the flag is cleared, the int is exchanged
        // again, and it must lie in 1..10000. For example, 0 or 10001 fails validation. Later
        // saves skip the range check until the flag is set again.
        if (*(int *)pDX != 0) {
            if (*(bool *)((nint)c+(nint)0x104) != false) {
                *(byte *)((nint)c+(nint)0x104) = 0;
                DDX_Text(pDX, 1014, (int*)((nint)c+(nint)0x118));
                DDV_MinMaxInt(pDX, *(int *)((nint)c+(nint)0x118), 1, 10000);
            }
        }
        return;
    }


    /// <summary>
    /// Returns what hhh returns. c is not read.
    /// </summary>
    unsafe internal static AFX_MSGMAP *hhg(CReportGroupDlg *c)

    {
        AFX_MSGMAP *messageMap;
        
        messageMap = hhh();
        return messageMap;
    }


    /// <summary>
    /// Stops the window from being sized below the rectangle stored at 0xe8. It does this by moving
    /// only the right and bottom edges of pRect; fwSide is not read. Example: minimum (0,0,300,200)
    /// and a drag to left 100, right 350 gives width 250, which is under 300, so right becomes 400.
    /// </summary>
    unsafe internal static void hhm(CReportGroupDlg *c, uint fwSide, tagRECT *pRect)
    {
        int left;
        int top;
        CRect *minRect;
        
        minRect = (CRect *)((nint)c+(nint)0xe8);
        left = *(int *)pRect;
        if (*(int *)((nint)pRect + (nint)8) - left < *(int *)((nint)minRect + (nint)8) - *(int *)minRect) {
            *(int *)((nint)pRect + (nint)8) = *(int *)((nint)minRect + (nint)8) - *(int *)minRect + left;
        }
        // The height gets the same treatment through top and bottom, offsets 4 and 0xc.
        top = *(int *)((nint)pRect + (nint)4);
        if (*(int *)((nint)pRect + (nint)0xc) - top < *(int *)((nint)minRect + (nint)0xc) - *(int *)((nint)minRect + (nint)4)) {
            *(int *)((nint)pRect + (nint)0xc) = *(int *)((nint)minRect + (nint)0xc) - *(int *)((nint)minRect + (nint)4) + top;
        }
        jbs((CWnd*)c);
        return;
    }


    /// <summary>
    /// Same pattern as hgf, but it tests the string at 0x10c. Non-empty turns control 1 on and
    /// makes it the default; empty makes ID 2 the default and turns control 1 off.
    /// </summary>
    unsafe internal static void hho(CReportGroupDlg *c)
    {
        bool isEmpty;
        
        jbw((CWnd*)c, 1);
        isEmpty = jbl((ATL.af*)((nint)c+(nint)0x10c));
        if (!isEmpty) {
            CWnd* okButton = jao((CWnd*)c, 1);
            jap(okButton, 1);
            SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x401, 1, 0);
        }
        else {
            SendMessageW(*(HWND__ **)((nint)c+(nint)0x20), 0x401, 2, 0);
            CWnd* okButton = jao((CWnd*)c, 1);
            jap(okButton, 0);
        }
        return;
    }


    /// <summary>
    /// Selects the first entry of combo 0x140 whose item data (CB_GETITEMDATA, 0x150) equals
    /// interval, using CB_SETCURSEL (0x14e). The count (CB_GETCOUNT, 0x146) is read again on every
    /// pass. With no match or an empty combo, the current selection is left as it was.
    /// </summary>
    unsafe internal static void hhs(CReportGroupDlg *c, int interval)
    {
        int count;
        int index;
        
        index = 0;
        count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x140), 0x146, 0, 0);
        if (0 < count) {
            do {
                int itemData = SendMessageW(*(HWND__ **)((nint)c+(nint)0x140), 0x150, (uint)index, 0);
                if (itemData == interval) {
                    SendMessageW(*(HWND__ **)((nint)c+(nint)0x140), 0x14e, (uint)index, 0);
                    break;
                }
                index = index + 1;
                count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x140), 0x146, 0, 0);
            } while (index < count);
        }
        return;
    }


    /// <summary>
    /// Same search as hhs, run on combo 0x1c0 and matched against thresholdID.
    /// </summary>
    unsafe internal static void hht(CReportGroupDlg *c, int thresholdID)
    {
        int count;
        int index;
        
        index = 0;
        count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x1c0), 0x146, 0, 0);
        if (0 < count) {
            do {
                int itemData = SendMessageW(*(HWND__ **)((nint)c+(nint)0x1c0), 0x150, (uint)index, 0);
                if (itemData == thresholdID) {
                    SendMessageW(*(HWND__ **)((nint)c+(nint)0x1c0), 0x14e, (uint)index, 0);
                    break;
                }
                index = index + 1;
                count = SendMessageW(*(HWND__ **)((nint)c+(nint)0x1c0), 0x146, 0, 0);
            } while (index < count);
        }
        return;
    }


    /// <summary>
    /// Simply re-runs hho.
    /// </summary>
    unsafe internal static void hhu(CReportGroupDlg *c)
    {
        hho(c);
        return;
    }


    /// <summary>
    /// Copies a 0x18-byte element field by field: an int, a member through jbx, a double, an int
    /// and a second member through jbx. It returns c. There is no self-assignment check.
    /// </summary>
    unsafe internal static dimension_details *hhx(dimension_details *c, dimension_details *source)
    {
        *(int *)c = *(int *)source;
        jbx((ATL.ae*)((nint)c + (nint)4), (ATL.ae*)((nint)source + (nint)4));
        *(double *)((nint)c + (nint)8) = *(double *)((nint)source + (nint)8);
        *(int *)((nint)c + (nint)0x10) = *(int *)((nint)source + (nint)0x10);
        jbx((ATL.ae*)((nint)c + (nint)0x14), (ATL.ae*)((nint)source + (nint)0x14));
        return c;
    }


    /// <summary>
    /// Appends newElement and returns its index. The current count at offset 8 becomes the new
    /// index, and a negative count throws. Example: a count of 3 grows the array to 4 through hid,
    /// and the element is copied into slot 3, byte 72.
    /// </summary>
    unsafe internal static int hhz(hc *c, dimension_details *newElement)
    {
        int index;
        dimension_details *data;
        
        index = *(int *)((nint)c + (nint)8);
        if (index < 0) {
            AfxThrowInvalidArgException();
        }
        hid(c, index + 1, -1);
        // The data pointer is read only after hid runs, because growing the array may move its
        // storage.
        data = *(dimension_details **)((nint)c + (nint)4);
        hhx((dimension_details *)((nint)data + index * 0x18), newElement);
        return index;
    }


    /// <summary>
    /// Bit 1 of the archive word at 0x18 chooses the direction. When it is clear, the element count
    /// at 8 goes to jbq. When it is set, a count comes from jbp and the array is resized to it
    /// before the elements are handled.
    /// </summary>
    unsafe internal static void hib(hc *c, CArchive *ar)
    {
        uint count;
        
        if ((*(uint *)((nint)ar + (nint)0x18) & 1) == 0) {
            jbq(ar, *(uint *)((nint)c + (nint)8));
        }
        else {
            count = jbp(ar);
            hid(c, (int)count, -1);
        }
        hie(ar, *(dimension_details **)((nint)c + (nint)4), *(int *)((nint)c + (nint)8));
        return;
    }


    /// <summary>
    /// Moves nCount raw 0x18-byte elements through the archive in chunks of at most 0x5555555
    /// elements. The largest chunk is 0x7FFFFFF8 bytes, so the byte count stays below 2^31.
    /// Example: nCount 3 is one chunk of 72 bytes. A zero count does nothing, but a null array with
    /// a nonzero count throws.
    /// </summary>
    unsafe internal static void hie(CArchive *ar, dimension_details *pElements, int nCount)
    {
        uint remaining;
        uint chunk;
        uint byteCount;
        dimension_details *current;
        
        if (nCount != 0 && pElements == null) {
            AfxThrowInvalidArgException();
        }
        remaining = (uint)nCount;
        current = pElements;
        if ((*(uint *)((nint)ar + (nint)0x18) & 1) == 0) {
            while (remaining != 0) {
                chunk = remaining < 0x5555555 ? remaining : 0x5555555;
                byteCount = chunk * 0x18;
                jbn(ar, (void *)current, byteCount);
                remaining = remaining - chunk;
                current = (dimension_details *)((nint)current + (int)byteCount);
            }
            return;
        }
        // With bit 1 set, each chunk goes through jbm. If jbm returns fewer bytes than asked for,
        // AfxThrowArchiveException is raised with cause 3.
        while (remaining != 0) {
            chunk = remaining < 0x5555555 ? remaining : 0x5555555;
            byteCount = chunk * 0x18;
            if (jbm(ar, (void *)current, byteCount) != byteCount) {
                AfxThrowArchiveException(3, 0);
                break;
            }
            remaining = remaining - chunk;
            current = (dimension_details *)((nint)current + (int)byteCount);
        }
        return;
    }


    /// <summary>
    /// Returns what jbg returns.
    /// </summary>
    unsafe internal static CRuntimeClass *hih()
    {
        CRuntimeClass *runtimeClass;
        
        runtimeClass = jbg();
        return runtimeClass;
    }


    /// <summary>
    /// Binds the two controls with IDs 0x513 and 0x512, at 0x118 and 0x1e0.
    /// </summary>
    unsafe internal static void hin(CReportGroupView *c, CDataExchange *pDX)
    {
        DDX_Control(pDX, 0x513, (CWnd*)((nint)c+(nint)0x118));
        DDX_Control(pDX, 0x512, (CWnd*)((nint)c+(nint)0x1e0));
        return;
    }


    /// <summary>
    /// Returns what hip returns. c is not read.
    /// </summary>
    unsafe internal static AFX_MSGMAP *hio(CReportGroupView *c)

    {
        AFX_MSGMAP *messageMap;
        
        messageMap = hip();
        return messageMap;
    }


    /// <summary>
    /// Passes 0x16d and the CWnd pointer at 0x94 to etm and returns its result.
    /// </summary>
    unsafe internal static int hiq(CReportGroupView *c)
    {
        int result;
        CWnd *parent;
        
        parent = *(CWnd **)((nint)c+(nint)0x94);
        result = etm((CDialog*)c, 0x16d, parent);
        return result;
    }


    /// <summary>
    /// Handler with an empty body; it returns at once.
    /// </summary>
    unsafe internal static void his(CReportGroupView *c)
    {
        return;
    }


    /// <summary>
    /// Handler with an empty body; it returns at once.
    /// </summary>
    unsafe internal static void hit(CReportGroupView *c)
    {
        return;
    }


    /// <summary>
    /// Same as hft: jil's result is reduced to 0 or 1.
    /// </summary>
    unsafe internal static int hja(CReportGroupView *c, uint nID, int nCode, void *pExtra, AFX_CMDHANDLERINFO *pHandlerInfo)
    {
        int result;
        int handled;
        
        handled = jil((CCmdTarget *)c, nID, nCode, pExtra, pHandlerInfo);
        if (handled == 0) {
            result = 0;
        }
        else {
            result = 1;
        }
        return result;
    }


    /// <summary>
    /// Same direction test as hib, for an ig array whose elements are 8-byte dimension_ids. A read
    /// count is passed to hjh before the elements are handled.
    /// </summary>
    unsafe internal static void hjf(ig *c, CArchive *ar)
    {
        uint count;
        
        if ((*(uint *)((nint)ar + (nint)0x18) & 1) == 0) {
            jbq(ar, *(uint *)((nint)c + (nint)8));
        }
        else {
            count = jbp(ar);
            hjh(c, (int)count, -1);
        }
        hji(ar, *(dimension_ids **)((nint)c + (nint)4), *(int *)((nint)c + (nint)8));
        return;
    }


    /// <summary>
    /// Same chunked transfer as hie, with 8-byte elements. Chunks are capped at 0xfffffff elements,
    /// which is again at most 0x7FFFFFF8 bytes. Example: nCount 5 moves 40 bytes in one call.
    /// </summary>
    unsafe internal static void hji(CArchive *ar, dimension_ids *pElements, int nCount)
    {
        uint remaining;
        uint chunk;
        uint byteCount;
        dimension_ids *current;
        
        if (nCount != 0 && pElements == null) {
            AfxThrowInvalidArgException();
        }
        remaining = (uint)nCount;
        current = pElements;
        if ((*(uint *)((nint)ar + (nint)0x18) & 1) == 0) {
            while (remaining != 0) {
                chunk = remaining < 0xfffffff ? remaining : 0xfffffff;
                byteCount = chunk * 8;
                jbn(ar, (void *)current, byteCount);
                remaining = remaining - chunk;
                current = (dimension_ids *)((nint)current + (int)byteCount);
            }
            return;
        }
        while (remaining != 0) {
            chunk = remaining < 0xfffffff ? remaining : 0xfffffff;
            byteCount = chunk * 8;
            if (jbm(ar, (void *)current, byteCount) != byteCount) {
                AfxThrowArchiveException(3, 0);
                break;
            }
            remaining = remaining - chunk;
            current = (dimension_ids *)((nint)current + (int)byteCount);
        }
        return;
    }


    /// <summary>
    /// E_OUTOFMEMORY (0x8007000E, written here as -0x7ff8fff2) becomes an MFC memory exception.
    /// Every other HRESULT is thrown as an OLE exception.
    /// </summary>
    unsafe internal static void hjl(int hr)
    {
        if (hr == -0x7ff8fff2) {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
        return;
    }


    /// <summary>
    /// Returns what jbg returns.
    /// </summary>
    unsafe internal static CRuntimeClass *hjn()
    {
        CRuntimeClass *runtimeClass;
        
        runtimeClass = jbg();
        return runtimeClass;
    }


    /// <summary>
    /// Binds the tree control with ID 0x4f5 at 0xd8. Its window handle is used at 0xf8.
    /// </summary>
    unsafe internal static void hjs(CReposView *c, CDataExchange *pDX)
    {
        DDX_Control(pDX, 0x4f5, (CWnd*)((nint)c+(nint)0xd8));
        return;
    }


    /// <summary>
    /// Returns what hju returns. c is not read.
    /// </summary>
    unsafe internal static AFX_MSGMAP *hjt(CReposView *c)

    {
        AFX_MSGMAP *messageMap;
        
        messageMap = hju();
        return messageMap;
    }


    /// <summary>
    /// Passes 0x168 and the CWnd pointer at 0x94 to etm and returns its result.
    /// </summary>
    unsafe internal static int hjv(CReposView *c)
    {
        int result;
        CWnd *parent;
        
        parent = *(CWnd **)((nint)c+(nint)0x94);
        result = etm((CDialog*)c, 0x168, parent);
        return result;
    }


    /// <summary>
    /// Creates one 16x16 image list at 0xb4, sized for 12 icons, and appends 12 icons in a fixed
    /// order. The order becomes the tree's image indices. The list handle is read at 0xb8. Always
    /// returns 1.
    /// </summary>
    unsafe internal static int hjw(CReposView *c)
    {
        CImageList *images;
        HINSTANCE__ *resource;
        HICON__ *icon;
        _IMAGELIST *imageHandle;
        
        jba((CDialog*)c);
        images = (CImageList *)((nint)c+(nint)0xb4);
        jby(images, 0x10, 0x10, 0xff, 0xc, 0);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x9d, 14);
        icon = LoadIconW(resource, 0x9d);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xb8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x9e, 14);
        icon = LoadIconW(resource, 0x9e);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xb8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x10e, 14);
        icon = LoadIconW(resource, 0x10e);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xb8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x9f, 14);
        icon = LoadIconW(resource, 0x9f);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xb8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x10f, 14);
        icon = LoadIconW(resource, 0x10f);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xb8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0xab, 14);
        icon = LoadIconW(resource, 0xab);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xb8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x110, 14);
        icon = LoadIconW(resource, 0x110);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xb8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x111, 14);
        icon = LoadIconW(resource, 0x111);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xb8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x112, 14);
        icon = LoadIconW(resource, 0x112);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xb8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x18b, 14);
        icon = LoadIconW(resource, 0x18b);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xb8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x18c, 14);
        icon = LoadIconW(resource, 0x18c);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xb8), -1, icon);
        AfxGetModuleState();
        resource = AfxFindResourceHandle(0x18d, 14);
        icon = LoadIconW(resource, 0x18d);
        ImageList_ReplaceIcon(*(_IMAGELIST **)((nint)c+(nint)0xb8), -1, icon);
        if (images == null) {
            imageHandle = null;
        }
        else {
            imageHandle = *(_IMAGELIST **)((nint)images + (nint)4);
        }
        // Attaches the list to the tree as its normal image list (TVM_SETIMAGELIST, wParam 0).
        jgx(SendMessageW(*(HWND__ **)((nint)c+(nint)0xf8), 0x1109, 0, (int)imageHandle));
        return 1;
    }


    /// <summary>
    /// Handler with an empty body; it returns at once.
    /// </summary>
    unsafe internal static void hjx(CReposView *c)
    {
        return;
    }


    /// <summary>
    /// Handler with an empty body; it returns at once.
    /// </summary>
    unsafe internal static void hjy(CReposView *c)
    {
        return;
    }


    /// <summary>
    /// Toggles the selected tree item. TVM_GETNEXTITEM with 9 (TVGN_CARET) gets the selection, and
    /// jmg checks its TVIS_EXPANDED (0x20) state bit. An expanded item is collapsed (TVM_EXPAND
    /// with 1) and any other item is expanded (2). hkd then runs for the item, and the whole tree
    /// is invalidated with erase set.
    /// </summary>
    unsafe internal static void hke(CReposView *c)
    {
        _TREEITEM *item;
        
        item = (_TREEITEM *)SendMessageW(*(HWND__ **)((nint)c+(nint)0xf8), 0x110a, 9, 0);
        if ((jmg((CTreeCtrl *)((nint)c+(nint)0xd8), item, 0x20) & 0x20) != 0) {
            SendMessageW(*(HWND__ **)((nint)c+(nint)0xf8), 0x1102, 1, (int)item);
        }
        else {
            SendMessageW(*(HWND__ **)((nint)c+(nint)0xf8), 0x1102, 2, (int)item);
        }
        hkd(c, item);
        InvalidateRect(*(HWND__ **)((nint)c+(nint)0xf8), null, 1);
        return;
    }


    /// <summary>
    /// hkf calls hkh with true and hkg calls it with false.
    /// </summary>
    unsafe internal static void hkf(CReposView *c)
    {
        hkh(c, true);
    }


    unsafe internal static void hkg(CReposView *c)
    {
        hkh(c, false);
    }


}
