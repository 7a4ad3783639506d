/*
 * Resolves an EnumCrmSolicitacoesTipo to a service name and code, reading the code from the
 * matching nullable field of a ParamAtendimento. The class holds no fields, and its one method
 * builds a fresh RetServicoDTO on each call.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class ServCrmSolicitacoes : IServCrmSolicitacoes
    {
        public ServCrmSolicitacoes()
        {
        }

        /// <summary>
        /// Null codes become 0 through ??, so an unset parameter and a code of 0 give the same
        /// result. Example: FaltaDeEnergia with CodigoServicoCcFaltaEnergia null yields "FALTA DE
        /// ENERGIA" and 0. A null paramAtendimento throws NullReferenceException for any listed
        /// tipo but not for the default case.
        /// </summary>
        public RetServicoDTO TrazServicoPorTipo(ParamAtendimento paramAtendimento, EnumCrmSolicitacoesTipo tipo)
        {
            RetServicoDTO retServico = new RetServicoDTO();
            switch (tipo)
            {
                case EnumCrmSolicitacoesTipo.AfericaoDoMedidor:
                    retServico.NomeServico = "AFERIÇÃO DE MEDIDOR";
                    retServico.CodigoServico = paramAtendimento.CodigoServicoCcVerifLeitMed ?? 0;
                    break;
                case EnumCrmSolicitacoesTipo.FaltaDeEnergia:
                    retServico.NomeServico = "FALTA DE ENERGIA";
                    retServico.CodigoServico = paramAtendimento.CodigoServicoCcFaltaEnergia ?? 0;
                    break;
                case EnumCrmSolicitacoesTipo.ReparoNaIluminacaoPublica:
                    retServico.NomeServico = "REPARO NA ILUMINAÇÃO PÚBLICA";
                    retServico.CodigoServico = paramAtendimento.CodigoServicoCcIluminacaoPub ?? 0;
                    break;
                case EnumCrmSolicitacoesTipo.PedidosDeRemocaoRelocacaoDePoste:
                    retServico.NomeServico = "PEDIDO DE REMOÇÃO/RECOLOCAÇÃO DE POSTE";
                    retServico.CodigoServico = paramAtendimento.CodigoServicoCcPostes ?? 0;
                    break;
                // Shares CodigoServicoCcOutros with Outros, so both return the same code and
                // differ only by name; this name is mixed case, unlike the others.
                case EnumCrmSolicitacoesTipo.PedidoDeCopiaGravacaoTelefonica:
                    retServico.NomeServico = "Solicitação de Cópia da Gravação";
                    retServico.CodigoServico = paramAtendimento.CodigoServicoCcOutros ?? 0;
                    break;
                case EnumCrmSolicitacoesTipo.Outros:
                    retServico.NomeServico = "OUTROS";
                    retServico.CodigoServico = paramAtendimento.CodigoServicoCcOutros ?? 0;
                    break;
                // Any other value, including an integer cast to an undefined enum member, leaves
                // CodigoServico at 0 and never reads paramAtendimento.
                default:
                    retServico.NomeServico = "SERVIÇO NÃO ENCONTRADO";
                    break;
            }
            return retServico;
        }
    }
}
