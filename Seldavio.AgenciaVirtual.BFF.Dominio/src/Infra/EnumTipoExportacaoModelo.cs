/*
 * Values skip 6 because Csv is 7, and 0 is unnamed.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumTipoExportacaoModelo
    {
        Json = 1,
        Pdf = 2,
        Word = 3,
        Excel = 4,
        Html = 5,
        Csv = 7
    }
}
