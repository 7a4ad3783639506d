/*
 * Has no Descricao attributes; SelecaoMultiplaBoolean is 10 and follows Outro (9), so the values
 * are not grouped by kind.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumOperadorSql
    {
        SelecaoMultiplaNumero = 1,
        SelecaoMultiplaString = 2,
        Data = 3,
        DataHora = 4,
        Texto = 5,
        Numero = 6,
        SimNao = 7,
        Periodo = 8,
        Outro = 9,
        SelecaoMultiplaBoolean = 10
    }
}
