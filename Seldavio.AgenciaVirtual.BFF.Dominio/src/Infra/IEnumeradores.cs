namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    /// <summary>
    /// Marks a class whose public string constants are the values allowed for a field.
    /// </summary>
    public interface IEnumeradores
    {
    }
}
