namespace FendeVel.Controls.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FendeVel.Controls.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap datatype {
            get {
                object obj = ResourceManager.GetObject("datatype", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap datatype_country {
            get {
                object obj = ResourceManager.GetObject("datatype_country", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap datatype_encoding {
            get {
                object obj = ResourceManager.GetObject("datatype_encoding", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap datatype_global {
            get {
                object obj = ResourceManager.GetObject("datatype_global", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap datatype_language {
            get {
                object obj = ResourceManager.GetObject("datatype_language", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DBViewer {
            get {
                object obj = ResourceManager.GetObject("DBViewer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DBViewerD {
            get {
                object obj = ResourceManager.GetObject("DBViewerD", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap definition {
            get {
                object obj = ResourceManager.GetObject("definition", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap definition_country {
            get {
                object obj = ResourceManager.GetObject("definition_country", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap definition_deprecated {
            get {
                object obj = ResourceManager.GetObject("definition_deprecated", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap definition_encoding {
            get {
                object obj = ResourceManager.GetObject("definition_encoding", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap definition_global {
            get {
                object obj = ResourceManager.GetObject("definition_global", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap definition_language {
            get {
                object obj = ResourceManager.GetObject("definition_language", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap error {
            get {
                object obj = ResourceManager.GetObject("error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ad {
            get {
                object obj = ResourceManager.GetObject("flag_ad", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ae {
            get {
                object obj = ResourceManager.GetObject("flag_ae", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_af {
            get {
                object obj = ResourceManager.GetObject("flag_af", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ag {
            get {
                object obj = ResourceManager.GetObject("flag_ag", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ai {
            get {
                object obj = ResourceManager.GetObject("flag_ai", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_al {
            get {
                object obj = ResourceManager.GetObject("flag_al", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_am {
            get {
                object obj = ResourceManager.GetObject("flag_am", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_an {
            get {
                object obj = ResourceManager.GetObject("flag_an", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ao {
            get {
                object obj = ResourceManager.GetObject("flag_ao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ar {
            get {
                object obj = ResourceManager.GetObject("flag_ar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_as {
            get {
                object obj = ResourceManager.GetObject("flag_as", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_at {
            get {
                object obj = ResourceManager.GetObject("flag_at", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_au {
            get {
                object obj = ResourceManager.GetObject("flag_au", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_aw {
            get {
                object obj = ResourceManager.GetObject("flag_aw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ax {
            get {
                object obj = ResourceManager.GetObject("flag_ax", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_az {
            get {
                object obj = ResourceManager.GetObject("flag_az", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ba {
            get {
                object obj = ResourceManager.GetObject("flag_ba", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bb {
            get {
                object obj = ResourceManager.GetObject("flag_bb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bd {
            get {
                object obj = ResourceManager.GetObject("flag_bd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_be {
            get {
                object obj = ResourceManager.GetObject("flag_be", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bf {
            get {
                object obj = ResourceManager.GetObject("flag_bf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bg {
            get {
                object obj = ResourceManager.GetObject("flag_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bh {
            get {
                object obj = ResourceManager.GetObject("flag_bh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bi {
            get {
                object obj = ResourceManager.GetObject("flag_bi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bj {
            get {
                object obj = ResourceManager.GetObject("flag_bj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bm {
            get {
                object obj = ResourceManager.GetObject("flag_bm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bn {
            get {
                object obj = ResourceManager.GetObject("flag_bn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bo {
            get {
                object obj = ResourceManager.GetObject("flag_bo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_br {
            get {
                object obj = ResourceManager.GetObject("flag_br", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bs {
            get {
                object obj = ResourceManager.GetObject("flag_bs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bt {
            get {
                object obj = ResourceManager.GetObject("flag_bt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bv {
            get {
                object obj = ResourceManager.GetObject("flag_bv", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bw {
            get {
                object obj = ResourceManager.GetObject("flag_bw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_by {
            get {
                object obj = ResourceManager.GetObject("flag_by", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_bz {
            get {
                object obj = ResourceManager.GetObject("flag_bz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ca {
            get {
                object obj = ResourceManager.GetObject("flag_ca", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cc {
            get {
                object obj = ResourceManager.GetObject("flag_cc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cd {
            get {
                object obj = ResourceManager.GetObject("flag_cd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cf {
            get {
                object obj = ResourceManager.GetObject("flag_cf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cg {
            get {
                object obj = ResourceManager.GetObject("flag_cg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ch {
            get {
                object obj = ResourceManager.GetObject("flag_ch", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ci {
            get {
                object obj = ResourceManager.GetObject("flag_ci", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ck {
            get {
                object obj = ResourceManager.GetObject("flag_ck", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cl {
            get {
                object obj = ResourceManager.GetObject("flag_cl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cm {
            get {
                object obj = ResourceManager.GetObject("flag_cm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cn {
            get {
                object obj = ResourceManager.GetObject("flag_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_co {
            get {
                object obj = ResourceManager.GetObject("flag_co", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cr {
            get {
                object obj = ResourceManager.GetObject("flag_cr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cs {
            get {
                object obj = ResourceManager.GetObject("flag_cs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cu {
            get {
                object obj = ResourceManager.GetObject("flag_cu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cv {
            get {
                object obj = ResourceManager.GetObject("flag_cv", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cx {
            get {
                object obj = ResourceManager.GetObject("flag_cx", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cy {
            get {
                object obj = ResourceManager.GetObject("flag_cy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_cz {
            get {
                object obj = ResourceManager.GetObject("flag_cz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_de {
            get {
                object obj = ResourceManager.GetObject("flag_de", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_dj {
            get {
                object obj = ResourceManager.GetObject("flag_dj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_dk {
            get {
                object obj = ResourceManager.GetObject("flag_dk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_dm {
            get {
                object obj = ResourceManager.GetObject("flag_dm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_do {
            get {
                object obj = ResourceManager.GetObject("flag_do", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_dz {
            get {
                object obj = ResourceManager.GetObject("flag_dz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ec {
            get {
                object obj = ResourceManager.GetObject("flag_ec", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ee {
            get {
                object obj = ResourceManager.GetObject("flag_ee", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_eg {
            get {
                object obj = ResourceManager.GetObject("flag_eg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_eh {
            get {
                object obj = ResourceManager.GetObject("flag_eh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_er {
            get {
                object obj = ResourceManager.GetObject("flag_er", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_es {
            get {
                object obj = ResourceManager.GetObject("flag_es", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_et {
            get {
                object obj = ResourceManager.GetObject("flag_et", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_fi {
            get {
                object obj = ResourceManager.GetObject("flag_fi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_fj {
            get {
                object obj = ResourceManager.GetObject("flag_fj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_fk {
            get {
                object obj = ResourceManager.GetObject("flag_fk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_fm {
            get {
                object obj = ResourceManager.GetObject("flag_fm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_fo {
            get {
                object obj = ResourceManager.GetObject("flag_fo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_fr {
            get {
                object obj = ResourceManager.GetObject("flag_fr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ga {
            get {
                object obj = ResourceManager.GetObject("flag_ga", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gb {
            get {
                object obj = ResourceManager.GetObject("flag_gb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gd {
            get {
                object obj = ResourceManager.GetObject("flag_gd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ge {
            get {
                object obj = ResourceManager.GetObject("flag_ge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gf {
            get {
                object obj = ResourceManager.GetObject("flag_gf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gh {
            get {
                object obj = ResourceManager.GetObject("flag_gh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gi {
            get {
                object obj = ResourceManager.GetObject("flag_gi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gl {
            get {
                object obj = ResourceManager.GetObject("flag_gl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gm {
            get {
                object obj = ResourceManager.GetObject("flag_gm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gn {
            get {
                object obj = ResourceManager.GetObject("flag_gn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gp {
            get {
                object obj = ResourceManager.GetObject("flag_gp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gq {
            get {
                object obj = ResourceManager.GetObject("flag_gq", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gr {
            get {
                object obj = ResourceManager.GetObject("flag_gr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gs {
            get {
                object obj = ResourceManager.GetObject("flag_gs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gt {
            get {
                object obj = ResourceManager.GetObject("flag_gt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gu {
            get {
                object obj = ResourceManager.GetObject("flag_gu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gw {
            get {
                object obj = ResourceManager.GetObject("flag_gw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_gy {
            get {
                object obj = ResourceManager.GetObject("flag_gy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_hk {
            get {
                object obj = ResourceManager.GetObject("flag_hk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_hm {
            get {
                object obj = ResourceManager.GetObject("flag_hm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_hn {
            get {
                object obj = ResourceManager.GetObject("flag_hn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_hr {
            get {
                object obj = ResourceManager.GetObject("flag_hr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ht {
            get {
                object obj = ResourceManager.GetObject("flag_ht", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_hu {
            get {
                object obj = ResourceManager.GetObject("flag_hu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_id {
            get {
                object obj = ResourceManager.GetObject("flag_id", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ie {
            get {
                object obj = ResourceManager.GetObject("flag_ie", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_il {
            get {
                object obj = ResourceManager.GetObject("flag_il", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_in {
            get {
                object obj = ResourceManager.GetObject("flag_in", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_io {
            get {
                object obj = ResourceManager.GetObject("flag_io", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_iq {
            get {
                object obj = ResourceManager.GetObject("flag_iq", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ir {
            get {
                object obj = ResourceManager.GetObject("flag_ir", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_is {
            get {
                object obj = ResourceManager.GetObject("flag_is", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_it {
            get {
                object obj = ResourceManager.GetObject("flag_it", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_jm {
            get {
                object obj = ResourceManager.GetObject("flag_jm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_jo {
            get {
                object obj = ResourceManager.GetObject("flag_jo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_jp {
            get {
                object obj = ResourceManager.GetObject("flag_jp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ke {
            get {
                object obj = ResourceManager.GetObject("flag_ke", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_kg {
            get {
                object obj = ResourceManager.GetObject("flag_kg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_kh {
            get {
                object obj = ResourceManager.GetObject("flag_kh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ki {
            get {
                object obj = ResourceManager.GetObject("flag_ki", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_km {
            get {
                object obj = ResourceManager.GetObject("flag_km", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_kn {
            get {
                object obj = ResourceManager.GetObject("flag_kn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_kp {
            get {
                object obj = ResourceManager.GetObject("flag_kp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_kr {
            get {
                object obj = ResourceManager.GetObject("flag_kr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_kw {
            get {
                object obj = ResourceManager.GetObject("flag_kw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ky {
            get {
                object obj = ResourceManager.GetObject("flag_ky", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_kz {
            get {
                object obj = ResourceManager.GetObject("flag_kz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_la {
            get {
                object obj = ResourceManager.GetObject("flag_la", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_lb {
            get {
                object obj = ResourceManager.GetObject("flag_lb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_lc {
            get {
                object obj = ResourceManager.GetObject("flag_lc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_li {
            get {
                object obj = ResourceManager.GetObject("flag_li", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_lk {
            get {
                object obj = ResourceManager.GetObject("flag_lk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_lr {
            get {
                object obj = ResourceManager.GetObject("flag_lr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ls {
            get {
                object obj = ResourceManager.GetObject("flag_ls", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_lt {
            get {
                object obj = ResourceManager.GetObject("flag_lt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_lu {
            get {
                object obj = ResourceManager.GetObject("flag_lu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_lv {
            get {
                object obj = ResourceManager.GetObject("flag_lv", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ly {
            get {
                object obj = ResourceManager.GetObject("flag_ly", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ma {
            get {
                object obj = ResourceManager.GetObject("flag_ma", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mc {
            get {
                object obj = ResourceManager.GetObject("flag_mc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_md {
            get {
                object obj = ResourceManager.GetObject("flag_md", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_me {
            get {
                object obj = ResourceManager.GetObject("flag_me", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mg {
            get {
                object obj = ResourceManager.GetObject("flag_mg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mh {
            get {
                object obj = ResourceManager.GetObject("flag_mh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mk {
            get {
                object obj = ResourceManager.GetObject("flag_mk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ml {
            get {
                object obj = ResourceManager.GetObject("flag_ml", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mm {
            get {
                object obj = ResourceManager.GetObject("flag_mm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mn {
            get {
                object obj = ResourceManager.GetObject("flag_mn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mo {
            get {
                object obj = ResourceManager.GetObject("flag_mo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mp {
            get {
                object obj = ResourceManager.GetObject("flag_mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mq {
            get {
                object obj = ResourceManager.GetObject("flag_mq", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mr {
            get {
                object obj = ResourceManager.GetObject("flag_mr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ms {
            get {
                object obj = ResourceManager.GetObject("flag_ms", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mt {
            get {
                object obj = ResourceManager.GetObject("flag_mt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mu {
            get {
                object obj = ResourceManager.GetObject("flag_mu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mv {
            get {
                object obj = ResourceManager.GetObject("flag_mv", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mw {
            get {
                object obj = ResourceManager.GetObject("flag_mw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mx {
            get {
                object obj = ResourceManager.GetObject("flag_mx", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_my {
            get {
                object obj = ResourceManager.GetObject("flag_my", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_mz {
            get {
                object obj = ResourceManager.GetObject("flag_mz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_na {
            get {
                object obj = ResourceManager.GetObject("flag_na", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_nc {
            get {
                object obj = ResourceManager.GetObject("flag_nc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ne {
            get {
                object obj = ResourceManager.GetObject("flag_ne", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_nf {
            get {
                object obj = ResourceManager.GetObject("flag_nf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ng {
            get {
                object obj = ResourceManager.GetObject("flag_ng", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ni {
            get {
                object obj = ResourceManager.GetObject("flag_ni", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_nl {
            get {
                object obj = ResourceManager.GetObject("flag_nl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_no {
            get {
                object obj = ResourceManager.GetObject("flag_no", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_np {
            get {
                object obj = ResourceManager.GetObject("flag_np", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_nr {
            get {
                object obj = ResourceManager.GetObject("flag_nr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_nu {
            get {
                object obj = ResourceManager.GetObject("flag_nu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_nz {
            get {
                object obj = ResourceManager.GetObject("flag_nz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_om {
            get {
                object obj = ResourceManager.GetObject("flag_om", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_pa {
            get {
                object obj = ResourceManager.GetObject("flag_pa", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_pe {
            get {
                object obj = ResourceManager.GetObject("flag_pe", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_pf {
            get {
                object obj = ResourceManager.GetObject("flag_pf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_pg {
            get {
                object obj = ResourceManager.GetObject("flag_pg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ph {
            get {
                object obj = ResourceManager.GetObject("flag_ph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_pk {
            get {
                object obj = ResourceManager.GetObject("flag_pk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_pl {
            get {
                object obj = ResourceManager.GetObject("flag_pl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_pm {
            get {
                object obj = ResourceManager.GetObject("flag_pm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_pn {
            get {
                object obj = ResourceManager.GetObject("flag_pn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_pr {
            get {
                object obj = ResourceManager.GetObject("flag_pr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ps {
            get {
                object obj = ResourceManager.GetObject("flag_ps", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_pt {
            get {
                object obj = ResourceManager.GetObject("flag_pt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_pw {
            get {
                object obj = ResourceManager.GetObject("flag_pw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_py {
            get {
                object obj = ResourceManager.GetObject("flag_py", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_qa {
            get {
                object obj = ResourceManager.GetObject("flag_qa", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_re {
            get {
                object obj = ResourceManager.GetObject("flag_re", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ro {
            get {
                object obj = ResourceManager.GetObject("flag_ro", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_rs {
            get {
                object obj = ResourceManager.GetObject("flag_rs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ru {
            get {
                object obj = ResourceManager.GetObject("flag_ru", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_rw {
            get {
                object obj = ResourceManager.GetObject("flag_rw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sa {
            get {
                object obj = ResourceManager.GetObject("flag_sa", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sb {
            get {
                object obj = ResourceManager.GetObject("flag_sb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sc {
            get {
                object obj = ResourceManager.GetObject("flag_sc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sd {
            get {
                object obj = ResourceManager.GetObject("flag_sd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_se {
            get {
                object obj = ResourceManager.GetObject("flag_se", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sg {
            get {
                object obj = ResourceManager.GetObject("flag_sg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sh {
            get {
                object obj = ResourceManager.GetObject("flag_sh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_si {
            get {
                object obj = ResourceManager.GetObject("flag_si", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sj {
            get {
                object obj = ResourceManager.GetObject("flag_sj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sk {
            get {
                object obj = ResourceManager.GetObject("flag_sk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sl {
            get {
                object obj = ResourceManager.GetObject("flag_sl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sm {
            get {
                object obj = ResourceManager.GetObject("flag_sm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sn {
            get {
                object obj = ResourceManager.GetObject("flag_sn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_so {
            get {
                object obj = ResourceManager.GetObject("flag_so", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sr {
            get {
                object obj = ResourceManager.GetObject("flag_sr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_st {
            get {
                object obj = ResourceManager.GetObject("flag_st", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sv {
            get {
                object obj = ResourceManager.GetObject("flag_sv", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sy {
            get {
                object obj = ResourceManager.GetObject("flag_sy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_sz {
            get {
                object obj = ResourceManager.GetObject("flag_sz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_tc {
            get {
                object obj = ResourceManager.GetObject("flag_tc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_td {
            get {
                object obj = ResourceManager.GetObject("flag_td", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_tf {
            get {
                object obj = ResourceManager.GetObject("flag_tf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_tg {
            get {
                object obj = ResourceManager.GetObject("flag_tg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_th {
            get {
                object obj = ResourceManager.GetObject("flag_th", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_tj {
            get {
                object obj = ResourceManager.GetObject("flag_tj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_tk {
            get {
                object obj = ResourceManager.GetObject("flag_tk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_tl {
            get {
                object obj = ResourceManager.GetObject("flag_tl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_tm {
            get {
                object obj = ResourceManager.GetObject("flag_tm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_tn {
            get {
                object obj = ResourceManager.GetObject("flag_tn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_to {
            get {
                object obj = ResourceManager.GetObject("flag_to", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_tr {
            get {
                object obj = ResourceManager.GetObject("flag_tr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_tt {
            get {
                object obj = ResourceManager.GetObject("flag_tt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_tv {
            get {
                object obj = ResourceManager.GetObject("flag_tv", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_tw {
            get {
                object obj = ResourceManager.GetObject("flag_tw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_tz {
            get {
                object obj = ResourceManager.GetObject("flag_tz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ua {
            get {
                object obj = ResourceManager.GetObject("flag_ua", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ug {
            get {
                object obj = ResourceManager.GetObject("flag_ug", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_um {
            get {
                object obj = ResourceManager.GetObject("flag_um", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_us {
            get {
                object obj = ResourceManager.GetObject("flag_us", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_uy {
            get {
                object obj = ResourceManager.GetObject("flag_uy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_uz {
            get {
                object obj = ResourceManager.GetObject("flag_uz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_va {
            get {
                object obj = ResourceManager.GetObject("flag_va", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_vc {
            get {
                object obj = ResourceManager.GetObject("flag_vc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ve {
            get {
                object obj = ResourceManager.GetObject("flag_ve", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_vg {
            get {
                object obj = ResourceManager.GetObject("flag_vg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_vi {
            get {
                object obj = ResourceManager.GetObject("flag_vi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_vn {
            get {
                object obj = ResourceManager.GetObject("flag_vn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_vu {
            get {
                object obj = ResourceManager.GetObject("flag_vu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_wf {
            get {
                object obj = ResourceManager.GetObject("flag_wf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ws {
            get {
                object obj = ResourceManager.GetObject("flag_ws", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_ye {
            get {
                object obj = ResourceManager.GetObject("flag_ye", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_yt {
            get {
                object obj = ResourceManager.GetObject("flag_yt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_za {
            get {
                object obj = ResourceManager.GetObject("flag_za", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_zm {
            get {
                object obj = ResourceManager.GetObject("flag_zm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flag_zw {
            get {
                object obj = ResourceManager.GetObject("flag_zw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap folder_closed {
            get {
                object obj = ResourceManager.GetObject("folder_closed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap folder_open {
            get {
                object obj = ResourceManager.GetObject("folder_open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap info {
            get {
                object obj = ResourceManager.GetObject("info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap info_large {
            get {
                object obj = ResourceManager.GetObject("info_large", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap infod {
            get {
                object obj = ResourceManager.GetObject("infod", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap locale {
            get {
                object obj = ResourceManager.GetObject("locale", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap locale_country {
            get {
                object obj = ResourceManager.GetObject("locale_country", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap locale_encoding {
            get {
                object obj = ResourceManager.GetObject("locale_encoding", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap locale_global {
            get {
                object obj = ResourceManager.GetObject("locale_global", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap locale_language {
            get {
                object obj = ResourceManager.GetObject("locale_language", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Loop {
            get {
                object obj = ResourceManager.GetObject("Loop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ODBCAdmin {
            get {
                object obj = ResourceManager.GetObject("ODBCAdmin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string OpenQKBForm_BadPath {
            get {
                return ResourceManager.GetString("OpenQKBForm_BadPath", resourceCulture);
            }
        }
        
        internal static string OpenQKBForm_BrowseFor {
            get {
                return ResourceManager.GetString("OpenQKBForm_BrowseFor", resourceCulture);
            }
        }
        
        internal static string OpenQKBForm_FailedEditQKBKey {
            get {
                return ResourceManager.GetString("OpenQKBForm_FailedEditQKBKey", resourceCulture);
            }
        }
        
        internal static string OpenQKBForm_FailedOpenQKBKey {
            get {
                return ResourceManager.GetString("OpenQKBForm_FailedOpenQKBKey", resourceCulture);
            }
        }
        
        internal static string OpenQKBForm_FailedRemoveQKBKey {
            get {
                return ResourceManager.GetString("OpenQKBForm_FailedRemoveQKBKey", resourceCulture);
            }
        }
        
        internal static string OpenQKBForm_LocaleRequired {
            get {
                return ResourceManager.GetString("OpenQKBForm_LocaleRequired", resourceCulture);
            }
        }
        
        internal static string OpenQKBForm_New {
            get {
                return ResourceManager.GetString("OpenQKBForm_New", resourceCulture);
            }
        }
        
        internal static string OpenQKBForm_NoLocalesSelected {
            get {
                return ResourceManager.GetString("OpenQKBForm_NoLocalesSelected", resourceCulture);
            }
        }
        
        internal static string OpenQKBForm_RemovePrompt {
            get {
                return ResourceManager.GetString("OpenQKBForm_RemovePrompt", resourceCulture);
            }
        }
        
        internal static string OpenQKBForm_StatusRetrievingLocales {
            get {
                return ResourceManager.GetString("OpenQKBForm_StatusRetrievingLocales", resourceCulture);
            }
        }
        
        internal static string OpenQKBForm_Title {
            get {
                return ResourceManager.GetString("OpenQKBForm_Title", resourceCulture);
            }
        }
        
        internal static string PopupMessageBox_ErrorMsg {
            get {
                return ResourceManager.GetString("PopupMessageBox_ErrorMsg", resourceCulture);
            }
        }
        
        internal static string PopupMessageBox_ErrorMsgStack {
            get {
                return ResourceManager.GetString("PopupMessageBox_ErrorMsgStack", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Refresh {
            get {
                object obj = ResourceManager.GetObject("Refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Refreshd {
            get {
                object obj = ResourceManager.GetObject("Refreshd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SelectQKBForm_Title {
            get {
                return ResourceManager.GetString("SelectQKBForm_Title", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap SortAsc {
            get {
                object obj = ResourceManager.GetObject("SortAsc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SortAscending {
            get {
                object obj = ResourceManager.GetObject("SortAscending", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SortDesc {
            get {
                object obj = ResourceManager.GetObject("SortDesc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SortDescending {
            get {
                object obj = ResourceManager.GetObject("SortDescending", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TKTSAdmin {
            get {
                object obj = ResourceManager.GetObject("TKTSAdmin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap User {
            get {
                object obj = ResourceManager.GetObject("User", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap UserGroup {
            get {
                object obj = ResourceManager.GetObject("UserGroup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
