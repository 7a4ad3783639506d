/*
 * Contract that records a voltage level report and returns an int.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicInformarNiveisDeTensao
    {
        int InformarNiveisDeTensao(InformarNiveisDeTensaoDTO dto);
    }
}
