/*
 * TrocarClasse answers with a RetTrocarClasseDTO; removal takes a CrmTrocaClasse entity rather
 * than an id.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicCrmTrocaClasse
    {
        RetTrocarClasseDTO TrocarClasse(TrocarClasseDTO dto);
        void RemoverCrmTrocaClasse(CrmTrocaClasse crmTrocaClasse);
    }
}
