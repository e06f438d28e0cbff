using System;
using System.Windows.Forms;
using GestionBase.ClassWrite;
using GestionVteBis.Reservation;
using RepCommon;

namespace Ventes
{
    public partial class OVentes
    {
        /// <summary>
        /// Fermeture de la liste des réservations (F5) : une réservation ou une commande choisie est
        /// liée au débit (une seule fois) avec un acompte ou un retrait d'acompte si son total n'est
        /// pas nul, et son client devient celui du débit si aucun n'est chargé
        /// (ContexteReservation.ListeReservationFermee de OVentes.Contextes).
        /// </summary>
        private void _ReservationFermee(ListeReservation lr)
        {
            if (lr.DialogResult != DialogResult.OK || _DebitEncours == null) return;
            if (lr.TypeCommande != TypeCdeClient.Reservation && lr.TypeCommande != TypeCdeClient.Negoce) return;
            string noCommande = lr.No_Si_EntCdeCli;
            decimal total = lr.MontantTotal;
            string noMembre = lr.No_MembreRet;
            if (total != 0)
            {
                GestionVente.GenerationAcompteResevation gar = new GestionVente.GenerationAcompteResevation();
                gar.ApresParentReactive += delegate
                {
                    if (gar.DialogResult != DialogResult.OK) return;
                    // The template is cloned so that the payment types held in InfoVente are not
                    // modified. Negative amount, rounded to the unit.
                    TReglement reglement = (TReglement)(gar.Acompte ? InfoVente.ReglementAC : InfoVente.ReglementAR).Clone();
                    TModReg modReg = new TModReg();
                    modReg.SetReglement(reglement);
                    modReg.SetSi_EntCdeCli(noCommande);
                    modReg.Rg = -Math.Round(total * gar.P100 / 100m);
                    _DebitEncours.ModRegs.Add(modReg);
                    _FenetreVente.ListReglement.SelectReference = modReg;
                    _FenetreVente.ListReglement.ActiveFocus = false;
                    AfficheDebit(_DebitEncours);
                };
                gar.ShowOwned(_FenetreVente.GetForm());
            }
            bool dejaLiee = false;
            foreach (TLigVteCdeCli ligne in _DebitEncours.LigVteCdeClis)
            {
                if (noCommande == ligne.No_Si_EntCdeCli)
                {
                    dejaLiee = true;
                    break;
                }
            }
            if (!dejaLiee)
            {
                TLigVteCdeCli lien = new TLigVteCdeCli();
                lien.No_Si_EntCdeCli = noCommande;
                lien.No_LigVte = _DebitEncours.No_Interne;
                _DebitEncours.LigVteCdeClis.Add(lien);
            }
            _FenetreVente.ControlRecherche.Focus();
            if ((InfoVente.Membre == null || !InfoVente.Membre.ReadOk()) && noMembre != "") ChangeClient(noMembre);
        }
    }
}
