/*
 * Collects one supply request in a single object: requester identity and contacts, class and
 * subclass, rural producer and benefit data, billing due day, address codes with CEP and
 * coordinates, and three nested lists of attachments, equipment and extra e-mails, each typed by
 * its own DTO in this module.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using System;
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class InserirSolicitacaoFornecimentoDTO
    {
        public int CodigoConsumidor { get; set; }
        public string Nome { get; set; }
        public string Inscricao { get; set; }
        public string Email { get; set; }
        public string FoneCelular { get; set; }
        public string Fone { get; set; }
        public string FaturaEmail { get; set; }
        public decimal AreaConstruida { get; set; }
        public int CodigoClasse { get; set; }
        public int CodigoSubclasse { get; set; }
        public string NumeroProdutorRural { get; set; }
        /// <summary>
        /// As a non-nullable DateTime it reads as DateTime.MinValue when never set, so a missing
        /// validity cannot be told apart from that date.
        /// </summary>
        public DateTime NumeroProdutorRuralValidade { get; set; }
        /// <summary>
        /// CodigoNis and TipoBeneficio are nullable, so null rather than zero marks them as absent.
        /// </summary>
        public long? CodigoNis { get; set; }
        public int? TipoBeneficio { get; set; }
        public string CpfBeneficiario { get; set; }
        public string NomeBeneficiario { get; set; }
        public string CodigoDomicilio { get; set; }
        public int DiaVencimento { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        public int CodigoRua { get; set; }
        public int NumeroEndereco { get; set; }
        public string ComplementoEndereco { get; set; }
        public string Cep { get; set; }
        public decimal CoordenadasLat { get; set; }
        public decimal CoordenadasLong { get; set; }


        public int CodigoAtendimento { get; set; }
        /// <summary>
        /// None of the three lists has an initializer, so each stays null until assigned; check for
        /// null before iterating.
        /// </summary>
        public List<SolicitacaoFornecimentoAnexosDTO> ListaSolicitacaoFornecimentoDocumentosAnexados
        {
            get;
            set;
        }
        public List<SolicitacaoFornecimentoEquiptosDTO> ListaSolicitacaoFornecimentoEquiptos
        {
            get;
            set;
        }
        public List<SolicitacaoFornecimentoEmailAddDTO> ListaSolicitacaoFornecimentoEmailAdd
        {
            get;
            set;
        }

        public string PossuiComprovacaoCarga { get; set; }
        public string EstadoCivil { get; set; }
        public string Sexo { get; set; }
        public string Nacionalidade { get; set; }
    }
}
