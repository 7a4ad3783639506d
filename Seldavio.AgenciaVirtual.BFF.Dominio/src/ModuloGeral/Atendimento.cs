namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class Atendimento
    {
        public int Id { get; set; }
        /// <summary>
        /// O TIPO_ATEND_WEB deve ser preenchido xom "IR" em situaçoes de inserção de reclamações ou "SO" em
        /// situações de solicitações e documentos (2ª Via e Cópia de Fatura), informando-se portanto se ao
        /// atendimento pertence a uma reclamação ou a uma solicitação.
        /// </summary>
        public string TipoAtendWeb { get; set; }
    }
}
