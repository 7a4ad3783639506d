/*
 * Holds an EnvioDigital flag plus a TiposEnvioDigital list that is explicitly null unless set.
 */
using System.Collections.Generic;

public class VerificaSePossuiEnvioDigitalDTO
{
    public bool EnvioDigital { get; set; }

    public List<EnumTipoEnvioDigital> TiposEnvioDigital { get; set; } = null;
}
