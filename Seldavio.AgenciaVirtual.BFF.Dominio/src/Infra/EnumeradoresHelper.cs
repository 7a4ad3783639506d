/*
 * Reflection helpers that map an int to a member of an enum and read an attribute from that
 * member's field. Both methods scan every defined value, convert it with Convert.ToInt32 and look
 * up the field by the value's name. When nothing matches, they fall back to empty results. Two
 * enums used with these helpers are nested here as well.
 */
using System;
using System.Reflection;
using Seldavio.NetCore.Infra.Base;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class EnumeradoresHelper
    {
        public static String RecuperarDescricaoEnum<T>(int value) where T : Enum
        {
            var type = typeof(T);
            // For example, RecuperarDescricaoEnum<EnumTipoCalculo>(3) matches Provisoria and
            // returns Provisória, while 8 matches no member, so the loop ends and string.Empty is
            // returned.
            foreach (var field in Enum.GetValues(type))
            {
                if (Convert.ToInt32(field) == value)
                {
                    FieldInfo fi = type.GetField(field.ToString());
                    if (fi != null)
                    {
                        // Only DescricaoAttribute is read, so members labelled with
                        // System.ComponentModel.Description, as in EnumSimNao, yield string.Empty.
                        if (fi.GetCustomAttributes(typeof(DescricaoAttribute), false) is DescricaoAttribute[] attributes && attributes.Length > 0)
                        {
                            return attributes[0].Description;
                        }
                    }
                }
            }
            return string.Empty;
        }
        public static HexColorsResult GetHexColors<T>(int value) where T : Enum
        {
            // Both colors start empty, so a value with no match or no attribute returns empty
            // strings rather than null.
            HexColorsResult result = new HexColorsResult();
            var type = typeof(T);
            foreach (var field in Enum.GetValues(type))
            {
                if (Convert.ToInt32(field) == value)
                {
                    FieldInfo fi = type.GetField(field.ToString());
                    if (fi != null)
                    {
                        // With HexColors(Cores.Azul, Cores.Verde) on the matched member, Primaria
                        // becomes Cores.Azul and Terciaria becomes Cores.Verde. A single entry
                        // leaves Terciaria empty, and any entries after the second are ignored.
                        if (Attribute.GetCustomAttribute(fi, typeof(HexColorsAttribute)) is HexColorsAttribute hexColorAttributes && hexColorAttributes.Hexes.Length > 0)
                        {
                            if (hexColorAttributes.Hexes.Length >= 1)
                            {
                                result.Primaria = hexColorAttributes.Hexes[0];
                            }
                            if (hexColorAttributes.Hexes.Length >= 2)
                            {
                                result.Terciaria = hexColorAttributes.Hexes[1];
                            }
                        }
                    }
                }
            }
            return result;
        }
        public enum EnumSimNao
        {
            [System.ComponentModel.Description("Sim")]
            Sim = 1,
            [System.ComponentModel.Description("Não")]
            Nao = 0,
        }
        public enum EnumTipoCalculo
        {
            [Descricao("Normal")]
            Normal = 1,
            [Descricao("Saldo de consumo")]
            SaldoConsumo = 2,
            [Descricao("Provisória")]
            Provisoria = 3,
            [Descricao("Irregularidade")]
            Irregularidade = 4,

            [Descricao("Parcelamento")]
            Parcelamento = 5,

            [Descricao("Indenização")]
            Indenizacao = 6,

            [Descricao("Cosip")]
            Cosip = 7
        }
    }
}
