/*
 * Contract for power outage reports: reading form data, then reporting with or without a UC, each
 * returning an int.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicInformarFaltaEnergia
    {
        RetDadosInformarFaltaEnergiaDTO DadosInformarFaltaEnergia();

        int InformarFaltaEnergia(InformarFaltaEnergiaDTO dto);

        int InformarFaltaEnergiaSemUc(InformarFaltaEnergiaSemUcDTO dto);
    }
}
