using System;
using System.Data;
using RepGestionSQL;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Membres des classes de table qu'emploient les tâches d'importation (004, 033) : les points d'une carte,
    /// la lecture d'une carte et d'un groupe de taxe, le calcul de la carte d'un débit.
    /// </summary>
    public static class ExtensionsTaches
    {
        extension(LCarte Carte)
        {
            /// <summary>
            /// Points de la carte.
            /// </summary>
            public int N_Point
            {
                get { return Carte._C_N_Point; }
                set
                {
                    if (Carte._C_N_Point != value)
                    {
                        Carte._C_N_Point = value;
                        Carte._Modifier = true;
                    }
                }
            }
        }

        extension(TCarte)
        {
            /// <summary>
            /// Lit la carte de ce numéro, avec ses codes.
            /// </summary>
            public static TCarte CreateCarte(string No_Carte, SQLDirectReader Source)
            {
                TCarte carte = new TCarte();
                carte.Traitment = Source;
                carte.Read("carte.no_carte = '" + (No_Carte ?? "").Replace("'", "''") + "'");
                return carte;
            }
        }

        extension(LGroupe_Taxe)
        {
            /// <summary>
            /// Lit le groupe de taxe avec ses taxes en vigueur à la date donnée dans le pays du magasin donné.
            /// </summary>
            public static LGroupe_Taxe CreateOnGroupe_Taxe(string No_Groupe_Taxe, DateTime Date_Vte, string No_Magasin, SQLDirectReader Source)
            {
                LGroupe_Taxe groupe = new LGroupe_Taxe();
                groupe.Date_Ref = Date_Vte;
                using (IDbCommand cmd = Source.SQLConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT no_pays FROM magasin WHERE no_magasin = @no";
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "no";
                    p.Value = Convert.ToInt64(No_Magasin);
                    cmd.Parameters.Add(p);
                    object pays = cmd.ExecuteScalar();
                    groupe.Pays_Ref = pays == null || pays is DBNull ? "" : Convert.ToString(pays);
                }
                groupe.Traitment = Source;
                groupe.Read("groupe_taxe.no_groupe_taxe = '" + (No_Groupe_Taxe ?? "").Replace("'", "''") + "'");
                return groupe;
            }
        }

        extension(TLigVte LigVte)
        {
            /// <summary>
            /// Calcule la carte du débit, arrondi à deux décimales.
            /// </summary>
            public void CalCulCarte(LCarte Carte, string No_Magasin, DateTime Date_Vte)
            {
                LigVte.CalCulCarte(Carte, No_Magasin, Date_Vte, null, 2);
            }
        }
    }
}
