/*
 * Three members run from 1 to 3 with no Descricao labels.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumOrigemAtendimentoAgencia
    {
        AgenciaG2 = 1,
        AgenciaApp = 2,
        ChatBot = 3
    }
}
