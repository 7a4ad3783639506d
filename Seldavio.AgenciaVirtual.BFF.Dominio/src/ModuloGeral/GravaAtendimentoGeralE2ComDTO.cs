using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class GravaAtendimentoGeralE2ComDTO
    {
        /// <summary>
        /// Código da empresa
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Código da Unidade consumidora, quando a solicitação for efetuada fora da agencia ou
        /// CodigoExternoUc para agencia
        /// </summary>
        public long CodigoUc { get; set; }

        /// <summary>
        /// Código de identificação do consumidor
        /// </summary>
        public int CodigoConsumidor { get; set; }

        /// <summary>
        /// Nome do requerente.
        /// </summary>
        public string NomeRequerente { get; set; }

        /// <summary>
        /// CPF/CNPJ do requerente do atendimento.
        /// </summary>
        public string InscricaoRequerente { get; set; }

        /// <summary>
        /// DDD + Fone para contato.
        /// </summary>
        public string FoneRequerente { get; set; }
        /// <summary>
        /// Código da regiao
        /// </summary>
        public int CodigoRegiao { get; set; }

        /// <summary>
        /// Código da regiao do BCC que contém o bairro.
        /// </summary>
        public int CodigoRegiaoBcc { get; set; }
        /// <summary>
        /// Código do bairro do BCC.
        /// </summary>
        public int CodigoBairroBcc { get; set; }

        /// <summary>
        /// This type has no members, so a value here carries no classification data of its own.
        /// </summary>
        public EnumClassificacaoCRM Classificacao { get; set; }
     
        /// <summary>
        /// Código da SubClassificação do atendimento.
        /// </summary>
        public int SubClassificacao { get; set; }
        /// <summary>
        /// Código do Detalhe do atendimento.
        /// </summary>
        public int Detalhe { get; set; }
        /// <summary>
        /// Código Atendimento PAI do atendimento.
        /// </summary>
        public int CodigoAtendimentoPai { get; set; }
        /// <summary>
        /// Indica se o atendimento deve colocado como atendimento anterior.
        /// </summary>
        public bool AtendimentoAnt { get; set; }
        /// <summary>
        /// Código do atendimento anterior, quando existir.
        /// </summary>
        public int? CodigoAtendimentoAnt { get; set; }
        /// <summary>
        /// Código do posto de atendimento.
        /// </summary>
        public int CodigoPostoAtendimento { get; set; }
        /// <summary>
        /// Código do posto de atendimento, quando existir atendimento anterior.
        /// </summary>
        public int CodigoPostoAtendimentoAnt { get; set; }
        /// <summary>
        /// Indica se a origem deverá ser colocada no atendimento.
        /// </summary>
        public bool AlteraOrigem { get; set; }
        /// <summary>
        /// Identifica se a solicitação é a primeira reclamação e utilizada 
        /// quando ouver a atualização par colocar o id do cliente no campo ATENDIMENTO_DEMANDA_SEC     
        /// </summary>
        public bool Primeiro { get; set; }
        /// <summary>
        /// Identifica se o CRM é um atendimento Web.
        /// Quando for um atendimento Web o protocolo será gerado na procedure 
        /// chamada GeraProtocolo e ira gravar o codigo do protocolo no 
        /// CODIGO_ATENDIMENTO_WEB, caso seja um atendimento Off-line, o protocolo ira 
        /// ser gravado na tabela CODIGO_ATENDIMENTO.
        /// </summary>
        public bool AtendimentoWeb { get; set; }
        /// <summary>
        /// Protocolo gerado caso seja um atendimento off-line
        /// </summary>
        public int? CodigoAtendimentoWeb { get; set; }
        /// <summary>
        /// Tipo da solicitacação.
        ///  O TIPO_ATEND_WEB deve ser preenchido com "IR" em situações de inserção de reclamações 
        /// ou "SO" em situações de solicitações e documentos (2ª Via e Cópia de Fatura), 
        /// informando-se portanto se ao atendimento pertence a uma reclamação ou a uma solicitação.
        /// </summary>
        public string TipoAtendWeb { get; set; }
        /// <summary>
        /// Data e hora de inicio do atendimento off-line
        /// </summary>
        public DateTime DataInicialOffLine { get; set; }
        /// <summary>
        /// Data e hora final do atendimento off-line
        /// </summary>
        public DateTime DataFinalOffLine { get; set; }
        /// <summary>
        /// Segundo da parte
        /// </summary>
        public int SegundosParte { get; set; }
        /// <summary>
        /// Data e hora de chegada do atendimento
        /// </summary>
        public DateTime HoraChegadaAtendimento { get; set; }
        /// <summary>
        /// Senha da fila de atendimento.
        /// </summary>
        public string SenhaAtendimento { get; set; }
        /// <summary>
        /// Código do periodo de offline.
        /// </summary>
        public int CodigoPeriodoOffline { get; set; }
        /// <summary>
        /// Quantidade de atendimentos.
        /// </summary>
        public int QtdeAtendimentos { get; set; }
        public EnumFormaContatoAtendimento FormaContatoEscolhida { get; set; }
        /// <summary>
        /// Código da tipologia do atendimento.
        /// </summary>
        public int CodigoTipologia { get; set; }
        /// <summary>
        /// Tipo do servico para solicitação,  quando a classificação for Geral 02 e int 208
        /// </summary>
        public int? CodigoTipoServicoIndger { get; set; }
    }
}
