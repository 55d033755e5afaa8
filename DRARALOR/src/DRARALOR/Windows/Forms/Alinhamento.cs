namespace DRARALOR.Windows.Forms
{
    /// <summary>
    /// Horizontal alignment of a row's value inside its column.
    /// </summary>
    public enum Alinhamento
    {
        Esquerda,
        Direita
    }
}
