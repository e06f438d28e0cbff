/*
 * Loads collections of vouchers through the given reader by one of three filters: the settlement
 * rows of a sale line, a list of settlement numbers, or a direct sale line number.
 */
namespace GestionBase.ClassWrite
{
    using RepCommon;
    using RepGestionSQL;
    using System.Collections.Generic;

    public class TBons : TClassWrites<TBon>
    {
        public static TBons CreateOnLigVte(string No_LigVte, SQLDirectReader Source)
        {
            TBons bons = new TBons();
            bons.Traitment = Source;
            // Matches vouchers indirectly: those whose no_modreg belongs to a modreg row carrying
            // this no_ligvte.
            bons.Read(string.Format("bon.no_modreg IN(SELECT no_modreg FROM modreg WHERE no_ligvte = '{0}')", EscapeLiteral(No_LigVte)));
            return bons;
        }

        public static TBons CreateOnModReg(List<string> ListModReg, SQLDirectReader Source)
        {
            TBons bons = new TBons();
            bons.Traitment = Source;
            // The IN list text is whatever StringSQL.GenerationIN builds from ListModReg; no
            // escaping is applied in this method.
            bons.Read(string.Format("bon.no_modreg IN({0})", StringSQL.GenerationIN(ListModReg)));
            return bons;
        }

        public static TBons CreateOnNo_LigVte(string No_LigVte, SQLDirectReader Source)
        {
            TBons bons = new TBons();
            bons.Traitment = Source;
            // Unlike CreateOnLigVte, this matches the voucher's own no_ligvte column.
            bons.Read(string.Format("bon.no_ligvte = '{0}'", EscapeLiteral(No_LigVte)));
            return bons;
        }

        private static string EscapeLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
