using System;
using System.Collections.Generic;
using System.Data;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet.API;

namespace norteRo.Metier.Mouvement.Entrer
{
    /// <summary>
    /// Revalorisation des prix d'un profil : les prix saisis par article (et emplacement de taille)
    /// vont dans valorisation, les lignes de réception à revaloriser dans valorisationlien ; les
    /// saisies restent en mémoire jusqu'à Sauvegarde. ApplicationDePrix reporte les prix sur les
    /// détails de ces réceptions puis vide les saisies.
    /// </summary>
    public class ValorisationKilometre
    {
        /// <summary>Prix saisi : achat, catalogue fournisseur, vente HT ou TTC.</summary>
        public enum TypeP
        {
            Pa,
            PCF,
            PVHT,
            PVTTC
        }

        private static readonly Dictionary<TypeP, string> _Colonnes = new Dictionary<TypeP, string>
        {
            { TypeP.Pa, "pa" }, { TypeP.PCF, "pcf" }, { TypeP.PVHT, "pvht" }, { TypeP.PVTTC, "pvttc" }
        };

        private readonly long _No_Profil;
        private readonly Dictionary<Tuple<long, long?>, Dictionary<TypeP, decimal>> _Prix = new Dictionary<Tuple<long, long?>, Dictionary<TypeP, decimal>>();
        private readonly Dictionary<Tuple<long, long?, long?>, bool> _Liens = new Dictionary<Tuple<long, long?, long?>, bool>();
        private readonly HashSet<long> _Bons = new HashSet<long>();
        private readonly HashSet<long> _BonsLies = new HashSet<long>();

        /// <summary>Un prix d'achat (ou catalogue) à 0 est appliqué.</summary>
        public bool OKPAZero;
        /// <summary>Un prix de vente à 0 est appliqué.</summary>
        public bool OKPVZero;

        public ValorisationKilometre(long No_Profil)
        {
            _No_Profil = No_Profil;
        }

        /// <summary>Vrai s'il reste des saisies à écrire.</summary>
        public bool IsASauvegarde
        {
            get { lock (_Prix) return _Prix.Count > 0 || _Liens.Count > 0; }
        }

        /// <summary>Inscrit une réception : ses lignes se cochent d'office.</summary>
        public void AddBon(long No_EntMvt)
        {
            lock (_Prix) _Bons.Add(No_EntMvt);
        }

        public void AddBon(string No_EntMvt)
        {
            AddBon(Convert.ToInt64(No_EntMvt));
        }

        /// <summary>Vrai si la réception est inscrite ou déjà liée à une saisie du profil.</summary>
        public bool IsMouvement(long No_EntMvt)
        {
            lock (_Prix) return _Bons.Contains(No_EntMvt) || _BonsLies.Contains(No_EntMvt);
        }

        public void AddVks(long No_Critmod, long? No_DispoTaille, TypeP Type, decimal Prix)
        {
            lock (_Prix)
            {
                Tuple<long, long?> cle = Tuple.Create(No_Critmod, No_DispoTaille);
                Dictionary<TypeP, decimal> p;
                if (!_Prix.TryGetValue(cle, out p))
                    _Prix[cle] = p = new Dictionary<TypeP, decimal>();
                p[Type] = Prix;
            }
        }

        public void AddLigneVks(long No_Critmod, long? No_DispoTaille, long? No_LigMvt)
        {
            lock (_Prix) _Liens[Tuple.Create(No_Critmod, No_DispoTaille, No_LigMvt)] = true;
        }

        public void RemoveLigneVks(long No_Critmod, long? No_DispoTaille, long? No_LigMvt)
        {
            lock (_Prix) _Liens[Tuple.Create(No_Critmod, No_DispoTaille, No_LigMvt)] = false;
        }

