using System;
using System.Collections.Generic;
using System.Linq;
using RepCommon;
using RepGestionBase;
using RepMetier;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Grille de saisie des transferts : lignes par magasin et par genre (quantités, stocks),
    /// modèle en cours (unité, tailles d'achat et de vente), prix des transferts.
    /// </summary>
    public partial class MetierMvt
    {
        private SystemeMetrique _ModeleUnite = SystemeMetrique.Quantite;
        private int _TailleEnAchat = 1, _TailleEnVente = 1;
        private long _NoGrilleTaille;

        public SystemeMetrique GetModeleUnite() { return _ModeleUnite; }
        public int GetModeleTailleEnAchat() { return _TailleEnAchat; }
        public int GetModeleTailleEnVente() { return _TailleEnVente; }

        /// <summary>
        /// Relit le modèle en cours (unité, tailles d'achat et de vente, grille) et les ventes de
        /// chaque taille dans les magasins depuis la date Depuis (Suivi VieTotal : depuis toujours).
        /// </summary>
        public void ReLoadVieProduit(ContexteMetier ContexteMetier, MetierModele.ModeleSuivi Suivi, DateTime Depuis)
        {
            long critmod = _ModeleCourant;
            if (critmod == 0) return;
            ContexteMetier.SQLReader("SELECT m.unite, m.tailleenachat, m.tailleenvente, m.no_grille_taille FROM critmod AS c JOIN modele AS m ON (m.no_modele = c.no_modele) WHERE c.no_critmod = " + critmod, r =>
            {
                _ModeleUnite = (SystemeMetrique)Convert.ToInt32(r.DataReader.IsDBNull(0) ? 1 : r.DataReader.GetValue(0));
                _TailleEnAchat = r.DataReader.IsDBNull(1) ? 1 : Convert.ToInt32(r.DataReader.GetValue(1));
                _TailleEnVente = r.DataReader.IsDBNull(2) ? 1 : Convert.ToInt32(r.DataReader.GetValue(2));
                _NoGrilleTaille = r.DataReader.IsDBNull(3) ? 0 : Convert.ToInt64(r.DataReader.GetValue(3));
            });
            if (_ModeleUnite == SystemeMetrique.AUCUN) _ModeleUnite = SystemeMetrique.Quantite;
            _Ventes.Clear();
            string date = Suivi == MetierModele.ModeleSuivi.VieTotal ? "" : " AND e.date_vte >= '" + Depuis.ToString("yyyy-MM-dd") + "'";
            ContexteMetier.SQLReader("SELECT a.no_magasin, t.ordre, sum(d.qt_vte) FROM detvte AS d JOIN ligvte AS l ON (l.no_ligvte = d.no_ligvte) "
                + "JOIN entvte AS e ON (e.no_entvte = l.no_entvte) JOIN article AS a ON (a.no_article = d.no_article) JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille) "
                + "WHERE a.no_critmod = " + critmod + date + " GROUP BY a.no_magasin, t.ordre", r =>
            {
                _Ventes[Tuple.Create(Convert.ToInt64(r.DataReader.GetValue(0)), Convert.ToInt32(r.DataReader.GetValue(1)))] = Convert.ToInt32(r.DataReader.GetValue(2));
            });
            foreach (MvtTaille t in GetTailles()) t.No_GrilleTaille = _NoGrilleTaille;
        }

        private readonly Dictionary<Tuple<long, int>, int> _Ventes = new Dictionary<Tuple<long, int>, int>();

        /// <summary>
        /// Les lignes de la grille pour l'émetteur NoMagasin : par modèle du mouvement (le modèle
        /// en cours seul si Simple) et par magasin retenu, la ligne des quantités puis une ligne
        /// par genre d'information demandé dans Types.
        /// </summary>
        public List<MvtTransfert> GetTransferts(string NoMagasin, MvtTransfert.TypeLigneAffiche Types, bool Simple)
        {
            if (Long(NoMagasin) != 0 && Long(NoMagasin) != GetMvtEntNoMagasin()) SetMvtEntNoMagasin(Long(NoMagasin));
            List<MvtTransfert> r = new List<MvtTransfert>();
            lock (MutexRead)
            {
                foreach (TClassTable l in _MvtMagasin.GetTables("mvtlig").Where(x => !x.A_Supprimer))
                {
                    long critmod = Long(l["no_critmod"]);
                    if (Simple && _ModeleCourant != 0 && critmod != _ModeleCourant) continue;
                    foreach (long mag in GetMagasinsActif().Where(m => m != 0))
                    {
                        r.Add(GetTransfert(GetMvtEntNoMagasin(), mag, critmod, MvtTransfert.TypeLigneAffiche.Analyse));
                        foreach (MvtTransfert.TypeLigneAffiche t in Enum.GetValues(typeof(MvtTransfert.TypeLigneAffiche)))
                            if (t != MvtTransfert.TypeLigneAffiche.Analyse && (Types & t) != 0)
                                r.Add(GetTransfert(GetMvtEntNoMagasin(), mag, critmod, t));
                    }
                }
            }
            return r;
        }

        /// <summary>La ligne du genre Type du modèle No_Critmod pour le magasin NoMagasin (null si le modèle n'est pas dans le mouvement).</summary>
        public MvtTransfert GetTransfert(long NoMagasinEmetteur, long NoMagasin, long No_Critmod, MvtTransfert.TypeLigneAffiche Type)
        {
            if (Ligne(No_Critmod) == null) return null;
            MvtTransfert t = _Transferts.FirstOrDefault(x => x.NoCritmod == No_Critmod && x.NoMagasin == NoMagasin && x.TypeDeLigne == Type);
            if (t == null)
            {
                t = new MvtTransfert(this, NoMagasin, No_Critmod) { TypeDeLigne = Type, Modifiable = Type == MvtTransfert.TypeLigneAffiche.Analyse };
                MvtMagasin m = _Magasins.FirstOrDefault(x => x.NoMagasin == NoMagasin);
                t.NomMagasin = m == null ? (object)NoMagasin : m.NomMagasin[0];
                t.NoMagasinLien = NoMagasin == NoMagasinEmetteur ? (long?)null : NoMagasinEmetteur;
                _Transferts.Add(t);
            }
            return t;
        }

        #region Prix des transferts
        private readonly List<MvtPrixTra> _PrixTras = new List<MvtPrixTra>();

        /// <summary>
        /// Les prix des articles du modèle en cours vers les magasins retenus : prix de vente de
        /// l'émetteur NoMagasinEmetteur, prix de cession selon la politique (prix de base : prix
        /// d'achat), prix de boutique du récepteur selon sa politique.
        /// </summary>
        public List<MvtPrixTra> GetPrixTras(ContexteMetier ContexteMetier, long NoMagasinEmetteur)
        {
            List<MvtPrixTra> r = new List<MvtPrixTra>();
            long critmod = _ModeleCourant;
            if (critmod == 0) return r;
            Dictionary<int, object[]> emetteur = new Dictionary<int, object[]>();
            ContexteMetier.SQLReader("SELECT t.ordre, t.libelle, a.pva, a.pa, a.no_article FROM article AS a JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille) "
                + "WHERE a.no_critmod = " + critmod + " AND a.no_magasin = " + NoMagasinEmetteur + " ORDER BY t.ordre", rd =>
            {
                emetteur[Convert.ToInt32(rd.DataReader.GetValue(0))] = new object[] { rd.DataReader.GetValue(1), rd.DataReader.GetValue(2), rd.DataReader.GetValue(3), rd.DataReader.GetValue(4) };
            });
            foreach (long mag in GetMagasinsActif().Where(m => m != 0 && m != NoMagasinEmetteur))
            {
                MvtMagasin m = _Magasins.FirstOrDefault(x => x.NoMagasin == mag);
                Dictionary<int, decimal> pvr = new Dictionary<int, decimal>();
                ContexteMetier.SQLReader("SELECT t.ordre, a.pva FROM article AS a JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille) WHERE a.no_critmod = " + critmod + " AND a.no_magasin = " + mag, rd =>
                {
                    pvr[Convert.ToInt32(rd.DataReader.GetValue(0))] = Dec(rd.DataReader.GetValue(1), 0);
                });
                foreach (KeyValuePair<int, object[]> e in emetteur)
                {
                    MvtPrixTra p = _PrixTras.FirstOrDefault(x => x.NoArticle == Long(e.Value[3]) && Equals(x.NomMagasin, m == null ? (object)mag : m.NomMagasin[0]));
                    if (p == null)
                    {
                        decimal pve = Dec(e.Value[1], 0), pa = Dec(e.Value[2], 0);
                        p = new MvtPrixTra { NoArticle = Long(e.Value[3]), NomMagasin = m == null ? (object)mag : m.NomMagasin[0], PosTaille = e.Key, Taille = Convert.ToString(e.Value[0]), PVMagE = pve };
                        p.PAMagR = PrixCession(pve, pa);
                        decimal pv;
                        p.PvBoutiqueR = GetPolitiquePrixBoutiqueDefaut() == PolitiquePrixBoutique.PrixRecepteur && pvr.TryGetValue(e.Key, out pv) ? pv : pve;
                        _PrixTras.Add(p);
                    }
                    TClassTable d = Ligne(critmod) == null ? null : Ligne(critmod).GetTables("mvtdet").FirstOrDefault(x => !x.A_Supprimer && Long(x["no_article"]) == p.NoArticle);
                    p.IsSaisieQte = d != null && Long(d["qt_mvt"]) != 0;
                    r.Add(p);
                }
            }
            return r;
        }

        /// <summary>
        /// Le prix de cession selon la politique : prix d'achat de la fiche (avec les frais, ou au
        /// coefficient de l'entête), sinon le prix de vente de l'émetteur.
        /// </summary>
        private decimal PrixCession(decimal PvEmetteur, decimal PaFiche)
        {
            switch (GetMvtEntPolitiquePrixCession())
            {
                case PolitiquePrixCession.PRIX_FICHE_ACHAT: return PaFiche;
                case PolitiquePrixCession.PRIX_FICHE_ACHAT_FRAIS: return Math.Round(PaFiche * (1 + (GetMvtEntFraisCoef() ?? 0m)), 2);
                case PolitiquePrixCession.PrixTauxEuro: return Math.Round(PaFiche * GetMvtEntCoefPa(), 2);
                default: return PvEmetteur;
            }
        }

        /// <summary>Comme GetPrixTras, lu dans le contexte de la création ou de la lecture du mouvement.</summary>
        public List<MvtPrixTra> GetPrixTras(long NoMagasinEmetteur)
        {
            if (_Contexte == null) return new List<MvtPrixTra>();
            lock (_Contexte) return GetPrixTras(_Contexte, NoMagasinEmetteur);
        }
        #endregion
    }
}
