/*
 * Input for recording a class change: attendance code, phone, CodigoUc, and new and previous class
 * and subclass codes, all non-nullable ints.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class GerarCrmTrocaClasseDTO
    {
        public int CodigoAtendimento { get; set; }

        public string Fone { get; set; }

        public int CodigoSubClasse { get; set; }

        public int CodigoClasse { get; set; }

        public int CodigoSubClasseAnt { get; set; }

        public int CodigoClasseAnt { get; set; }

        public long CodigoUc { get; set; }
    }
}
