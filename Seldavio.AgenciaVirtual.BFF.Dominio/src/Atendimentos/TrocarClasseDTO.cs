/*
 * Class-change request with the same fields as GerarCrmTrocaClasseDTO, except that
 * CodigoAtendimentoPai replaces CodigoAtendimento.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class TrocarClasseDTO
    {
        public int CodigoAtendimentoPai { get; set; }
        public int CodigoSubClasse { get; set; }
        public int CodigoClasse { get; set; }
        public long CodigoUc { get; set; }
        public string Fone { get; set; }
        public int CodigoSubClasseAnt { get; set; }
        public int CodigoClasseAnt { get; set; }
    }
}
