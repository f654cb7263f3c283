// Native functions that NativeDialogs' Module1 calls and declares nowhere (MFC, Win32, the C runtime and the
// dialogs' own native code), declared the way FendeVel.Platform's Module1 declares its native entry points. They compile
// and can't run here.
using System.Runtime.CompilerServices;
using System.Security;
using ATL;
using std;

internal partial class Module1
{
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ___CxxCallUnwindDelDtor(delegate*<void*, void> p0, void* p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void _atexit_m(delegate*<void> p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int* _errno();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void _invalid_parameter_noinfo();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void* @new(uint p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe HINSTANCE__* AfxFindResourceHandle(int p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe nint AfxGetModuleState();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void AfxThrowArchiveException(int p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void AfxThrowArchiveException(int p0, bstr_t* p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void AfxThrowInvalidArgException();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void AfxThrowMemoryException();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void AfxThrowOleException(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DDV_MaxChars(CDataExchange* p0, ATL.ae* p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DDV_MinMaxDouble(CDataExchange* p0, double* p1, double p2, double p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DDV_MinMaxInt(CDataExchange* p0, int p1, int p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DDX_Check(CDataExchange* p0, int p1, int* p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DDX_Control(CDataExchange* p0, int p1, CWnd* p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DDX_Radio(CDataExchange* p0, int p1, int* p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DDX_Text(CDataExchange* p0, int p1, ae* p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DDX_Text(CDataExchange* p0, int p1, int* p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DDX_Text(CDataExchange* p0, int p1, ATL.ae* p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DDX_Text(CDataExchange* p0, int p1, double* p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void delete(void* p0, uint p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int etm(CDialog* p0, int p1, CWnd* p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int etm(CDialog* p0, uint p1, CWnd* p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void euv(threshold_level* p0, threshold_level* p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void euz(void* p0, uint p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ewi(CArchive* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ezd(dg* p0, CCustMet* p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CCompareDBField* fcj(CCompareDBField* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* fdi();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CCompareDifference* fdx(CCompareDifference* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* fev();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CCompareLength* fff(CCompareLength* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* fgd();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CCompareList* fgm(CCompareList* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* fhk();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CComparePartial* fhy(CComparePartial* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* fiw();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CComparePortion* fjf(CComparePortion* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* fkd();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void fkq(CComparePortionDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CCompareRange* fkr(CCompareRange* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* flp();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void flx(CCompareRangeDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe HWND__* GetFocus();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int GetParent(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int GetParent(HWND__* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int GetWindowLongW(int p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gfk();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void gfo(CEventDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void gge(std.hg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* ggy();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ghp(std.hg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* git();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CArchJobEvtItem* gjg(CArchJobEvtItem* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gjv();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CArchSvcEvtItem* gkj(CArchSvcEvtItem* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gla();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CEmailEvtItem* glf(CEmailEvtItem* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* glz();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CFileLogEvtItem* gmj(CFileLogEvtItem* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gnq();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gnx();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* goh();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CRaiseEventEvtItem* gos(CRaiseEventEvtItem* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gph();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void gpk(CReposLogEvt* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void gpm(CReposLogEvt* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void grf(CRunLocalEvt* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gri();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void gsf(CRunLocalProp* p0, CRunLocalProp* p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gsy();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CRunProgEvtItem* gtj(CRunProgEvtItem* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gty();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gun();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void gvk(CTableWriteEvt* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CTableWriteEvtItem* gvn(CTableWriteEvtItem* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gwb();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void gww(gl* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gxh();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gxv();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void gxz(CFieldSetDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void gyb(CFieldSetDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gyt();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* gzp();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hai(gc* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* has();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hav(CGroupDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hax(CGroupDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hbm();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hbz();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hce(CImpDataSetDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hcg(CImpDataSetDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hcv();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hda(CImpDBDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hdc(CImpDBDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hdr();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hdw(CImportCCBPP* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hep();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hfp(CItemView* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hgb();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hgr();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hhh();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hid(hc* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hip();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hjh(ig* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hju();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hka(CReposView* p0, _TREEITEM* p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hkd(CReposView* p0, _TREEITEM* p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hkh(CReposView* p0, bool p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hlu(fo* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hmj();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe StepEngine* hmx(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CRuleBuilderDoc* hnn(CRuleBuilderDoc* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hpn();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hpz();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hql(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hql(UIView* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hqm(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hqm(UIView* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hrj();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int hsk(std.kn* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hth();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void htk(CRuleSetDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void htm(CRuleSetDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void htz(CRuleSetDlg* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* huk();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hvg();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hwc();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hwq();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hxl();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void hxq(CSrcReposWiz* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hyc();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* hyw();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe bool iaf(CTabExpression* p0, bool p1, bool p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void iag(CTabExpression* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void iaj(CTabExpression* p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int ifx(CTaskListCtrl* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void igb(CTaskListCtrl* p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* ihk();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void iif(kb* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* iip();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* ijn();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* ikj();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ikt(CAdvanced* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ila(kz* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* ill();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ilr(CDataSourceWiz* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ImageList_ReplaceIcon(_IMAGELIST* p0, int p1, HICON__* p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ImageList_ReplaceIcon(int p0, int p1, HICON__* p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void img(CDataSourceWiz* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void imh(CDataSourceWiz* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void imj(lc* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* imt();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* inh();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void InvalidateRect(HWND__* p0, void* p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* inx();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void iod(CExtDataWiz* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ioj(CExtDataWiz* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void iol(CExtDataWiz* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* iou();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ipa(CFixedInputWiz* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ipo(CFixedInputWiz* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ipp(CFixedInputWiz* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ipr(CFixedInputWiz* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ipw(ld* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MSGMAP* iqg();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int IsIconic(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CWnd* jao(CWnd* p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jap(CWnd* p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jaq(CDialog* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jar(DfbString* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jas(CDialog* p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jaw(ae* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jaw(ATL.ae* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int jay(ATL.af* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jba(CDialog* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CRuntimeClass* jbg();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe bool jbl(ATL.af* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe uint jbm(CArchive* p0, rule_details* p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe uint jbm(CArchive* p0, adv_field_info* p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe uint jbm(CArchive* p0, ftxt_field_info* p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe uint jbm(CArchive* p0, void* p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jbn(CArchive* p0, rule_details* p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jbn(CArchive* p0, adv_field_info* p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jbn(CArchive* p0, ftxt_field_info* p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jbn(CArchive* p0, void* p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe uint jbp(CArchive* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jbq(CArchive* p0, uint p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int jbs(CWnd* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int jbw(CWnd* p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jbx(ae* p0, ae* p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jbx(ATL.ae* p0, ATL.ae* p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jbx(ae* p0, ushort* p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jby(CImageList* p0, int p1, int p2, int p3, int p4, int p5);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jbz(CWnd* p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jcl(CComboBox* p0, int p1, ATL.ae* p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jdq(CWnd* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jdy(CIconButton* p0, int p1, int p2, bool p3, int p4);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int jep(ae* p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int jep(ATL.ae* p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int jff(CUGCtrl* p0, int p1, int p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jfh(CDFGrid* p0, int p1, int p2, int p3, int p4, int p5);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jfi(CUGCtrl* p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int jfo(CUGCtrl* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jfp(CUGCtrl* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jfq(CUGCtrl* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int jfs(CUGCtrl* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jfu(CDFGrid* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jgr(CIconPushButton* p0, bool p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jgs(int p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jgs(CWnd* p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jgx(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int jhl(CPropertyPage* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe nint jhn(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CRuntimeClass* jhv();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jib(CListCtrl* p0, int p1, int p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jic(CListCtrl* p0, int p1, uint p2, uint p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int jie(CPropertyPage* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int jil(CCmdTarget* p0, uint p1, int p2, void* p3, AFX_CMDHANDLERINFO* p4);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jiy(CRichEditCtrl* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jja(CWnd* p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jjl(ATL.af* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CRuntimeClass* jlj();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe nint jlp(CListCtrl* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int jmg(CTreeCtrl* p0, _TREEITEM* p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CRuntimeClass* jmp();
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void* joa(CDFGrid* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void jpr(CDFGrid* p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int jpv(CPropertyPage* p0, tagMSG* p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe HICON__* LoadIconW(HINSTANCE__* p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe HICON__* LoadIconW(int p0, int p1);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void memmove(void* p0, void* p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void PostMessageW(int p0, int p1, int p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void PostMessageW(HWND__* p0, int p1, int p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void PostMessageW(int p0, uint p1, uint p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int SendMessageW(int p0, int p1, int p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int SendMessageW(int p0, uint p1, uint p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void SendMessageW(int p0, uint p1, int p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int SendMessageW(HWND__* p0, uint p1, uint p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int SendMessageW(HWND__* p0, int p1, int p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int SendMessageW(HWND__* p0, int p1, uint p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int towupper(ushort p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void etp(void* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static void hpf();
    // The application's static text, native data.
    internal static unsafe ushort* dbd;
}
