using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// Consumer lookups. The parameterless methods rely on the current user context, not on
    /// arguments.
    /// </summary>
    public interface IAplicConsumidor
    {
        /// <summary>
        /// Método para buscar um Consumidor pelo seu código.
        /// </summary>
        /// <param name="codigoConsumidor">Código do Consumidor.</param>
        /// <returns></returns>
        Consumidor BuscarConsumidor(int codigoConsumidor);

        /// <summary>
        /// Método para buscar o perfil do usuário
        /// </summary>
        /// <returns></returns>
        RetBuscarPerfilUsuarioDTO BuscarPerfilUsuario();

        /// <summary>
        /// Método para buscar o perfil do usuário logado (AV), passando o código da UC
        /// </summary>
        RetBuscarPerfilUsuarioUcDTO BuscarPerfilUsuarioUc(long codigoUc);

        List<RetPerfilUsuarioUcCarrosselDTO> BuscarPerfilUsuarioUcCarrossel();
        /// <summary>
        /// Resolves the consumer code of the current user, which other calls can then pass as
        /// codigoConsumidor.
        /// </summary>
        int BuscarCodigoConsumidorUsuario();

        /// <summary>
        /// Método para recuperar as informações do consumidor
        /// </summary>
        /// <returns></returns>
        InformacoesConsumidorDTO BuscarInformacoesConsumidor();

        /// <summary>
        /// Método para recuperar as informações do Retorno para exibição na tela para o canal WEB
        /// </summary>
        /// <returns></returns>
        string RecuperarRetornoAfericao();
    }
}
