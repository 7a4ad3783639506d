/*
 * Contract for bills. One call builds a barcode DTO from a DebitosTipoFaturaMobile value, a bill
 * code and an optional sequence. Two calls return raw PDF bytes for a unit and a bill code.
 */
using static Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.FaturasMobiles.DTO;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.FaturasMobiles
{
    public interface IAplicFaturaMobile
    {
        RecuperarCodigoDeBarraMobileDTO RecuperarCodigoDeBarraMobile(DebitosTipoFaturaMobile tipoFatura, int codigoFatura, int? codigoSequencial);
        byte[] RecuperarPdfFaturaMobile(long codigoUc, int codigoFatura);
        byte[] RecuperarPdfBarraMobile(long codigoUc, int codigoFatura);
    }
}
