/*
 * HexColorsAttribute stores the color strings given where it is applied, and HexColorsResult
 * carries the first two of them as read by EnumeradoresHelper.GetHexColors.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class HexColorsAttribute : Attribute
    {
        public string[] Hexes { get; }

        // Constructor.
        public HexColorsAttribute(params string[] hexes)
        {
            // With no arguments, params supplies an empty array, which GetHexColors treats as
            // having no colors.
            Hexes = hexes;
        }
    }

    public class HexColorsResult
    {
        public string Primaria { get; set; }
        public string Terciaria { get; set; }
        public HexColorsResult()
        {
            Primaria = String.Empty;
            Terciaria = String.Empty;
        }
    }
}
