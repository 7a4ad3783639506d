using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// Unit data and validation. The validation methods return void, so a failure can only be
    /// signalled by an exception.
    /// </summary>
    public interface IAplicUc
    {
        Uc BuscarDadosUc(long codigoUc);

        List<RetPerfilUsuarioUcCarrosselDTO> BuscarPerfilUsuarioUcCarrossel(int codigoConsumidor);

        AvUcDTO BuscarAvUc(long codigoUc);

        RetAvUcDTO SalvarAvUc(AvUcDTO dto);

        UcEmail BuscarUcEmail(long codigoUc);

        DadosUcConsumidor BuscarProprietarioUC(long codigoUc);

        /// <summary>
        /// Reports whether the unit's meter is of the QH type.
        /// </summary>
        bool VerificaTipoMedQh(long codigoUc);

        /// <summary>
        /// Método para validar se a UC existe, se a mesma está ativa e se é um ponto de entrega.
        /// </summary>
        void ValidarUc(long codigoUc);

        /// <summary>
        /// Método para validar se a UC existe, se a mesma está ativa e se a fatura é de consumo.
        /// </summary>
        void ValidarUcEFatura(long codigoUc, Fatura fatura);

        /// <summary>
        /// Notices are built per consumer, not per unit.
        /// </summary>
        string BuscaAvisosComFaturasAbertas(int codigoConsumidor);
    }
}
