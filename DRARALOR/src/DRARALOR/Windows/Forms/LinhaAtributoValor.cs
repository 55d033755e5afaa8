namespace DRARALOR.Windows.Forms
{
    /// <summary>
    /// One attribute/value row shown by AtributoValorControl.
    /// </summary>
    public class LinhaAtributoValor
    {
        private string _atributo = string.Empty;
        private string _valor = string.Empty;
        private Alinhamento _alinhamentoValor = Alinhamento.Esquerda;

        public LinhaAtributoValor()
        {
        }

        public LinhaAtributoValor(string atributo, string valor)
        {
            _atributo = atributo;
            _valor = valor;
        }

        public string Atributo
        {
            get { return _atributo; }
            set { _atributo = value; }
        }

        public string Valor
        {
            get { return _valor; }
            set { _valor = value; }
        }

        public Alinhamento AlinhamentoValor
        {
            get { return _alinhamentoValor; }
            set { _alinhamentoValor = value; }
        }

        /// <summary>
        /// Room the row keeps at the right of its value for its own controls; a plain row keeps
        /// none.
        /// </summary>
        public virtual int LarguraControlo
        {
            get { return 0; }
        }
    }
}
