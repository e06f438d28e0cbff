using System;
using System.Collections.Generic;
using System.Linq;
using RepCommon;
using RepGestionBase;
using RepMetier;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Ce que les écrans de saisie des lignes (SaisieCdeRec, SaisieAjustement) lisent du bon :
    /// les tailles et la disponibilité du modèle en cours, les quantités affichées, les totaux.
    /// </summary>
    public partial class MetierEntrer : CMetier
    {
        private MetierDisponibilite _MetierDisponibilite;

        /// <summary>
        /// Objet métier des fenêtres de saisie (RecordMetier) : il n'a pas de lignes TClassTable ;
        /// la sauvegarde de CMetier écrit le bon par Sauvegarde (entêtes, lignes, détails).
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            EvAvantSauvegarde -= SauvegardeDuBon;
            EvAvantSauvegarde += SauvegardeDuBon;
            return new TClassTable[0];
        }

        private void SauvegardeDuBon(object Sender, ContexteMetierEventArgs e)
        {
            Sauvegarde(e.ContexteMetier, false);
        }

        /// <summary>Décimales des prix calculés : 4 pour un modèle vendu à la mesure, sinon 2.</summary>
        public int GetRound()
        {
            return _MetierModele != null && _MetierModele.ReadOk() && _MetierModele.Unite != SystemeMetrique.Quantite
                && _MetierModele.Unite != SystemeMetrique.NonDefini ? 4 : 2;
        }

        /// <summary>Les tailles de la grille du modèle en cours.</summary>
        public List<MetierModele.Taille> Tailles
        {
            get { return _MetierModele == null ? new List<MetierModele.Taille>() : _MetierModele.GetTaillesEncours(); }
        }

        /// <summary>La disponibilité par taille du modèle chargé par LoadLigneCritmod.</summary>
        public MetierDisponibilite MetierDisponibilite
        {
            get { return _MetierDisponibilite ?? (_MetierDisponibilite = new MetierDisponibilite()); }
        }

        /// <summary>
        /// Une quantité pour une case de grille : { quantité, texte dans l'unité du modèle }.
        /// </summary>
        public object[] GetQte(decimal Qte)
        {
            SystemeMetrique unite = SystemeMetrique.Quantite;
            int taille = 1;
            if (_MetierModele != null && _MetierModele.ReadOk())
            {
                unite = _MetierModele.Unite;
                taille = _MetierModele.GetModeleTailleEnAchat();
            }
            return new object[] { Qte, ConvertionMetrique.AfficheQte(unite, Qte, taille) };
        }

        /// <summary>
        /// Lit le modèle de l'article No_CritMod et rend ses lignes dans chaque magasin du bon
        /// (No_Magasin : un seul), créées si elles manquent ; sa disponibilité est lue aussi.
        /// </summary>
        public List<Ligne> LoadLigneCritmod(ContexteMetier Contexte, long No_CritMod, long? No_Magasin, bool Creation)
        {
            _MetierModele = MetierModele.LoadFromCritMod(Contexte, No_CritMod);
            _MetierDisponibilite = MetierDisponibilite.Load(Contexte, No_CritMod);
            List<Ligne> lignes = new List<Ligne>();
            foreach (long magasin in Magasins().Where(m => !No_Magasin.HasValue || m == No_Magasin.Value).ToList())
            {
                List<Ligne> existantes = GetLignes(magasin, No_CritMod, null);
                if (existantes.Count > 0)
                    lignes.AddRange(existantes);
                else if (Creation)
                    lignes.Add(AddLigne(magasin, No_CritMod));
            }
            return lignes;
        }

        /// <summary>
        /// Date de livraison prévue des lignes : toutes avec Force, sinon celles qui n'en ont pas.
        /// </summary>
        public void SetAllDatePre(DateTime DatePre, bool Force)
        {
            foreach (Ligne l in _Lignes)
                if (Force || !l.Date_Liv.HasValue)
                    l.Date_Liv = DatePre.Date;
        }

        /// <summary>Total des prix d'achat (quantité × PA) de toutes les lignes.</summary>
        public decimal GetFullPaHT()
        {
            return _Lignes.SelectMany(l => l.GetDetails()).Sum(d => d.Qte * d.PA);
        }

        /// <summary>Total des prix de vente (quantité × PV TTC) de toutes les lignes.</summary>
        public decimal GetFullPv()
        {
            return _Lignes.SelectMany(l => l.GetDetails()).Sum(d => d.Qte * d.PV);
        }

        /// <summary>
        /// Lit le modèle No_Modele et rend les lignes de ses articles hors quarantaine dans chaque
        /// magasin du bon (No_Magasin : un seul), créées si elles manquent (Creation) ; la vie des
        /// produits est lue sur la période Suivi (DateRef).
        /// </summary>
        public List<Ligne> LoadLigneModeleSansQuarantaine(ContexteMetier Contexte, long No_Modele, long? No_Magasin, bool Creation, MetierModele.ModeleSuivi Suivi, DateTime DateRef)
        {
            _MetierModele = MetierModele.LoadFromModele(Contexte, No_Modele);
            _MetierDisponibilite = new MetierDisponibilite();
            List<Ligne> lignes = new List<Ligne>();
            foreach (MetierModele.CritMod c in _MetierModele.GetCritMods())
            {
                if (!c.No_CritMod.HasValue || c.Quarantaine == TypeQuarantaine.Quarantaine)
                    continue;
                foreach (long magasin in Magasins().Where(m => !No_Magasin.HasValue || m == No_Magasin.Value).ToList())
                {
                    List<Ligne> existantes = GetLignes(magasin, c.No_CritMod.Value, null);
                    if (existantes.Count > 0)
                        lignes.AddRange(existantes);
                    else if (Creation)
                        lignes.Add(AddLigne(magasin, c.No_CritMod.Value));
                }
            }
            ReLoadVieProduit(Contexte, Suivi, DateRef);
            return lignes;
        }

        /// <summary>
        /// Enregistre les lignes saisies, puis repart de lignes neuves pour les mêmes articles et
        /// magasins (une autre date de livraison, une autre saisie).
        /// </summary>
        public void ForceSauveNewAllLigne(ContexteMetier Contexte)
        {
            Sauvegarde(Contexte, false);
            List<Ligne> ecrites = _Lignes.Where(l => l.No_Ligne.HasValue && l.No_CritMod.HasValue).ToList();
            foreach (Ligne l in ecrites)
            {
                _Lignes.Remove(l);
                Ligne n = AddLigne(l.No_Magasin, l.No_CritMod.Value);
                n.Date_Liv = l.Date_Liv;
            }
        }

        /// <summary>Même enregistrement que ForceSauveNewAllLigne (la date suivante se saisit ensuite).</summary>
        public void SauveAutreDate(ContexteMetier Contexte)
        {
            ForceSauveNewAllLigne(Contexte);
        }
    }
}
