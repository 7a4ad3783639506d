/*
 * Lists printable document types as consecutive codes 1 to 15, each with a Descricao label. No
 * member is 0, so a default value names no document.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    /// <summary>
    /// Codes 1 to 15; 10, 11, 14 and 15 are the regulator's contracts.
    /// </summary>
    public enum EnumTipoDocImpressaoDoc
    {
        [Descricao("Fatura")]
        Fatura = 1,

        [Descricao("2ª via")]
        SegundaVia = 2,

        [Descricao("Barra de arrecadação")]
        BarraDeArrecadacao = 3,

        [Descricao("Fatura de saldo")]
        FaturaDeSaldo = 4,

        [Descricao("Reaviso de débito")]
        ReavisoDeDebito = 5,

        [Descricao("Adimplência")]
        Adimplencia = 6,

        [Descricao("Outras faturas")]
        OutrasFaturas = 7,

        [Descricao("Vistoria de UC")]
        VistoriaDeUc = 8,

        [Descricao("Memoria de massa")]
        MemoriaDeMassa = 9,

        [Descricao("Contrato Aneel - BCC")]
        ContratoAneelBCC = 10,

        /// <summary>
        /// The labels of 11 and 14 end like BoletimTrocaMorador and FaturaDebito of
        /// EnumContratoAdesaoImpressaoOrigemContrato, but those members are 1 and 2. A plain cast
        /// between the two enums therefore would not carry these meanings across.
        /// </summary>
        [Descricao("Contrato Aneel - Boletim troca morador")]
        ContratoAneelBoletimTrocaMorador = 11,

        /// <summary>
        /// The member name contains ç, which is a legal letter in a C# identifier, so every
        /// reference must spell it the same way.
        /// </summary>
        [Descricao("Relatório de microgeração")]
        RelatorioDeMicrogeração = 12,

        [Descricao("Declaração de quitação de débitos")]
        DeclaracaoQuitacaoDebitos = 13,

        [Descricao("Contrato Aneel - Fatura débito")]
        ContratoAneelFaturaDebito = 14,

        [Descricao("Contrato Aneel - Proposta")]
        ContratoAneelProposta = 15
    }
}
