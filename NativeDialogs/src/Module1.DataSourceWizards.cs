/*
 * Dialog and wizard-page handlers for an MFC application. Data-exchange routines bind control IDs
 * to window objects and fields at fixed byte offsets. Message handlers read those fields, call jap
 * on controls and send or post window messages. Grid-backed pages free the objects held in their
 * rows. Several arrays of 12-, 16- and 20-byte elements get serialization, removal, insertion and
 * append helpers built on a bounded move (igv, ije) and chunked archive loops. Many handlers read
 * a window handle stored 0x20 bytes into a window object, so offsets such as 0xe08, 0x258 and
 * 0x270 are the handles of controls bound in the same page's data exchange.
 */
using ATL;

internal partial class Module1
{
    /// <summary>
    /// A zero _SourceSize returns 0 before any pointer is checked, so null pointers are accepted
    /// when nothing is moved. Otherwise a null destination or source sets errno to 22 and returns
    /// 22, and a destination smaller than the source sets and returns 34. Only when every check
    /// passes does memmove run, which copies correctly even when the ranges overlap, and 0 is
    /// returned.
    /// </summary>
    internal static unsafe int igv(void* _Destination, uint _DestinationSize, void* _Source, uint _SourceSize)
    {
        if (_SourceSize == uint.MinValue)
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
        
        // Example: _DestinationSize 8 with _SourceSize 12 fails here with 34, while equal sizes
        // pass.
        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }
        
        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }
    
    /// <summary>
    /// ihb, iii, ijf, ikc and ipz all return jbg's result unchanged; ile, imm, ina, inp and ion
    /// return jhv's.
    /// </summary>
    internal static unsafe CRuntimeClass* ihb()
    {
        return jbg();
    }
    
    internal static unsafe int ihh(ae* pItem1, ae* pItem2)
    {
        return jep(pItem1, jay((af*)pItem2));
    }
    
    internal static unsafe void ihi(CTaskView* this_, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1011, (CWnd*)((nint)this_ + 280));
        DDX_Control(pDX, 1056, (CWnd*)((nint)this_ + 480));
    }
    
    internal static unsafe AFX_MSGMAP* ihj(CTaskView* this_)
    {
        return ihk();
    }
    
    internal static unsafe int ihl(CTaskView* this_)
    {
        CWnd* ppControl = (CWnd*)*(int*)((nint)this_ + 0x94);
        return etm((CDialog*)this_, 275, ppControl);
    }
    
    internal static unsafe void ihn(CTaskView* this_)
    {
    }
    
    internal static unsafe void iho(CTaskView* this_)
    {
    }
    
    /// <summary>
    /// ihx and ihy read the same int at 0xfc, one passing it to hql and the other to hqm, so both
    /// act on one shared value.
    /// </summary>
    internal static unsafe void ihx(CTaskView* this_)
    {
        hql(*(int*)((nint)this_ + 0xfc));
    }
    
    internal static unsafe void ihy(CTaskView* this_)
    {
        hqm(*(int*)((nint)this_ + 0xfc));
    }
    
    /// <summary>
    /// Both message parameters are ignored; the reply is the int cached at 0x200 and changes only
    /// when other code writes that field.
    /// </summary>
    internal static unsafe int ihz(CTaskView* this_, uint wParam, int lParam)
    {
        return *(int*)((nint)this_ + 0x200);
    }
    
    /// <summary>
    /// Any nonzero result from jil is reduced to 1, so callers see exactly 0 or 1.
    /// </summary>
    internal static unsafe int iia(CTaskView* this_, uint nID, int nCode, void* pExtra, AFX_CMDHANDLERINFO* pHandlerInfo)
    {
        if (jil((CCmdTarget*)this_, nID, nCode, pExtra, pHandlerInfo) == 0)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
    
    /// <summary>
    /// Bit 0 of the archive word at 0x18 picks the direction. With the bit clear, the count at +8
    /// is written through jbq. With it set, the count comes from jbp and iif resizes the array to
    /// it first. The buffer at +4 and the count at +8 are read only after that resize, so iig gets
    /// slots for every element.
    /// </summary>
    internal static unsafe void iid(kb* this_, CArchive* A_0)
    {
        if ((*(int*)((nint)A_0 + 0x18) & 1) == 0)
        {
            jbq(A_0, (uint)*(int*)((nint)this_ + 8));
        }
        else
        {
            uint count = jbp(A_0);
            iif(this_, (int)count, -1);
        }
        
        iig(A_0, (rule_details*)*(int*)((nint)this_ + 4), *(int*)((nint)this_ + 8));
    }
    
    /// <summary>
    /// Moves nCount 12-byte elements as raw bytes. A null buffer with a nonzero count throws, while
    /// a zero count with a null buffer does nothing. Work is split into chunks of at most 0xAAAAAAA
    /// elements so the byte count fits in an int: 0xAAAAAAA × 12 = 2,147,483,640, just under
    /// int.MaxValue.
    /// </summary>
    internal static unsafe void iig(CArchive* ar, rule_details* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        
        // Bit clear: each chunk is handed to jbn and its return value is not checked.
        if ((*(int*)((nint)ar + 0x18) & 1) == 0)
        {
            uint nElementsLeft = (uint)nCount;
            rule_details* pElementBuffer = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int nLimit;
                    if (nElementsLeft >= 0xAAAAAAA)
                    {
                        nLimit = 0xAAAAAAA;
                    }
                    else
                    {
                        nLimit = (int)nElementsLeft;
                    }
                    
                    uint nBytes;
                    uint nChunk = (uint)nLimit;
                    nBytes = nChunk * 12;
                    jbn(ar, pElementBuffer, nBytes);
                    nElementsLeft -= nChunk;
                    // The pointer advances by bytes. Example: 100 elements make one 1,200-byte
                    // chunk and the loop ends. 0xAAAAAAA + 5 elements make a full chunk and then a
                    // 60-byte one.
                    pElementBuffer = (rule_details*)((nint)pElementBuffer + (nint)(int)nBytes);
                } while (nElementsLeft > 0);
            }
        }
        else
        {
            // Bit set: jbm fills each chunk, and any byte count other than the one requested
            // throws an archive exception.
            uint nElementsLeft = (uint)nCount;
            rule_details* pElementBuffer = pElements;
            if ((uint)nCount > 0u)
            {
                do
                {
                    int nLimit;
                    if (nElementsLeft >= 0xAAAAAAA)
                    {
                        nLimit = 0xAAAAAAA;
                    }
                    else
                    {
                        nLimit = (int)nElementsLeft;
                    }
                    
                    uint nChunk = (uint)nLimit;
                    uint nBytes = nChunk * 12;
                    uint nExpected = nBytes;
                    if (jbm(ar, pElementBuffer, nExpected) != nExpected)
                    {
                        AfxThrowArchiveException(3, 0);
                        break;
                    }
                    
                    nElementsLeft -= nChunk;
                    pElementBuffer = (rule_details*)((nint)pElementBuffer + (nint)(int)nBytes);
                } while (nElementsLeft > 0);
            }
        }
    }
    
    internal static unsafe CRuntimeClass* iii()
    {
        return jbg();
    }
    
    /// <summary>
    /// Exchanges the fields at 320 and 324 with edits 1012 and 1013 and binds control 1310 at 2288;
    /// iiv later tests the field at 320.
    /// </summary>
    internal static unsafe void iin(CThresholdDlg* this_, CDataExchange* pDX)
    {
        DDX_Text(pDX, 1012, (ae*)((nint)this_ + 320));
        DDX_Control(pDX, 1310, (CWnd*)((nint)this_ + 2288));
        DDX_Text(pDX, 1013, (ae*)((nint)this_ + 324));
    }
    
    internal static unsafe AFX_MSGMAP* iio(CThresholdDlg* this_)
    {
        return iip();
    }
    
    /// <summary>
    /// Keeps pRect at least as wide and tall as the rectangle stored at 288. If pRect is narrower,
    /// its right edge (+8) becomes left + minimum width, and the bottom (+12) is raised the same
    /// way from the top (+4). Example: a stored rectangle 0..300 wide turns left 50, right 200 into
    /// right 350. Only the right and bottom edges move, and jbs runs in every case.
    /// </summary>
    internal static unsafe void iis(CThresholdDlg* this_, uint fwSide, tagRECT* pRect)
    {
        CThresholdDlg* pPlaceSize = (CThresholdDlg*)((nint)this_ + 288);
        if (*(int*)((nint)pRect + 8) - *(int*)((nint)pRect + 0) < *(int*)((nint)pPlaceSize + 8) - *(int*)((nint)pPlaceSize + 0))
        {
            *(int*)((nint)pRect + 8) = *(int*)((nint)pPlaceSize + 8) - *(int*)((nint)pPlaceSize + 0) + *(int*)((nint)pRect + 0);
        }
        
        if (*(int*)((nint)pRect + 12) - *(int*)((nint)pRect + 4) < *(int*)((nint)pPlaceSize + 12) - *(int*)((nint)pPlaceSize + 4))
        {
            *(int*)((nint)pRect + 12) = *(int*)((nint)pPlaceSize + 12) - *(int*)((nint)pPlaceSize + 4) + *(int*)((nint)pRect + 4);
        }
        
        jbs((CWnd*)this_);
    }
    
    /// <summary>
    /// Calls jbw with 1, then branches on jbl for the field at 320. When jbl is true, message 1025
    /// with wParam 2 goes to the page's own handle at +0x20, and jap gets 0 for the child that jao
    /// returns for 1. Otherwise jap gets 1 and wParam 1 is sent. The two branches run these calls
    /// in opposite order.
    /// </summary>
    internal static unsafe void iiv(CThresholdDlg* this_)
    {
        jbw((CWnd*)this_, 1);
        if (jbl((af*)((nint)this_ + 320)))
        {
            SendMessageW(*(int*)((nint)this_ + 0x20), 1025, 2, 0);
            jap(jao((CWnd*)this_, 1), 0);
        }
        else
        {
            jap(jao((CWnd*)this_, 1), 1);
            SendMessageW(*(int*)((nint)this_ + 0x20), 1025, 1, 0);
        }
    }
    
    /// <summary>
    /// Delegates entirely to iiv, so both entry points share one update path.
    /// </summary>
    internal static unsafe void iiw(CThresholdDlg* this_)
    {
        iiv(this_);
    }
    
    /// <summary>
    /// Removes nCount 20-byte elements starting at nIndex from the array whose buffer is at +4 and
    /// size at +8. A negative argument, a range past the end, or a sum that wraps throws an
    /// invalid-argument exception. Two nonnegative ints that overflow wrap to a negative sum, which
    /// fails the nNewCount &gt;= nIndex and &gt;= nCount tests. Example: size 5, nIndex 1, nCount 2
    /// give nNewCount 3 and nMoveCount 2.
    /// </summary>
    internal static unsafe void ijc(cf* this_, int nIndex, int nCount)
    {
        int nNewCount = nIndex + nCount;
        if (nIndex >= 0 && nCount >= 0)
        {
            if (nNewCount <= *(int*)((nint)this_ + 8) && nNewCount >= nIndex && nNewCount >= nCount)
            {
                int nMoveCount = *(int*)((nint)this_ + 8) - nNewCount;
                // jaw runs on the member at +16 of each removed element before the element is
                // overwritten; x steps by the 20-byte stride.
                if (0 < nCount)
                {
                    int x = nIndex * 20;
                    int num = nCount;
                    do
                    {
                        threshold_level* tlDest = (threshold_level*)(*(int*)((nint)this_ + 4) + x);
                        jaw((ae*)((nint)tlDest + 16));
                        x += 20;
                        num--;
                    } while (num != 0);
                }
                
                // Shifts the tail down over the gap. In the example, elements 3 and 4 (40 bytes)
                // move from byte 60 to byte 20. Destination and source sizes are passed equal, so
                // ije's size check never rejects the call. Code 12 maps to a memory exception,
                // other nonzero codes except 80 to an invalid-argument exception. The size at +8
                // drops by nCount only after the cleanup and the shift.
                if (nMoveCount != 0)
                {
                    int pData = *(int*)((nint)this_ + 0x4);
                    void* pSource = (void*)(nNewCount * 20 + pData);
                    void* pDest = (void*)(nIndex * 20 + pData);
                    uint nMoveBytes = (uint)(nMoveCount * 20);
                    
                    int nError = ije(pDest, nMoveBytes, pSource, nMoveBytes);
                    if (nError == 12)
                    {
                        AfxThrowMemoryException();
                    }
                    else if (nError != 0 && nError != 80)
                    {
                        AfxThrowInvalidArgException();
                    }
                }
                
                *(int*)((nint)this_ + 8) -= nCount;
                return;
            }
        }
        
        AfxThrowInvalidArgException();
    }
    
    /// <summary>
    /// Copies nCount 20-byte elements one at a time through euv. The distance pDest − pSrc is
    /// computed once, so each destination is the current source plus that fixed offset as pSrc
    /// moves forward. Example: pDest 0x1000 and pSrc 0x2000 give an offset of −0x1000, so the
    /// second element goes from 0x2014 to 0x1014. A zero nCount returns before the null checks.
    /// </summary>
    internal static unsafe void ijd(threshold_level* pDest, threshold_level* pSrc, int nCount)
    {
        if (nCount != 0)
        {
            if (pDest == null || pSrc == null)
            {
                AfxThrowInvalidArgException();
            }
            
            int offset = (int)((nint)pDest - (nint)pSrc);
            do
            {
                nCount--;
                euv((threshold_level*)(offset + (nint)pSrc), pSrc);
                pSrc = (threshold_level*)((nint)pSrc + 20);
            } while (nCount != 0);
        }
    }
    
    /// <summary>
    /// Same bounded move as igv, with identical checks and return codes; ijc treats its 0 result as
    /// success.
    /// </summary>
    internal static unsafe int ije(void* _Destination, uint _DestinationSize, void* _Source, uint _SourceSize)
    {
        if (_SourceSize == uint.MinValue)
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
        
        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }
        
        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }
    
    internal static unsafe CRuntimeClass* ijf()
    {
        return jbg();
    }
    
    internal static unsafe void ijl(CThresholdView* this_, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1297, (CWnd*)((nint)this_ + 2272));
        DDX_Control(pDX, 1334, (CWnd*)((nint)this_ + 2400));
    }
    
    internal static unsafe AFX_MSGMAP* ijm(CThresholdView* this_)
    {
        return ijn();
    }
    
    /// <summary>
    /// Same pattern as ihl: the pointer at 0x94 is passed to etm, here with 398 instead of 275.
    /// </summary>
    internal static unsafe int ijo(CThresholdView* this_)
    {
        CWnd* ppControl = (CWnd*)*(int*)((nint)this_ + 0x94);
        return etm((CDialog*)this_, 398, ppControl);
    }
    
    internal static unsafe void ijq(CThresholdView* this_)
    {
    }
    
    internal static unsafe void ijr(CThresholdView* this_)
    {
    }
    
    /// <summary>
    /// Like ihz, returns a cached int, here at 0x980, whatever wParam and lParam hold.
    /// </summary>
    internal static unsafe int ika(CThresholdView* this_, uint wParam, int lParam)
    {
        return *(int*)((nint)this_ + 0x980);
    }
    
    internal static unsafe int ikb(CThresholdView* this_, uint nID, int nCode, void* pExtra, AFX_CMDHANDLERINFO* pHandlerInfo)
    {
        if (jil((CCmdTarget*)this_, nID, nCode, pExtra, pHandlerInfo) == 0)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
    
    internal static unsafe CRuntimeClass* ikc()
    {
        return jbg();
    }
    
    /// <summary>
    /// Binds five controls spaced 128 bytes apart, from 224 to 736. It then exchanges edit 1087 as
    /// an int at 960, which must lie in 1..int.MaxValue; ikp copies that value.
    /// </summary>
    internal static unsafe void ikh(CAdvanced* this_, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1123, (CWnd*)((nint)this_ + 224));
        DDX_Control(pDX, 1183, (CWnd*)((nint)this_ + 352));
        DDX_Control(pDX, 1184, (CWnd*)((nint)this_ + 480));
        DDX_Control(pDX, 1186, (CWnd*)((nint)this_ + 608));
        DDX_Control(pDX, 1182, (CWnd*)((nint)this_ + 736));
        DDX_Text(pDX, 1087, (int*)((nint)this_ + 960));
        DDV_MinMaxInt(pDX, *(int*)((nint)this_ + 960), 1, int.MaxValue);
    }
    
    internal static unsafe AFX_MSGMAP* iki(CAdvanced* this_)
    {
        return ikj();
    }
    
    /// <summary>
    /// Runs only when jbw(this, 1) returns nonzero. The value at 0x3c0 (offset 960) is copied to
    /// 0xb8 before ikt, so ikt sees the new value. The handle at 0x100 belongs to the control at
    /// 224 (224 + 0x20). The mask 65534 clears bit 0 and the upper 16 bits of the value
    /// GetWindowLongW returns, so 0x7 becomes 0x6, and the result goes back with message 244.
    /// Message 40 then goes to the page, and jap gets 0 for the control at 224.
    /// </summary>
    internal static unsafe void ikp(CAdvanced* this_)
    {
        if (jbw((CWnd*)this_, 1) != 0)
        {
            *(int*)((nint)this_ + 0xb8) = *(int*)((nint)this_ + 0x3c0);
            ikt(this_);
            int hwnd = *(int*)((nint)this_ + 0x100);
            int lr = GetWindowLongW(hwnd, -16) & 65534;
            SendMessageW(hwnd, 244u, (uint)lr, 1);
            SendMessageW(*(int*)((nint)this_ + 0x20), 40u, 1, 0);
            jap((CWnd*)((nint)this_ + 224), 0);
        }
    }
    
    /// <summary>
    /// jap gets 1 only when the control at 224 has a nonzero handle at +0x20, so a control without
    /// a window is left alone.
    /// </summary>
    internal static unsafe void iks(CAdvanced* this_)
    {
        CWnd* p;
        CWnd* pButton = (CWnd*)((nint)this_ + 224);
        p = (CWnd*)pButton;
        if (p != null)
        {
            if (*(int*)((nint)p + 0x20) != 0)
            {
                jap((CWnd*)pButton, 1);
            }
        }
    }
    
    /// <summary>
    /// Same count-then-elements scheme as iid. On the read path ila resizes the array before the
    /// buffer at +4 is read for ilb.
    /// </summary>
    internal static unsafe void ikx(kz* this_, CArchive* A_0)
    {
        if ((*(int*)((nint)A_0 + 0x18) & 1) == 0)
        {
            jbq(A_0, (uint)*(int*)((nint)this_ + 8));
        }
        else
        {
            uint count = jbp(A_0);
            ila(this_, (int)count, -1);
        }
        
        ilb(A_0, (adv_field_info*)*(int*)((nint)this_ + 4), *(int*)((nint)this_ + 8));
    }
    
    /// <summary>
    /// Same chunked transfer as iig, over 12-byte adv_field_info elements with the same 0xAAAAAAA
    /// cap.
    /// </summary>
    internal static unsafe void ilb(CArchive* ar, adv_field_info* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        
        if ((*(int*)((nint)ar + 0x18) & 1) == 0)
        {
            uint nElementsLeft = (uint)nCount;
            adv_field_info* pElementBuffer = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int nLimit;
                    if (nElementsLeft >= 0xAAAAAAA)
                    {
                        nLimit = 0xAAAAAAA;
                    }
                    else
                    {
                        nLimit = (int)nElementsLeft;
                    }
                    
                    uint nBytes;
                    uint nChunk = (uint)nLimit;
                    nBytes = nChunk * 12;
                    jbn(ar, pElementBuffer, nBytes);
                    nElementsLeft -= nChunk;
                    pElementBuffer = (adv_field_info*)((nint)pElementBuffer + (nint)(int)nBytes);
                } while (nElementsLeft > 0);
            }
        }
        else
        {
            uint nElementsLeft = (uint)nCount;
            adv_field_info* pElementBuffer = pElements;
            if ((uint)nCount > 0u)
            {
                do
                {
                    int nLimit;
                    if (nElementsLeft >= 0xAAAAAAA)
                    {
                        nLimit = 0xAAAAAAA;
                    }
                    else
                    {
                        nLimit = (int)nElementsLeft;
                    }
                    
                    uint nChunk = (uint)nLimit;
                    uint nBytes = nChunk * 12;
                    uint nExpected = nBytes;
                    if (jbm(ar, pElementBuffer, nExpected) != nExpected)
                    {
                        AfxThrowArchiveException(3, 0);
                        break;
                    }
                    
                    nElementsLeft -= nChunk;
                    pElementBuffer = (adv_field_info*)((nint)pElementBuffer + (nint)(int)nBytes);
                } while (nElementsLeft > 0);
            }
        }
    }
    
    internal static unsafe CRuntimeClass* ile()
    {
        return jhv();
    }
    
    /// <summary>
    /// Binds nine controls and one text field. The control for ID 1014 at 3560 has its handle at
    /// 3560 + 0x20 = 0xe08, which imd and ime query. imd toggles the control at 288, and ilu passes
    /// the controls at 640, 816, 1344 and 1472 to jap.
    /// </summary>
    internal static unsafe void ilj(CDataSourceWiz* this_, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1109, (CWnd*)((nint)this_ + 288));
        DDX_Control(pDX, 1018, (CWnd*)((nint)this_ + 464));
        DDX_Control(pDX, 1115, (CWnd*)((nint)this_ + 640));
        DDX_Control(pDX, 1020, (CWnd*)((nint)this_ + 816));
        DDX_Control(pDX, 1111, (CWnd*)((nint)this_ + 992));
        DDX_Control(pDX, 1112, (CWnd*)((nint)this_ + 1168));
        DDX_Control(pDX, 1120, (CWnd*)((nint)this_ + 1344));
        DDX_Control(pDX, 1121, (CWnd*)((nint)this_ + 1472));
        DDX_Control(pDX, 1014, (CWnd*)((nint)this_ + 3560));
        DDX_Text(pDX, 1105, (ae*)((nint)this_ + 3688));
    }
    
    internal static unsafe AFX_MSGMAP* ilk(CDataSourceWiz* this_)
    {
        return ill();
    }
    
    /// <summary>
    /// Runs imh and returns the fixed value 199 whatever imh did; iox returns the same constant.
    /// </summary>
    internal static unsafe int ilo(CDataSourceWiz* this_)
    {
        imh(this_);
        return 199;
    }
    
    /// <summary>
    /// Empties the grid at 1600. Each pass runs jaw on the object joa returns for (0, 0) and frees
    /// its 4 bytes. jfi then removes index 0, so the next entry moves into position 0, and jfs is
    /// checked again until it is 0. Afterwards jfq runs, jap gets 0 for four controls, message 40
    /// goes to the page's own handle, and img runs last.
    /// </summary>
    internal static unsafe void ilu(CDataSourceWiz* this_)
    {
        CDataSourceWiz* g = (CDataSourceWiz*)((nint)this_ + 1600);
        if (jfs((CUGCtrl*)g) > 0)
        {
            do
            {
                ae* pText = (ae*)joa((CDFGrid*)g, 0, 0);
                if (pText != null)
                {
                    jaw(pText);
                    delete((void*)pText, 4u);
                }
                
                jfi((CUGCtrl*)g, 0);
            } while (jfs((CUGCtrl*)g) > 0);
        }
        
        jfq((CUGCtrl*)g);
        jap((CWnd*)((nint)this_ + 1472), 0);
        jap((CWnd*)((nint)this_ + 1344), 0);
        jap((CWnd*)((nint)this_ + 640), 0);
        SendMessageW(*(int*)((nint)this_ + 0x20), 40u, 1, 0);
        jap((CWnd*)((nint)this_ + 816), 0);
        img(this_);
    }
    
    /// <summary>
    /// ilv and ilw differ only in the first argument passed to jpr on the grid at 1600 (0 or 1);
    /// both then call img.
    /// </summary>
    internal static unsafe void ilv(CDataSourceWiz* this_)
    {
        jpr((CDFGrid*)((nint)this_ + 1600), 0, 1);
        img(this_);
    }
    
    internal static unsafe void ilw(CDataSourceWiz* this_)
    {
        jpr((CDFGrid*)((nint)this_ + 1600), 1, 1);
        img(this_);
    }
    
    /// <summary>
    /// Sends message 400 to the control for ID 1014 (handle at 0xe08). jap gets 1 for the control
    /// at 288 when the reply is positive and 0 when it is zero or negative.
    /// </summary>
    internal static unsafe void imd(CDataSourceWiz* this_)
    {
        if (SendMessageW(*(int*)((nint)this_ + 0xe08), 400, 0, 0) > 0)
        {
            jap((CWnd*)((nint)this_ + 288), 1);
        }
        else
        {
            jap((CWnd*)((nint)this_ + 288), 0);
        }
    }
    
    /// <summary>
    /// Uses the same positive-reply test as imd and calls ilr only when it passes.
    /// </summary>
    internal static unsafe void ime(CDataSourceWiz* this_)
    {
        if (SendMessageW(*(int*)((nint)this_ + 0xe08), 400, 0, 0) > 0)
        {
            ilr(this_);
        }
    }
    
    /// <summary>
    /// Frees the object joa returns for (0, i) for each i below jfs, which is reread every pass.
    /// Unlike ilu, the entries themselves stay in the grid; jdq runs after the loop.
    /// </summary>
    internal static unsafe void imi(CDataSourceWiz* this_)
    {
        int i = 0;
        CDataSourceWiz* pWnd = (CDataSourceWiz*)((nint)this_ + 1600);
        if (0 < jfs((CUGCtrl*)pWnd))
        {
            ae* pText;
            do
            {
                pText = (ae*)joa((CDFGrid*)pWnd, 0, i);
                if (pText != null)
                {
                    jaw(pText);
                    delete((void*)pText, 4u);
                }
                
                i++;
            } while (i < jfs((CUGCtrl*)pWnd));
        }
        
        jdq((CWnd*)this_);
    }
    
    /// <summary>
    /// Stores newElement at nIndex. A negative index throws. An index at or past the size at +8
    /// first grows the array through imj to nIndex + 1, so index 5 on a 3-element array leaves 6
    /// elements. Elements are 8 bytes apart, and both 4-byte halves are assigned with jbx rather
    /// than copied byte for byte.
    /// </summary>
    internal static unsafe void imk(lc* this_, int nIndex, override_info* newElement)
    {
        if (nIndex < 0)
        {
            AfxThrowInvalidArgException();
        }
        
        if (nIndex >= *(int*)((nint)this_ + 8))
        {
            imj(this_, nIndex + 1, -1);
        }
        
        override_info* pElements = (override_info*)(nIndex * 8 + *(int*)((nint)this_ + 4));
        jbx((ae*)pElements, (ae*)newElement);
        jbx((ae*)((nint)pElements + 4), (ae*)((nint)newElement + 4));
    }
    
    internal static unsafe CRuntimeClass* imm()
    {
        return jhv();
    }
    
    internal static unsafe void imr(CExportJobWiz* this_, CDataExchange* pDX)
    {
        DDX_Text(pDX, 1013, (ae*)((nint)this_ + 220));
        DDX_Text(pDX, 1012, (ae*)((nint)this_ + 224));
        DDX_Text(pDX, 1233, (ae*)((nint)this_ + 228));
        DDX_Control(pDX, 1097, (CWnd*)((nint)this_ + 232));
    }
    
    internal static unsafe AFX_MSGMAP* ims(CExportJobWiz* this_)
    {
        return imt();
    }
    
    /// <summary>
    /// Posts message 1136 with lParam 5 to the handle found 32 bytes into the object jhn returns
    /// for this page's parent, then returns jhl's result. inz posts the same message with lParam 2.
    /// </summary>
    internal static unsafe int imv(CExportJobWiz* this_)
    {
        PostMessageW(*(int*)((nint)jhn(GetParent(*(int*)((nint)this_ + 0x20))) + 32), 1136, 0, 5);
        return jhl((CPropertyPage*)this_);
    }
    
    /// <summary>
    /// jbw's result is ignored, so jie runs even when jbw returns 0; ink behaves the same way.
    /// </summary>
    internal static unsafe int imw(CExportJobWiz* this_)
    {
        jbw((CWnd*)this_, 1);
        return jie((CPropertyPage*)this_);
    }
    
    internal static unsafe CRuntimeClass* ina()
    {
        return jhv();
    }
    
    /// <summary>
    /// Exchanges four text fields. When the first word of pDX is nonzero and the flag byte at 196
    /// is set, the flag is cleared and edit 1207 is exchanged again as an int at 192 that must lie
    /// in 0..65535. The flag is cleared first, so this pass runs once each time the byte is set.
    /// The field at 212 is exchanged after that block in every case.
    /// </summary>
    internal static unsafe void inf(CExportSvcWiz* this_, CDataExchange* pDX)
    {
        DDX_Text(pDX, 1012, (ae*)((nint)this_ + 200));
        DDX_Text(pDX, 1103, (ae*)((nint)this_ + 204));
        DDX_Text(pDX, 1207, (ae*)((nint)this_ + 208));
        if (*(int*)pDX != 0 && *(byte*)((nint)this_ + 196) != 0)
        {
            *(sbyte*)((nint)this_ + 196) = 0;
            DDX_Text(pDX, 1207, (int*)((nint)this_ + 192));
            DDV_MinMaxInt(pDX, *(int*)((nint)this_ + 192), 0, 65535);
        }
        
        DDX_Text(pDX, 1104, (ae*)((nint)this_ + 212));
    }
    
    internal static unsafe AFX_MSGMAP* ing(CExportSvcWiz* this_)
    {
        return inh();
    }
    
    internal static unsafe int ink(CExportSvcWiz* this_)
    {
        jbw((CWnd*)this_, 1);
        return jie((CPropertyPage*)this_);
    }
    
    internal static unsafe CRuntimeClass* inp()
    {
        return jhv();
    }
    
    internal static unsafe void inv(CExtDataWiz* this_, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1111, (CWnd*)((nint)this_ + 216));
        DDX_Control(pDX, 1112, (CWnd*)((nint)this_ + 392));
        DDX_Control(pDX, 1194, (CWnd*)((nint)this_ + 568));
    }
    
    internal static unsafe AFX_MSGMAP* inw(CExtDataWiz* this_)
    {
        return inx();
    }
    
    /// <summary>
    /// Posts 1136 with lParam 2 through the same parent lookup as imv, then runs iol and ioj. If
    /// the grid at 744 has no rows, jap gets 0 for the control at 568 (ID 1194). jhl's result is
    /// returned.
    /// </summary>
    internal static unsafe int inz(CExtDataWiz* this_)
    {
        PostMessageW(*(int*)((nint)jhn(GetParent(*(int*)((nint)this_ + 0x20))) + 32), 1136, 0, 2);
        iol(this_);
        ioj(this_);
        if (jfs((CUGCtrl*)((nint)this_ + 744)) <= 0)
        {
            jap((CWnd*)((nint)this_ + 568), 0);
        }
        
        return jhl((CPropertyPage*)this_);
    }
    
    /// <summary>
    /// Acts only when the message field at +4 is 256 and the field at +8 is 46. If focus is on the
    /// grid whose pointer is at 0x5cc, or on the handle at 0x258 (the control at 568 plus 0x20),
    /// iod runs and 1 is returned so the message goes no further. Any other message goes to jpv. A
    /// null grid pointer gives a null handle, which matches a null focus.
    /// </summary>
    internal static unsafe int iob(CExtDataWiz* this_, tagMSG* pMsg)
    {
        if (*(int*)((nint)pMsg + 4) == 256 && *(int*)((nint)pMsg + 8) == 46)
        {
            HWND__* pControlWnd = GetFocus();
            CWnd* pGridWnd = (CWnd*)*(int*)((nint)this_ + 0x5cc);
            HWND__* pGridHwnd;
            if (pGridWnd == null)
            {
                pGridHwnd = null;
            }
            else
            {
                pGridHwnd = (HWND__*)*(int*)((nint)pGridWnd + 0x20);
            }
            
            if ((nint)pControlWnd == (nint)pGridHwnd || !((nint)pControlWnd != (nint)(nuint)(uint)(*(int*)((nint)this_ + 0x258))))
            {
                iod(this_);
                return 1;
            }
        }
        
        return jpv((CPropertyPage*)this_, pMsg);
    }
    
    /// <summary>
    /// ioe and iof call jpr with 0 or 1 on the grid at 744 and then ioj, mirroring ilv and ilw.
    /// </summary>
    internal static unsafe void ioe(CExtDataWiz* this_)
    {
        jpr((CDFGrid*)((nint)this_ + 744), 0, 1);
        ioj(this_);
    }
    
    internal static unsafe void iof(CExtDataWiz* this_)
    {
        jpr((CDFGrid*)((nint)this_ + 744), 1, 1);
        ioj(this_);
    }
    
    internal static unsafe CRuntimeClass* ion()
    {
        return jhv();
    }
    
    /// <summary>
    /// Besides the plain binds, when the first word of pDX is nonzero and the flag byte at 192 is
    /// set, the flag is cleared and edit 1087 is read as an int at 204 that must be at least 1.
    /// Edits 1151 and 1153 are read into 196 and 200 only when checks 1150 and 1152, stored at 900
    /// and 904 earlier in this call, are nonzero. Example: with 1150 checked and 1152 unchecked,
    /// only 1087 and 1151 are range-checked.
    /// </summary>
    internal static unsafe void ios(CFixedInputWiz* this_, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1111, (CWnd*)((nint)this_ + 240));
        DDX_Control(pDX, 1112, (CWnd*)((nint)this_ + 416));
        DDX_Control(pDX, 1019, (CWnd*)((nint)this_ + 592));
        DDX_Control(pDX, 1120, (CWnd*)((nint)this_ + 768));
        DDX_Check(pDX, 1170, (int*)((nint)this_ + 896));
        DDX_Check(pDX, 1150, (int*)((nint)this_ + 900));
        DDX_Check(pDX, 1152, (int*)((nint)this_ + 904));
        DDX_Text(pDX, 1145, (ae*)((nint)this_ + 3000));
        DDX_Text(pDX, 1087, (ae*)((nint)this_ + 3004));
        DDX_Text(pDX, 1151, (ae*)((nint)this_ + 3008));
        DDX_Text(pDX, 1153, (ae*)((nint)this_ + 3012));
        DDX_Control(pDX, 1155, (CWnd*)((nint)this_ + 2872));
        if (*(int*)pDX != 0 && *(byte*)((nint)this_ + 192) != 0)
        {
            *(sbyte*)((nint)this_ + 192) = 0;
            DDX_Text(pDX, 1087, (int*)((nint)this_ + 204));
            DDV_MinMaxInt(pDX, *(int*)((nint)this_ + 204), 1, int.MaxValue);
            if (*(int*)((nint)this_ + 900) != 0)
            {
                DDX_Text(pDX, 1151, (int*)((nint)this_ + 196));
                DDV_MinMaxInt(pDX, *(int*)((nint)this_ + 196), 1, int.MaxValue);
            }
            
            if (*(int*)((nint)this_ + 904) != 0)
            {
                DDX_Text(pDX, 1153, (int*)((nint)this_ + 200));
                DDV_MinMaxInt(pDX, *(int*)((nint)this_ + 200), 1, int.MaxValue);
            }
        }
    }
    
    internal static unsafe AFX_MSGMAP* iot(CFixedInputWiz* this_)
    {
        return iou();
    }
    
    /// <summary>
    /// Calls jbw with 1 and ipp, then returns 199 whatever jbw returned.
    /// </summary>
    internal static unsafe int iox(CFixedInputWiz* this_)
    {
        jbw((CWnd*)this_, 1);
        ipp(this_);
        return 199;
    }
    
    internal static unsafe void ipb(CFixedInputWiz* this_)
    {
        jpr((CDFGrid*)((nint)this_ + 912), 0, 1);
        ipo(this_);
    }
    
    internal static unsafe void ipc(CFixedInputWiz* this_)
    {
        jpr((CDFGrid*)((nint)this_ + 912), 1, 1);
        ipo(this_);
    }
    
    /// <summary>
    /// Assigns a 16-byte element: the fields at 0 and 4 go through jbx, and the ints at 8 and 12
    /// are copied directly. Returning this_ lets callers such as ips either use or ignore the
    /// result.
    /// </summary>
    internal static unsafe ftxt_field_info* ipg(ftxt_field_info* this_, ftxt_field_info* A_0)
    {
        jbx((ae*)this_, (ae*)A_0);
        jbx((ae*)((nint)this_ + 4), (ae*)((nint)A_0 + 4));
        *(int*)((nint)this_ + 8) = *(int*)((nint)A_0 + 8);
        *(int*)((nint)this_ + 12) = *(int*)((nint)A_0 + 12);
        return this_;
    }
    
    /// <summary>
    /// jbw's result is not checked before ipr runs.
    /// </summary>
    internal static unsafe void ipl(CFixedInputWiz* this_)
    {
        jbw((CWnd*)this_, 1);
        ipr(this_);
    }
    
    /// <summary>
    /// Same key interception as iob for this page. The grid pointer is at 0x674, and the second
    /// handle is at 0x270, which is the control at 592 (ID 1019) plus 0x20. On a match, ipa handles
    /// the message.
    /// </summary>
    internal static unsafe int ipn(CFixedInputWiz* this_, tagMSG* pMsg)
    {
        if (*(int*)((nint)pMsg + 4) == 256 && *(int*)((nint)pMsg + 8) == 46)
        {
            HWND__* pControlWnd = GetFocus();
            CWnd* pGridWnd = (CWnd*)*(int*)((nint)this_ + 0x674);
            HWND__* pGridHwnd;
            if (pGridWnd == null)
            {
                pGridHwnd = null;
            }
            else
            {
                pGridHwnd = (HWND__*)*(int*)((nint)pGridWnd + 0x20);
            }
            
            if ((nint)pControlWnd == (nint)pGridHwnd || !((nint)pControlWnd != (nint)(nuint)(uint)(*(int*)((nint)this_ + 0x270))))
            {
                ipa(this_);
                return 1;
            }
        }
        
        return jpv((CPropertyPage*)this_, pMsg);
    }
    
    /// <summary>
    /// Appends newElement and returns its index. The current size i at +8 becomes the new slot, ipw
    /// grows the array to i + 1, and the buffer at +4 is read after that growth. Example: size 4
    /// places the element at byte 64 and returns 4.
    /// </summary>
    internal static unsafe int ips(ld* this_, ftxt_field_info* newElement)
    {
        int i = *(int*)((nint)this_ + 8);
        if (i < 0)
        {
            AfxThrowInvalidArgException();
        }
        
        ipw(this_, i + 1, -1);
        ipg((ftxt_field_info*)(i * 16 + *(int*)((nint)this_ + 4)), newElement);
        return i;
    }
    
    /// <summary>
    /// Count-then-elements scheme as in iid, with ipw resizing on the read path and ipx moving the
    /// 16-byte elements.
    /// </summary>
    internal static unsafe void ipu(ld* this_, CArchive* A_0)
    {
        if ((*(int*)((nint)A_0 + 0x18) & 1) == 0)
        {
            jbq(A_0, (uint)*(int*)((nint)this_ + 8));
        }
        else
        {
            uint count = jbp(A_0);
            ipw(this_, (int)count, -1);
        }
        
        ipx(A_0, (ftxt_field_info*)*(int*)((nint)this_ + 4), *(int*)((nint)this_ + 8));
    }
    
    /// <summary>
    /// Chunked transfer like iig, but for 16-byte elements the cap is 0x7FFFFFF elements: 0x7FFFFFF
    /// × 16 = 2,147,483,632 bytes, inside int range.
    /// </summary>
    internal static unsafe void ipx(CArchive* ar, ftxt_field_info* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        
        if ((*(int*)((nint)ar + 0x18) & 1) == 0)
        {
            uint nElementsLeft = (uint)nCount;
            ftxt_field_info* pElementBuffer = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int nLimit;
                    if (nElementsLeft >= 0x7FFFFFF)
                    {
                        nLimit = 0x7FFFFFF;
                    }
                    else
                    {
                        nLimit = (int)nElementsLeft;
                    }
                    
                    uint nBytes;
                    uint nChunk = (uint)nLimit;
                    nBytes = nChunk * 16;
                    jbn(ar, pElementBuffer, nBytes);
                    nElementsLeft -= nChunk;
                    pElementBuffer = (ftxt_field_info*)((nint)pElementBuffer + (nint)(int)nBytes);
                } while (nElementsLeft > 0);
            }
        }
        else
        {
            uint nElementsLeft = (uint)nCount;
            ftxt_field_info* pElementBuffer = pElements;
            if ((uint)nCount > 0u)
            {
                do
                {
                    int nLimit;
                    if (nElementsLeft >= 0x7FFFFFF)
                    {
                        nLimit = 0x7FFFFFF;
                    }
                    else
                    {
                        nLimit = (int)nElementsLeft;
                    }
                    
                    uint nChunk = (uint)nLimit;
                    uint nBytes = nChunk * 16;
                    uint nExpected = nBytes;
                    if (jbm(ar, pElementBuffer, nExpected) != nExpected)
                    {
                        AfxThrowArchiveException(3, 0);
                        break;
                    }
                    
                    nElementsLeft -= nChunk;
                    pElementBuffer = (ftxt_field_info*)((nint)pElementBuffer + (nint)(int)nBytes);
                } while (nElementsLeft > 0);
            }
        }
    }
    
    internal static unsafe CRuntimeClass* ipz()
    {
        return jbg();
    }
    
    /// <summary>
    /// Check 1163 (stored at 184) controls the integer pass. When the first word of pDX is nonzero
    /// and the flag byte at 168 is set, the flag is cleared. If the check is on, edit 1103 must
    /// then give 1..int.MaxValue at 172 and edit 1087 1..255 at 176. With the check off, the flag
    /// is still cleared.
    /// </summary>
    internal static unsafe void iqe(CImport* this_, CDataExchange* pDX)
    {
        DDX_Check(pDX, 1162, (int*)((nint)this_ + 180));
        DDX_Check(pDX, 1163, (int*)((nint)this_ + 184));
        DDX_Text(pDX, 1103, (ae*)((nint)this_ + 188));
        DDX_Text(pDX, 1087, (ae*)((nint)this_ + 192));
        if (*(int*)pDX != 0 && *(byte*)((nint)this_ + 168) != 0)
        {
            *(sbyte*)((nint)this_ + 168) = 0;
            if (*(int*)((nint)this_ + 184) != 0)
            {
                DDX_Text(pDX, 1103, (int*)((nint)this_ + 172));
                DDV_MinMaxInt(pDX, *(int*)((nint)this_ + 172), 1, int.MaxValue);
                DDX_Text(pDX, 1087, (int*)((nint)this_ + 176));
                DDV_MinMaxInt(pDX, *(int*)((nint)this_ + 176), 1, 255);
            }
        }
    }
    
    internal static unsafe AFX_MSGMAP* iqf(CImport* this_)
    {
        return iqg();
    }
}
