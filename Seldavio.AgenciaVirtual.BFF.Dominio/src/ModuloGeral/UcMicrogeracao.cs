/*
 * Microgeneration data for a UC. It holds numeric settings, linked UcMicrogeracaoVinc rows and a
 * reference back to Uc, and it declares four nested enums labelled with Descricao. Nothing is
 * initialized, so the list and the Uc reference start null.
 */
using System.Collections.Generic;
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class UcMicrogeracao
    {
        public long Id { get; set; }
        public ModuloGeral.EnumGrupoTransicaoLei14300 GrupoTransicaoLei14300 { get; set; }
        public decimal PotenciaInstalada { get; set; }
        public ModuloGeral.EnumModalidadeMicroGeracao Modalidade { get; set; }
        public ModuloGeral.EnumFonteUtilizadaGD FonteUtilizadaGd { get; set; }
        public ModuloGeral.EnumFormaCreditoMicrogeracao FormaCreditoMicrogeracao { get; set; }
        /// <summary>
        /// Both decimals default to 0 until they are set.
        /// </summary>
        public decimal PercentualFatUcGeradora { get; set; }
        public List<UcMicrogeracaoVinc> UcMicrogeracaoVinc { get; set; }
        public Uc Uc { get; set; }

        /// <summary>
        /// SemGd is 0, so it is the default value of this enum.
        /// </summary>
        public enum EnumFonteUtilizadaGD
        {
            [Descricao("Sem Microgeração")] SemGd = 0,
            [Descricao("Hidráulica")] Hidraulica = 1,
            [Descricao("Solar")] Solar = 2,
            [Descricao("Eólica")] Eolica = 3,
            [Descricao("Térmica")] Termica = 4,
            [Descricao("Híbrida")] Hibrida = 5,
            [Descricao("Biogás")] Biogas = 6,
        }

        /// <summary>
        /// Livre is 0 and is therefore this enum's default value.
        /// </summary>
        public enum EnumFormaCreditoMicrogeracao
        {
            [Descricao("Livre")] Livre = 0,
            [Descricao("Leitura")] Leitura = 1,
            [Descricao("Faturamento")] Faturamento = 2,
        }

        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no named member.
        /// </summary>
        public enum EnumGrupoTransicaoLei14300
        {
            [Descricao("GD I - Art. 126")] GDI = 1,
            [Descricao("GD II - Caput do art. 27")]GDII = 2,
            [Descricao("GD  III - §1º do art. 27")]GDIII = 3,
        }

        /// <summary>
        /// Also starts at 1, so 0 has no name.
        /// </summary>
        public enum EnumModalidadeMicroGeracao
        {
            [Descricao("Geração na própria UC")]GeracaoNaPropriaUc = 1,
            [Descricao("Condomínio")] Condominio = 2,
            [Descricao("Autoconsumo remoto")]AutoconsumoRemoto = 3,
            [Descricao("Geração compartilhada")]GeracaoCompartilhada = 4,
        }
    }
}