        /// <summary>Ecrit les saisies en attente (prix puis lignes liées) et les oublie.</summary>
        public void Sauvegarde(ContexteMetier Contexte)
        {
            List<KeyValuePair<Tuple<long, long?>, Dictionary<TypeP, decimal>>> prix;
            List<KeyValuePair<Tuple<long, long?, long?>, bool>> liens;
            lock (_Prix)
            {
                prix = new List<KeyValuePair<Tuple<long, long?>, Dictionary<TypeP, decimal>>>(_Prix);
                liens = new List<KeyValuePair<Tuple<long, long?, long?>, bool>>(_Liens);
                _Prix.Clear();
                _Liens.Clear();
            }
            Instructions l = new Instructions();
            foreach (KeyValuePair<Tuple<long, long?>, Dictionary<TypeP, decimal>> p in prix)
            {
                Fields f = new Fields();
                foreach (KeyValuePair<TypeP, decimal> v in p.Value)
                    f.Add(new Field(_Colonnes[v.Key], v.Value));
                object no = Scalaire(Contexte, "SELECT no_valorisation FROM valorisation WHERE no_profil = @p AND no_critmod = @c AND no_dispotaille IS NOT DISTINCT FROM @d",
                    _No_Profil, p.Key.Item1, (object)p.Key.Item2 ?? DBNull.Value);
                if (no != null)
                    l.Add(new InstructionUpdate("valorisation", f, Convert.ToString(no)));
                else
                {
                    f.Add(new Field("no_profil", _No_Profil));
                    f.Add(new Field("no_critmod", p.Key.Item1));
                    f.Add(new Field("no_dispotaille", (object)p.Key.Item2 ?? Field.Nil));
                    l.Add(new InstructionInsert("valorisation", f));
                }
            }
            foreach (KeyValuePair<Tuple<long, long?, long?>, bool> lien in liens)
            {
                object no = Scalaire(Contexte, "SELECT no_valorisationlien FROM valorisationlien WHERE no_profil = @p AND no_critmod = @c AND no_dispotaille IS NOT DISTINCT FROM @d AND no_ligmvt IS NOT DISTINCT FROM @l",
                    _No_Profil, lien.Key.Item1, (object)lien.Key.Item2 ?? DBNull.Value, (object)lien.Key.Item3 ?? DBNull.Value);
                if (lien.Value && no == null)
                    l.Add(new InstructionInsert("valorisationlien", new Field("no_profil", _No_Profil), new Field("no_critmod", lien.Key.Item1),
                        new Field("no_dispotaille", (object)lien.Key.Item2 ?? Field.Nil), new Field("no_ligmvt", (object)lien.Key.Item3 ?? Field.Nil)));
                else if (!lien.Value && no != null)
                    l.Add(new InstructionDelete("valorisationlien", Convert.ToString(no)));
            }
            if (l.Count > 0)
                Contexte.SendToReplicateur(l);
        }

        /// <summary>Nombre de saisies de prix écrites pour le profil.</summary>
        public long CptValorisation(ContexteMetier Contexte)
        {
            return Convert.ToInt64(Scalaire(Contexte, "SELECT count(*) FROM valorisation WHERE no_profil = @p", _No_Profil));
        }

        /// <summary>Relit les réceptions déjà liées aux saisies du profil.</summary>
        public void LoadMouvement(ContexteMetier Contexte)
        {
            List<long> bons = new List<long>();
            Lire(Contexte, "SELECT DISTINCT l.no_entmvt FROM valorisationlien AS vl JOIN ligmvt AS l ON (l.no_ligmvt = vl.no_ligmvt) WHERE vl.no_profil = @p",
                r => bons.Add(Convert.ToInt64(r.GetValue(0))), _No_Profil);
            lock (_Prix)
            {
                _BonsLies.Clear();
                _BonsLies.UnionWith(bons);
            }
        }

        /// <summary>Efface toutes les saisies du profil (prix et lignes liées).</summary>
        public void PurgeSaisie(ContexteMetier Contexte)
        {
            Instructions l = new Instructions();
            Lire(Contexte, "SELECT no_valorisationlien FROM valorisationlien WHERE no_profil = @p",
                r => l.Add(new InstructionDelete("valorisationlien", Convert.ToString(r.GetValue(0)))), _No_Profil);
            Lire(Contexte, "SELECT no_valorisation FROM valorisation WHERE no_profil = @p",
                r => l.Add(new InstructionDelete("valorisation", Convert.ToString(r.GetValue(0)))), _No_Profil);
            if (l.Count > 0)
                Contexte.SendToReplicateur(l);
            lock (_Prix)
            {
                _Bons.Clear();
                _BonsLies.Clear();
            }
        }

