namespace PDA_bralenex.Properties {
    /// <summary>
    ///   Uma classe de recurso fortemente tipada, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        ///   O ResourceManager dos recursos desta classe.
        /// </summary>
        internal static readonly global::System.Resources.ResourceManager ResourceManager =
            new global::System.Resources.ResourceManager("PDA_bralenex.Properties.Resources", typeof(Resources).Assembly);
        
        internal static string NOME_APLICACAO {
            get {
                return ResourceManager.GetString("NOME_APLICACAO");
            }
        }

        internal static string ERRO_INSTALL_SQL {
            get {
                return ResourceManager.GetString("ERRO_INSTALL_SQL");
            }
        }

        internal static string NOVA_VERSAO_BD {
            get {
                return ResourceManager.GetString("NOVA_VERSAO_BD");
            }
        }

        internal static string NOVA_VERSAO_BD_DONE {
            get {
                return ResourceManager.GetString("NOVA_VERSAO_BD_DONE");
            }
        }

        internal static string IGUAL_VERSAO_BD {
            get {
                return ResourceManager.GetString("IGUAL_VERSAO_BD");
            }
        }

        internal static string ERRO_SERVIDOR {
            get {
                return ResourceManager.GetString("ERRO_SERVIDOR");
            }
        }

        internal static string NOVA_VERSAO_SOFT {
            get {
                return ResourceManager.GetString("NOVA_VERSAO_SOFT");
            }
        }

        internal static string IGUAL_VERSAO_SOFT {
            get {
                return ResourceManager.GetString("IGUAL_VERSAO_SOFT");
            }
        }

        internal static System.Drawing.Bitmap imgUp {
            get {
                object obj = ResourceManager.GetObject("imgUp");
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap imgDown {
            get {
                object obj = ResourceManager.GetObject("imgDown");
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap down {
            get {
                object obj = ResourceManager.GetObject("down");
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap up {
            get {
                object obj = ResourceManager.GetObject("up");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
