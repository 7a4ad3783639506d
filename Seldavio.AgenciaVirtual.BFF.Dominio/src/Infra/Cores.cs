/*
 * Cores holds hex color constants in #RRGGBB form, and ServTeste declares no members.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class ServTeste
    {
    }
    public class Cores
    {
        public const string AzulForte = "#022840";
        public const string Azul = "#074770";
        public const string Verde = "#007511";
        public const string VerdeForte = "#2C5739";
    }
}
