namespace PDA_bralenex.Properties {
    /// <summary>
    ///   Uma classe de recurso fortemente tipada, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Gera a instância do ResourceManager armazenada em cache, usada por essa classe.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PDA_bralenex.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string NOME_APLICACAO {
            get {
                return ResourceManager.GetString("NOME_APLICACAO", resourceCulture);
            }
        }

        internal static string ERRO_INSTALL_SQL {
            get {
                return ResourceManager.GetString("ERRO_INSTALL_SQL", resourceCulture);
            }
        }

        internal static string NOVA_VERSAO_BD {
            get {
                return ResourceManager.GetString("NOVA_VERSAO_BD", resourceCulture);
            }
        }

        internal static string NOVA_VERSAO_BD_DONE {
            get {
                return ResourceManager.GetString("NOVA_VERSAO_BD_DONE", resourceCulture);
            }
        }

        internal static string IGUAL_VERSAO_BD {
            get {
                return ResourceManager.GetString("IGUAL_VERSAO_BD", resourceCulture);
            }
        }

        internal static string ERRO_SERVIDOR {
            get {
                return ResourceManager.GetString("ERRO_SERVIDOR", resourceCulture);
            }
        }

        internal static string NOVA_VERSAO_SOFT {
            get {
                return ResourceManager.GetString("NOVA_VERSAO_SOFT", resourceCulture);
            }
        }

        internal static string IGUAL_VERSAO_SOFT {
            get {
                return ResourceManager.GetString("IGUAL_VERSAO_SOFT", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap imgUp {
            get {
                object obj = ResourceManager.GetObject("imgUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap imgDown {
            get {
                object obj = ResourceManager.GetObject("imgDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap down {
            get {
                object obj = ResourceManager.GetObject("down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap up {
            get {
                object obj = ResourceManager.GetObject("up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
