/*
 * Contract that reads scheduled disconnections, either by address or by UC.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicVCrmSolicitacaoDeslig
    {
          
        /// <summary>
        /// The street, municipality and neighbourhood codes are all nullable, so the caller may
        /// leave any of them unset.
        /// </summary>
        List<RetVCrmSolicitacaoDesligDTO> RecuperarDesligamentosProgramadosPorEndereco(int? codigoRua, int? codigoMunicipio, int? codigoBairro);

        List<RetVCrmSolicitacaoDesligDTO> BuscarDesligamentosProgramados(long? codigoUc);

    }
}
