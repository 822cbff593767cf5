namespace MP_Builder.Properties {
    using System.Drawing;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MP_Builder.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static Bitmap BT_JMP {
            get {
                object obj = ResourceManager.GetObject("BT_JMP", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap BT_OTH {
            get {
                object obj = ResourceManager.GetObject("BT_OTH", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap BT_PAT {
            get {
                object obj = ResourceManager.GetObject("BT_PAT", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap BT_REG {
            get {
                object obj = ResourceManager.GetObject("BT_REG", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap BT_WAT {
            get {
                object obj = ResourceManager.GetObject("BT_WAT", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap ComboButton_g {
            get {
                object obj = ResourceManager.GetObject("ComboButton_g", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static byte[] CUR_JMP {
            get {
                object obj = ResourceManager.GetObject("CUR_JMP", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] CUR_OTH {
            get {
                object obj = ResourceManager.GetObject("CUR_OTH", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] CUR_PAT {
            get {
                object obj = ResourceManager.GetObject("CUR_PAT", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] CUR_REG {
            get {
                object obj = ResourceManager.GetObject("CUR_REG", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] CUR_WAT {
            get {
                object obj = ResourceManager.GetObject("CUR_WAT", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static Bitmap DH {
            get {
                object obj = ResourceManager.GetObject("DH", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap DL {
            get {
                object obj = ResourceManager.GetObject("DL", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap dw_g {
            get {
                object obj = ResourceManager.GetObject("dw_g", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap F_IF_red {
            get {
                object obj = ResourceManager.GetObject("F_IF_red", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap F_JUMP_red {
            get {
                object obj = ResourceManager.GetObject("F_JUMP_red", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap F_LABL_green {
            get {
                object obj = ResourceManager.GetObject("F_LABL_green", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap F_LABL_mizu {
            get {
                object obj = ResourceManager.GetObject("F_LABL_mizu", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap F_LABL_orange {
            get {
                object obj = ResourceManager.GetObject("F_LABL_orange", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap F_LABL_red {
            get {
                object obj = ResourceManager.GetObject("F_LABL_red", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap F_LABL_yellow {
            get {
                object obj = ResourceManager.GetObject("F_LABL_yellow", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap F_Non_green {
            get {
                object obj = ResourceManager.GetObject("F_Non_green", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap F_Non_mizu {
            get {
                object obj = ResourceManager.GetObject("F_Non_mizu", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap F_Non_orange {
            get {
                object obj = ResourceManager.GetObject("F_Non_orange", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap Flow_org_ggm {
            get {
                object obj = ResourceManager.GetObject("Flow_org_ggm", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap Inport {
            get {
                object obj = ResourceManager.GetObject("Inport", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap Line {
            get {
                object obj = ResourceManager.GetObject("Line", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap mv_DH {
            get {
                object obj = ResourceManager.GetObject("mv_DH", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap mv_DL {
            get {
                object obj = ResourceManager.GetObject("mv_DL", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap mv_FK {
            get {
                object obj = ResourceManager.GetObject("mv_FK", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap mv_Line {
            get {
                object obj = ResourceManager.GetObject("mv_Line", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap mv_Off {
            get {
                object obj = ResourceManager.GetObject("mv_Off", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap mv_S {
            get {
                object obj = ResourceManager.GetObject("mv_S", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap mv_TM {
            get {
                object obj = ResourceManager.GetObject("mv_TM", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap Non {
            get {
                object obj = ResourceManager.GetObject("Non", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap NPM {
            get {
                object obj = ResourceManager.GetObject("NPM", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap rogo_mini {
            get {
                object obj = ResourceManager.GetObject("rogo_mini", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap rogo_Yg {
            get {
                object obj = ResourceManager.GetObject("rogo_Yg", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap S {
            get {
                object obj = ResourceManager.GetObject("S", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap up_g {
            get {
                object obj = ResourceManager.GetObject("up_g", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
    }
}
