/*
 * Declares a class with no members, which GravaAtendimentoGeralE2ComDTO.Classificacao uses as its
 * type.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class EnumClassificacaoCRM
    {
    }
}