        /// <summary>
        /// Reporte les prix saisis sur les détails des lignes de réception liées (de la taille de
        /// l'emplacement s'il y en a un) : pa, pa_hc (catalogue) et, si ModifPV, pv (TTC, sinon HT).
        /// Un prix à 0 n'est reporté que si OKPAZero / OKPVZero. Les saisies appliquées sont effacées.
        /// </summary>
        public ULogInfo ApplicationDePrix(ContexteMetier Contexte, bool ModifPV)
        {
            ULogInfo info = new ULogInfo();
            Instructions l = new Instructions();
            Lire(Contexte, "SELECT d.no_detmvt, v.pa, v.pcf, v.pvht, v.pvttc, v.no_valorisation, vl.no_valorisationlien, d.no_article "
                + "FROM valorisation AS v JOIN valorisationlien AS vl ON (vl.no_profil = v.no_profil AND vl.no_critmod = v.no_critmod "
                + "AND vl.no_dispotaille IS NOT DISTINCT FROM v.no_dispotaille) "
                + "JOIN ligmvt AS lm ON (lm.no_ligmvt = vl.no_ligmvt AND lm.no_critmod = v.no_critmod) "
                + "JOIN detmvt AS d ON (d.no_ligmvt = lm.no_ligmvt) JOIN article AS a ON (a.no_article = d.no_article) "
                + "LEFT JOIN dispotaille AS dt ON (dt.no_dispotaille = v.no_dispotaille) "
                + "WHERE v.no_profil = @p AND (dt.no_dispotaille IS NULL OR dt.no_libtaille = a.no_libtaille) ORDER BY d.no_detmvt",
                delegate(IDataReader r)
                {
                    Fields f = new Fields();
                    Ajoute(f, "pa", r, 1, OKPAZero);
                    Ajoute(f, "pa_hc", r, 2, OKPAZero);
                    if (ModifPV && !Ajoute(f, "pv", r, 4, OKPVZero))
                        Ajoute(f, "pv", r, 3, OKPVZero);
                    if (f.Count == 0)
                        return;
                    l.Add(new InstructionUpdate("detmvt", f, Convert.ToString(r.GetValue(0))));
                    info.Lignes.Add("INFO detmvt " + r.GetValue(0) + " (article " + r.GetValue(7) + ") : " + string.Join(", ", f.ConvertAll(x => x.Name + " = " + x.Value).ToArray()));
                    info.NbInfos++;
                }, _No_Profil);
            if (l.Count > 0)
                Contexte.SendToReplicateur(l);
            PurgeSaisie(Contexte);
            return info;
        }

        /// <summary>Ajoute le prix de la colonne I s'il est saisi (et non nul, sauf si Zero) ; vrai s'il l'est.</summary>
        private static bool Ajoute(Fields F, string Colonne, IDataReader R, int I, bool Zero)
        {
            if (R.IsDBNull(I))
                return false;
            decimal v = Convert.ToDecimal(R.GetValue(I));
            if (v == 0 && !Zero)
                return false;
            F.Add(new Field(Colonne, v));
            return true;
        }

        private static object Scalaire(ContexteMetier Contexte, string Sql, params object[] Valeurs)
        {
            object o = null;
            Lire(Contexte, Sql, r => { if (o == null && !r.IsDBNull(0)) o = r.GetValue(0); }, Valeurs);
            return o;
        }

        /// <summary>Lit la requête ; les paramètres @p, @c, @d, @l prennent les valeurs dans cet ordre.</summary>
        private static void Lire(ContexteMetier Contexte, string Sql, Action<IDataReader> Ligne, params object[] Valeurs)
        {
            string[] noms = { "@p", "@c", "@d", "@l" };
            using (IDbCommand cmd = Contexte.SqlConnection.CreateCommand())
            {
                cmd.CommandText = Sql;
                for (int i = 0; i < Valeurs.Length; i++)
                {
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = noms[i];
                    p.Value = Valeurs[i];
                    if (Valeurs[i] == DBNull.Value)
                        p.DbType = DbType.Int64;
                    cmd.Parameters.Add(p);
                }
                using (IDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        Ligne(r);
            }
        }
    }
}
