namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// Tipo is unchecked here, unlike the validated string fields elsewhere.
    /// </summary>
    public class UcLivre
    {
        public string Tipo { get; set; }
    }
}
