/*
 * Holds one sale line (ligvte) with its payment lines (ModRegs), detail lines (DetVtes), vouchers
 * and loyalty-card state, and turns it into a batch of replication instructions. CreateOnLigVte
 * and CreateOnEntVte read the line, attach emitted vouchers to payments, reorder the payments and
 * store a clone in LigVteAvant; later calculations and the write compare against that snapshot.
 * ListeControleCarte sets each detail's OptionCarte, TypeMC and MontantCadeaux. CalculTotalCarte,
 * CalCulCarte and Calcule_Remise_Article then read those values to compute card counters, points
 * and discount payments. InstructionWrite regroups details, spreads discounts, reverses the
 * snapshot when ModificationDebit is set, and adds card, voucher and XML log instructions. Deleted
 * details and payments are kept in two log lists that feed every log message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using System.Collections;
using RepGestionBase.Replication;
using RepCommon;

using torbeZo;
using Filters;
using RepGestionSQL;
using RepGestionBase.Utilitaire.MessageLog;
using RepGestionBase.Utilitaire;
using GestionBase.ClassRead;
using TemplateObjet.ParamsControl;
using TemplateObjet;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Write-side sale line. Most setters only raise _Modifier when the value really changes, so
    /// reassigning an equal value leaves the line unmodified. CodePostal and ModificationDebit do
    /// not touch _Modifier.
    /// </summary>
    public class TLigVte : TClassWrite
    {
        #region Declarations

        /// <summary>
        /// Internal number of the line. It stays empty until SetNoReturns fills it. SetCarte checks
        /// it to decide whether the debit is being modified.
        /// </summary>
        internal string _I_No_LigVte = "";
        internal string _C_No_EntVte = "";
        internal string _C_No_Vendeur = "";
        /// <summary>
        /// Starts at "%nil%", the same marker that No_Carte and SetCarte store when there is no
        /// card. An empty string is never stored through those paths.
        /// </summary>
        internal string _C_No_Carte = "%nil%";
        internal string _C_Libelle = "";
        internal string _C_N_Debit = "";
        /// <summary>
        /// Bit field behind three properties: bit 1 is DebitEnAttente, bit 2 is Annulation and bit
        /// 4 is VenteInternet. _AnnulationDebit writes its current value back to the ligvte row.
        /// </summary>
        internal Int32 _C_Flag = 0;
        /// <summary>
        /// Raw integer of the OpMaj value exposed by MAJ. It is kept as an int so the equality test
        /// in the setter compares integers.
        /// </summary>
        internal int _C_MAJ;
        internal string _C_Code_Postal = "%nil%";

        #region Classe associee

        internal TModRegs _ModRegs = new TModRegs();

        internal TDetVtes _DetVtes = new TDetVtes();

        internal TLigVteCdeClis _LigVteCdeClis = new TLigVteCdeClis();

        /// <summary>
        /// Holds the floating points of the card. N_Point and GetNPointP add its Point to
        /// _C_N_Point, and SetNPoint chooses which of the two receives a new point total.
        /// </summary>
        [NonWrited]
        internal TCartePointFlottant _CartePointFlottant = new TCartePointFlottant();

        /// <summary>
        /// InstructionWrite links the instruction of each bon in this collection to the line's own
        /// instruction, so each bon needs its Instruction set before the write.
        /// </summary>
        [NonReaded]
        internal TBons _Bons = new TBons();
        #endregion


        #region Classes utilisées en Lecture
        /// <summary>
        /// Replaced as a whole by SetVendeur. InstructionWrite and LogAt read its Code_Vendeur for
        /// the log message.
        /// </summary>
        [NonWrited]
        internal LVendeur _Vendeur = new LVendeur();

        /// <summary>
        /// Replaced by SetCarte. The Create methods pass it to LCartes.AddPointFlottant after
        /// loading.
        /// </summary>
        [NonWrited]
        internal LCarte _Carte = new LCarte();
        #endregion

        #endregion

        /// <summary>
        /// When true and the line's instruction is an InstructionUpdate, InstructionWrite removes
        /// any "maj" field from that update before returning.
        /// </summary>
        public bool NoMAj = true;

        /// <summary>
        /// Both are set only by the public constructor. InstructionWrite copies _InfoEntete onto
        /// the snapshot before reversing it.
        /// </summary>
        TOptionMaj _OptionMaj = null;
        TInfoEntete _InfoEntete = null;
        /// <summary>
        /// Becomes true as soon as SuppressionDetVte or SuppressionReglement has logged a removal.
        /// This class only ever appends to those two lists.
        /// </summary>
        public bool IsLigSupp { get { return _ListSuppRegLog.Count != 0 || _ListSuppDetLog.Count != 0; } }
        #region Autre donnees

        /// <summary>
        /// Recomputed by InstructionWrite before the base write, and cleared by _AnnulationDebit on
        /// the snapshot.
        /// </summary>
        internal bool _C_MajCarte = false;
        #region Points/Passages/Articles/Vente
        /// <summary>
        /// These counters are the changes this line brings to the card, not the card totals.
        /// InstMajCarte receives them as they are, _AnnulationDebit sends them negated, and
        /// CalCulCarte subtracts the snapshot's values from the card figures.
        /// </summary>
        internal int _C_N_Point = 0;
        internal int _C_N_Passage = 0;
        internal int _C_N_Article = 0;
        internal decimal _C_Vente = 0;
        internal decimal _C_MontantCadeaux = 0;

        /// <summary>
        /// Cleared on each fidelity calculation. It receives Fide.MessageTicket when the Message
        /// advantage applies.
        /// </summary>
        public String Message = "";
        /// <summary>
        /// Gift points from the reached tier: PointCadeaux[Palier] times the repeat count.
        /// CompteurAZero resets it to 0.
        /// </summary>
        public Int32 FPoint = 0;

        /// <summary>
        /// While true, CalCulCarte does not create or adjust the discount payment, although
        /// ListCadeaux still records the amount.
        /// </summary>
        public bool Cadeaux = false;
        /// <summary>
        /// Keyed by the gift amount's ToString(). CalCulCarte removes the entry with an empty
        /// No_Article before adding the new amount, so the key must not already exist for
        /// Dictionary.Add.
        /// </summary>
        public Dictionary<string, TInfoCadeaux> ListCadeaux = new Dictionary<string, TInfoCadeaux>();
        /// <summary>
        /// Setting this to false makes CalCulCarte cancel every card bonus instead of computing
        /// one.
        /// </summary>
        public bool CarteActive = true;
        private bool _Promo = false;
        /// <summary>
        /// Written only by ControlRemise: true when a discount is clamped to a debit amount of zero
        /// or less, false when the discount passes unchanged.
        /// </summary>
        public bool FlagReset = false;



        public TLigVteCdeClis LigVteCdeClis { get { return _LigVteCdeClis; } }
        #endregion
        #endregion
        /// <summary>
        /// Clone taken at the end of each Create method. It is the reference for the reversal of a
        /// modified debit, for removing earlier contributions in CalCulCarte, and for the
        /// internal-card value differences.
        /// </summary>
        [NonReaded]
        [NonWrited]
        TLigVte _LigVteAvant = null;
        public TLigVte LigVteAvant { get { return _LigVteAvant; } }

        /// <summary>
        /// When true, InstructionWrite reverses the snapshot before writing, and ReturnCalCulBonus
        /// lets bonuses be recalculated on a saved line.
        /// </summary>
        bool _ModificationDebit = false;

        /// <summary>
        /// Derived by AddGroupeEdit from the details; nothing in this class sets it directly.
        /// </summary>
        private byte _GroupeEdit = 0;

        public TOptionMaj OptionMaj { get { return _OptionMaj; } }
        public TInfoEntete InfoEntete { get { return _InfoEntete; } }        
        /// <summary>
        /// Setting Promo pushes the same value to every detail. Calcule_Remise_Article reads _Promo
        /// to decide whether RemiseAuto is added back on top of the spread discount.
        /// </summary>
        public bool Promo
        {
            get { return _Promo; }

            set
            {
                _Promo = value;
                foreach (TDetVte detvte in _DetVtes)
                {
                    detvte.Promo = value;                    
                }
            }
        }
        
        #region Enveloppe pour installés
        /// <summary>
        /// Only marks the line modified when the value actually changes, like the counter
        /// properties below.
        /// </summary>
        public bool MajCarte
        {
            get { return _C_MajCarte; }
            set
            {
                if (_C_MajCarte != value)
                {
                    _C_MajCarte = value;
                    _Modifier = true;                    
                }
            }
        }
        /// <summary>
        /// Card points net of points spent: _C_N_Point plus the floating points, minus PointCadeaux
        /// of each detail with VenteEnPoint. Example: 10 + 5 - 3 = 12 when one detail spends 3
        /// points. It has no setter; use SetNPoint, SetPoint or SetSubPoint.
        /// </summary>
        public int N_Point
        {
            get 
            {
                Int32 retirepoint = 0;
                foreach (TDetVte detvte in DetVtes)
                {
                    if (detvte.VenteEnPoint)
                        retirepoint += detvte.PointCadeaux;
                }

                return _C_N_Point + _CartePointFlottant.Point - retirepoint;
            }
        }

        /// <summary>
        /// Same sum as N_Point but without subtracting the points spent by details.
        /// </summary>
        public int GetNPointP()
        {
            return _C_N_Point + _CartePointFlottant.Point;
        }
        /// <summary>
        /// The counter setters below share one rule: store and raise _Modifier only when the new
        /// value differs. CompteurAZero and CalCulCarte rely on this, so zeroing counters that are
        /// already zero does not mark the line modified.
        /// </summary>
        public int N_Passage
        {
            get { return _C_N_Passage; }
            set 
            {
                if (_C_N_Passage != value)
                {
                    _C_N_Passage = value;
                    _Modifier = true;                    
                }
            }
        }
        public int N_Article
        {
            get { return _C_N_Article; }
            set 
            {
                if (_C_N_Article != value)
                {
                    _C_N_Article = value;
                    _Modifier = true;                    
                }
            }
        }
        public decimal Vente
        {
            get { return _C_Vente; }
            set
            {
                if (_C_Vente != value) 
                {
                    _C_Vente = value;
                    _Modifier = true;                    
                }
            }
        }
        public decimal MontantCadeaux
        {
            get { return _C_MontantCadeaux; }
            set 
            {
                if (_C_MontantCadeaux != value)
                {
                    _C_MontantCadeaux = value;
                    _Modifier = true;                    
                }
            }
        }
        #endregion
        #region Enveloppe pour Read Write
        #region MAJ Type Debit
        /// <summary>
        /// Mode degradé nécessaire en cas de modification de debit
        /// </summary>
        public bool ModificationDebit
        {
            // Setting true resets MAJ to None on every detail and on the line itself. Setting
            // false only stores the flag and restores nothing.
            get { return _ModificationDebit; }
            set 
            {
                _ModificationDebit = value;
                if (_ModificationDebit)
                {
                    foreach (TDetVte item in _DetVtes)
                    {
                        item.MAJ = OpMaj.None;
                    }
                    MAJ = OpMaj.None;
                }
            }
        }
        #endregion        
        /// <summary>
        /// Exposes _C_MAJ as OpMaj. The cast in both directions means any integer read from storage
        /// passes through unchecked.
        /// </summary>
        public OpMaj MAJ
        {
            get { return (OpMaj)_C_MAJ; }
            set
            {
                if (_C_MAJ != (int)value) 
                {
                    _C_MAJ = (int)value;
                    _Modifier = true;                    
                }
            }
        }
        /// <summary>
        /// Unlike the other setters, this one does not raise _Modifier, so changing only the postal
        /// code does not mark the line modified.
        /// </summary>
        public string CodePostal
        {
            get { return _C_Code_Postal; }
            set { _C_Code_Postal = value; }
        }        
        public TBons Bons { get { return _Bons; } }
        public LCarte Carte { get { return _Carte; } }
        public LVendeur Vendeur { get { return _Vendeur; } }

        /// <summary>
        /// Test si ce boolean est a 1 dans C_Flag
        /// </summary>
        public bool VenteInternet
        {
            // Bit 4 of _C_Flag. Example: a flag of 3 becomes 7 when set true and stays 3 when
            // cleared, and _Modifier changes only if the bit flips. Annulation and DebitEnAttente
            // follow the same pattern with bits 2 and 1.
            get { return (_C_Flag & 4) == 4; }
            set { if (value != ((_C_Flag & 4) == 4)) { if (value) { _C_Flag |= 4; } else { _C_Flag &= ~4; } _Modifier = true; } }
        }

        public bool Annulation
        {
            get { return (_C_Flag & 2) == 2; }
            set { if (value != ((_C_Flag & 2) == 2)) { if (value) { _C_Flag |= 2; } else { _C_Flag &= ~2; } _Modifier = true; } }
        }

        public bool DebitEnAttente
        {
            get { return (_C_Flag & 1) == 1; }
            set { if (value != ((_C_Flag & 1) == 1)) { if (value) { _C_Flag |= 1; } else { _C_Flag &= ~1; } _Modifier = true; } }
        }
        /// <summary>
        /// Contient le no interne de l'entete de la vente.
        /// </summary>
        public string No_EntVte
        {
            get { return _C_No_EntVte; }
            set { if (_C_No_EntVte != value) { _C_No_EntVte = value; _Modifier = true; } }
        }

        /// <summary>
        /// Contient le no interne du vendeur de la vente.
        /// </summary>
        public string No_Vendeur
        {
            get { return _C_No_Vendeur; }
            set { if (_C_No_Vendeur != value) { _C_No_Vendeur = value; _Modifier = true; } }
        }

        public string No_Carte
        {
            get { return _C_No_Carte; }
            // An empty string is turned into "%nil%" before the comparison, so clearing the card
            // number and setting "%nil%" behave the same.
            set { if (value == "") value = "%nil%"; if (_C_No_Carte != value) { _C_No_Carte = value; _Modifier = true; } }
        }

        public string Libelle
        {
            get { return _C_Libelle; }
            set { if (_C_Libelle != value) { _C_Libelle = value; _Modifier = true; } }
        }

        public string N_Debit
        {
            get { return _C_N_Debit; }
            set { if (_C_N_Debit != value) { _C_N_Debit = value; _Modifier = true; } }
        }

        public TModRegs ModRegs { get { return _ModRegs; } }
        public TDetVtes DetVtes { get { return _DetVtes; } }

        public byte GroupeEdit { get { return _GroupeEdit; } }

        /// <summary>
        /// Recomputes _GroupeEdit as one more than the highest GroupeEdit among details not marked
        /// PourSupprimer, or 0 when none remain. Example: kept groups 0 and 2 give 3. A maximum of
        /// 255 gives 0 after the byte cast under the default unchecked arithmetic.
        /// </summary>
        public void AddGroupeEdit()
        {
            int nbdetvte = 0;
            byte groupemax = 0;
            foreach (TDetVte detvte in DetVtes)
            {
                if (detvte.Quarantaine == TypeQuarantaine.PourSupprimer)
                    continue;

                nbdetvte++;
                if (groupemax < detvte.GroupeEdit)
                    groupemax = detvte.GroupeEdit;
            }
            if (nbdetvte == 0)
                _GroupeEdit = 0;
            else
                _GroupeEdit = (byte)(groupemax + 1);
        }
        #endregion

        #region Evenements

        /// <summary>
        /// Raised from this class: SuppTPEAlert when a payment with VerrouTPE is removed,
        /// RefrechDetail after a detail removal, RefrechReg after a payment removal, and
        /// RefrechHTML when CalCulCarte changes the points.
        /// </summary>
        public event EventHandler EvMessageSuppTPEAlert;
        public event EventHandler EvRefrechDetail;
        public event EventHandler EvRefrechReg;
        public event EventHandler EvRefrechHTML;
        /// <summary>
        /// Raised by CalCulCarte for the discount payment. When EvAddReglement has a subscriber,
        /// the new payment is not added to ModRegs here, so the handler has to add it.
        /// </summary>
        public event EventHandler<TEventArgsReglement> EvModificationReglement;
        public event EventHandler<TEventArgsReglement> EvAddReglement;
        /// <summary>
        /// Carries the payment concerned by EvModificationReglement or EvAddReglement.
        /// </summary>
        public class TEventArgsReglement : EventArgs
        {
            public TModReg Reglement = null;
            public TEventArgsReglement(TModReg Reglement)
            {
                this.Reglement = Reglement;
            }
        }
        #endregion

        #region Message Log

        /// <summary>
        /// Removal records built by SuppressionDetVte and SuppressionReglement before any value is
        /// zeroed, so they keep the amounts the removed lines had. Both InstructionWrite and LogAt
        /// copy them into SupMsgDetVtes and SupMsgRegs.
        /// </summary>
        List<MsgDebit.MsgDetVte> _ListSuppDetLog = new List<MsgDebit.MsgDetVte>();
        List<MsgDebit.MsgReg> _ListSuppRegLog = new List<MsgDebit.MsgReg>();
        #endregion



        /// <summary>
        /// Tri par valeur de remise descendant
        /// </summary>
        class sortMode : IComparer
        {
            #region IComparer Members
            /// <summary>
            /// Orders payments by Rg in descending order by negating the ascending comparison.
            /// Example: 5, 20, 10 become 20, 10, 5.
            /// </summary>
            public int Compare(object x, object y)
            {
                TModReg tx = (TModReg)x;
                TModReg ty = (TModReg)y;
                return -tx.Rg.CompareTo(ty.Rg);
            }
            #endregion
        }

        /// <summary>
        /// Kept private so callers must pass the header data and update options through the public
        /// constructor.
        /// </summary>
        private TLigVte()
        { 
        }

        /// <summary>
        /// Stores the header and options used by every later calculation and write. It sets the
        /// RIGHT join and registers an AutoCode pairing n_debit with no_entvte.
        /// </summary>
        public TLigVte(TInfoEntete InfoEntete, TOptionMaj OptionMaj)
        {
            _InfoEntete = InfoEntete;            
            _OptionMaj = OptionMaj;
            this.Jointure = "RIGHT";
            this._AutoCalCul = new RepGestionBase.Replication.AutoCode[] { new RepGestionBase.Replication.AutoCode("n_debit", "no_entvte", "", "") };

        }

        #region Creation

        /// <summary>
        /// Créer une Ligne De vente sur la base de son No_ligvte
        /// <param name="No_LigVte">No_Ligne De Vente</param>
        /// <param name="Source">Lecteur pour les informations</param>
        /// </summary>
        static public TLigVte CreateOnLigVte(string No_LigVte, string No_Pays, TInfoEntete InfoEntete, TOptionMaj OptionMaj, SQLDirectReader Source)
        {
            TLigVte o = new TLigVte(InfoEntete, OptionMaj);
            o.Traitment = Source;

            // The country and sale date for the tax groups are set before Read, so they are
            // already in place when the details and their reference data are loaded.
            o.DetVtes.DonneeDeRef.Sous_Famille.Groupe_Taxe.Pays_Ref = No_Pays;
            o.DetVtes.DonneeDeRef.Sous_Famille.Groupe_Taxe.Date_Ref = InfoEntete.Date_Vte;

            o.DetVtes.DonneeDeRef.Critmod.Modele.Groupe_Taxe.Pays_Ref = No_Pays;
            o.DetVtes.DonneeDeRef.Critmod.Modele.Groupe_Taxe.Date_Ref = InfoEntete.Date_Vte;

            // Single quotes are doubled to keep the value inside the SQL literal, for example a'b
            // becomes a''b. A null number formats as an empty string inside the quotes.
            string Filtre = string.Format("ligvte.no_ligvte = '{0}'", No_LigVte == null ? null : No_LigVte.Replace("'", "''"));

            // The steps are ordered: Read loads the payments, _LoadBonEmit needs those payment
            // numbers, and _ReCalculMaxCarteInterne adds each payment's Rg to its internal card
            // value.
            o.Read(Filtre);
            _LoadBonEmit(Filtre, o, Source);
            o._ReCalculMaxCarteInterne();

            // The CmptSolde payment, if any, is moved to the front before the descending sort on
            // Rg.
            TModReg modregav0 = o.ModRegs.RechercherReg(ComportementReglement.CmptSolde);
            if (modregav0 != null)
            {
                o.ModRegs.Remove(modregav0);
                o.ModRegs.Insert(0, modregav0);
            }

            o.ModRegs.Sort(new sortMode());

            // The card read with the line gets its floating points before the snapshot is taken.
            LCartes.AddPointFlottant(o.Carte, Source);

            // The clone is taken last, so LigVteAvant includes the attached vouchers, the adjusted
            // card values and the sorted payments.
            o._LigVteAvant = (TLigVte)o.Clone();

            return o;
        }

        /// <summary>
        /// Créer une Ligne De vente sur la base de son No_entvte, No_debit
        /// <param name="No_EntVte">No_EntVte</param>
        /// <param name="N_Debit">No Debit</param>
        /// <param name="No_Pays">No_Pays</param>
        /// <param name="Source">Lecteur pour les informations</param>
        /// </summary>
        static public TLigVte CreateOnEntVte(string No_EntVte, Int64 N_Debit, string No_Pays, TInfoEntete InfoEntete, TOptionMaj OptionMaj, SQLDirectReader Source)
        {
            // Same steps as CreateOnLigVte, with the line selected by header number and debit
            // number instead of line number.
            TLigVte o = new TLigVte(InfoEntete,OptionMaj);
            o.Traitment = Source;

            o.DetVtes.DonneeDeRef.Sous_Famille.Groupe_Taxe.Pays_Ref = No_Pays;
            o.DetVtes.DonneeDeRef.Sous_Famille.Groupe_Taxe.Date_Ref = InfoEntete.Date_Vte;

            o.DetVtes.DonneeDeRef.Critmod.Modele.Groupe_Taxe.Pays_Ref = No_Pays;
            o.DetVtes.DonneeDeRef.Critmod.Modele.Groupe_Taxe.Date_Ref = InfoEntete.Date_Vte;

            // N_Debit is an Int64, so it is formatted directly; only the header number needs its
            // quotes doubled.
            string Filtre = string.Format("ligvte.no_entvte = '{0}' and ligvte.n_debit = '{1}'", No_EntVte == null ? null : No_EntVte.Replace("'", "''"), N_Debit);

            o.Read(Filtre);
            _LoadBonEmit(Filtre, o, Source);
            o._ReCalculMaxCarteInterne();
            TModReg modregav0 = o.ModRegs.RechercherReg(ComportementReglement.CmptSolde);
            if (modregav0 != null)
            {
                o.ModRegs.Remove(modregav0);
                o.ModRegs.Insert(0, modregav0);
            }
            o.ModRegs.Sort(new sortMode());
            LCartes.AddPointFlottant(o.Carte, Source);

            o._LigVteAvant = (TLigVte)o.Clone();


            return o;
        }

        /// <summary>
        /// Attaches emitted vouchers to the payments that created them. Nothing is queried when
        /// there are no payments. Payments without a matching voucher keep their current _BonEmit.
        /// </summary>
        static void _LoadBonEmit(string Filtre, TLigVte LigVte, SQLDirectReader Source)
        {
            List<string> listino = new List<string>();
            foreach (TModReg modreg in LigVte.ModRegs)
            {
                listino.Add(modreg.No_Interne);
            }
            if (listino.Count > 0)
            {
                TBons bons = TBons.CreateOnModReg(listino, Source);

                Dictionary<string, TBon> dicbon = new Dictionary<string, TBon>();
                // When several vouchers share one No_ModReg, the first one returned is kept and
                // the others are ignored.
                foreach (TBon bon in bons)
                {
                    if (!dicbon.ContainsKey(bon.No_ModReg))
                    {
                        dicbon.Add(bon.No_ModReg, bon);
                    }
                }
                foreach (TModReg modreg in LigVte.ModRegs)
                {
                    if (dicbon.ContainsKey(modreg.No_Interne))
                    {
                        modreg._BonEmit = dicbon[modreg.No_Interne];
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// The seller object is always replaced, but No_Vendeur and _Modifier change only when the
        /// internal number differs. Vendeur must not be null, because its No_Interne is read right
        /// away.
        /// </summary>
        public void SetVendeur(LVendeur Vendeur)
        {
            _Vendeur = Vendeur;
            if (No_Vendeur != _Vendeur.No_Interne)
            {
                No_Vendeur = _Vendeur.No_Interne;
                _Modifier = true;
            }
        }
        /// <summary>
        /// Takes the line number that NoReturns gives for "ligvte". Once it is set, SetCarte treats
        /// any card change as a debit modification.
        /// </summary>
        public void SetNoReturns(NoReturns NoReturns)
        {
            _I_No_LigVte = NoReturns.ReturnNo_Interne("ligvte");
        }
        /// <summary>
        /// A card that is null or not read stores "%nil%". When the line already has a number,
        /// changing the card switches ModificationDebit on, which resets MAJ on the line and its
        /// details.
        /// </summary>
        public void SetCarte(LCarte Carte)
        {
            _Carte = Carte;
            if (Carte != null && Carte.ReadOk())
            {
                if (_C_No_Carte != Carte.No_Interne)
                {
                    _C_No_Carte = Carte.No_Interne;
                    _Modifier = true;
                }
            }
            else
            {
                if (_C_No_Carte != "%nil%")
                {
                    _C_No_Carte = "%nil%";
                    _Modifier = true;
                }
            }
            if (_I_No_LigVte != "")
                ModificationDebit = true;
        }
        #region Calcul remise carte
        /// <summary>
        /// Splits the discount found among the payments over the details, then adds the card gift
        /// amounts. RechercherRemise gets true only when RBRemise is on and DateRef is not after
        /// the sale date. The card amount cadeauxmc is subtracted from that discount first, so the
        /// card part is not counted twice when it is added per detail later.
        /// </summary>
        public void Calcule_Remise_Article(int Round, LCarte Carte)
        {            
            decimal remise = ModRegs.RechercherRemise(OptionMaj.RBRemise && OptionMaj.DateRef.Date <= InfoEntete.Date_Vte.Date);
            decimal cadeauxmc = 0;

            bool remisecarte = false;
            if (Carte != null && Carte.ReadOk())
            {
                foreach (TDetVte item in DetVtes)
                {
                    if (item.Quarantaine == TypeQuarantaine.PourSupprimer)
                        continue;

                    // A detail counts for the card only when it is marked Oui and either the card
                    // is not SansSolde or the detail is not a sale or promotion item.
                    if (item.OptionCarte == TDetVte.TOptionCarte.Oui && (!Carte.TypeCarte.OptionCarte.SansSolde || !item.IsSoldeOrPromo))
                    {
                        if (Carte.TypeCarte.OptionCarte.ActionCarte != TypeCarte.Remboursement)
                        {
                            // For non-refund cards, TypeMC -1 means a fixed gift amount per unit
                            // (QT_Vte × MontantCadeaux). Other values index a card selector that
                            // is either a fixed value per unit or a percentage of PVT. Example: 2
                            // units at 1.50 add 3.00.
                            remisecarte |= item.MontantCadeaux != 0;
                            if (item.TypeMC == -1)
                            {
                                cadeauxmc += item.QT_Vte * item.MontantCadeaux;
                            }
                            else
                            {
                                TSelecteur sel = Carte.TypeCarte.Selecteurs[item.TypeMC];
                                switch (sel.Type)
                                {
                                    case TypeSelecteur.Valeurfix:
                                        cadeauxmc += item.QT_Vte * sel.Donnee;
                                        break;

                                    case TypeSelecteur.Pourcentage:
                                        cadeauxmc += sel.GetArrondi.Round(item.PVT * sel.Donnee / 100, Round);
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // For refund cards, the whole PVT of each eligible detail is gathered;
                            // the P_Rem percentage is applied to the total just below.
                            remisecarte = true;
                            cadeauxmc += item.PVT;
                        }
                    }
                }

                // Whenever some card amount was found, the P_Rem percentage of the card is applied
                // to the total and rounded by the card option. Example: 200 at 5 percent gives 10.
                if (remisecarte)
                {
                    cadeauxmc = Carte.TypeCarte.OptionCarte.Arrondi.Round(cadeauxmc * Carte.P_Rem / 100, Round);
                }
            }
            remise -= cadeauxmc;
            // With nothing left to spread, every detail's Remise and RemiseAuto are cleared,
            // including details marked for deletion.
            if (remise == 0)
            {
                foreach (TDetVte item in DetVtes)
                {
                    item.RemiseAuto = 0;
                    item.Remise = 0;                    
                }
            }
            else
            {
                // Details marked for deletion or with a PVT of 0 are cleared and take no share.
                // The others are listed with their PVT and RemiseAuto summed.
                decimal PVT = 0, RemiseAuto = 0;
                List<TDetVte> ListDetvte = new List<TDetVte>();
                foreach (TDetVte item in DetVtes)
                {
                    if (item.Quarantaine == TypeQuarantaine.PourSupprimer || item.PVT == 0)
                    {
                        item.RemiseAuto = 0;
                        item.Remise = 0;
                    }
                    else
                    {
                        PVT += item.PVT;
                        RemiseAuto += item.RemiseAuto;
                        ListDetvte.Add(item);
                    }
                }
                // The automatic discounts already on the details are taken out, so only the rest
                // is spread pro rata to PVT.
                remise -= RemiseAuto;

                // If the kept PVTs add up to zero, for example 50 and -50, the ratio is 0 and the
                // last detail takes the whole remainder.
                decimal pourcent; if (PVT != 0) pourcent = remise / PVT; else pourcent = 0;

                decimal montantdp = 0;

                foreach (TDetVte detvte in ListDetvte)
                {
                    // Every detail but the last gets its rounded share, and the last gets the
                    // remainder, so the shares always add up to the discount. Example: 10 over
                    // PVTs of 30 and 70 gives 3.00 and 7.00. RemiseAuto is then added back unless
                    // Promo is set.
                    if (detvte != ListDetvte[ListDetvte.Count - 1])
                    {
                        detvte.Remise = System.Math.Round(detvte.PVT * pourcent, Round);
                        montantdp += detvte.Remise;

                        if (!_Promo)
                            detvte.Remise += detvte.RemiseAuto;
                    }
                    else
                    {
                        detvte.Remise = remise - montantdp;
                        if (!_Promo)
                            detvte.Remise += detvte.RemiseAuto;
                    }
                }
            }
            // Adds the card amounts on top of the spread discount, using the same eligibility rule
            // as the first pass.
            if (remisecarte)
            {
                List<TDetVte> ListDetvte = new List<TDetVte>();
                foreach (TDetVte item in DetVtes)
                {
                    if (item.Quarantaine == TypeQuarantaine.PourSupprimer || item.OptionCarte != TDetVte.TOptionCarte.Oui || Carte.TypeCarte.OptionCarte.SansSolde && item.IsSoldeOrPromo)
                    {
                        continue;
                    }
                    ListDetvte.Add(item);
                }
                // Non-refund cards add each detail's own gift amount again. Here a fixed selector
                // value is rounded per detail.
                if (Carte.TypeCarte.OptionCarte.ActionCarte != TypeCarte.Remboursement)
                {
                    foreach (TDetVte item in ListDetvte)
                    {
                        if (item.TypeMC == -1)
                        {
                            item.Remise += item.QT_Vte * item.MontantCadeaux;
                        }
                        else
                        {
                            TSelecteur sel = Carte.TypeCarte.Selecteurs[item.TypeMC];
                            switch (sel.Type)
                            {
                                case TypeSelecteur.Valeurfix:
                                    item.Remise += System.Math.Round(item.QT_Vte * sel.Donnee, Round);
                                    break;

                                case TypeSelecteur.Pourcentage:
                                    item.Remise += sel.GetArrondi.Round(item.PVT * sel.Donnee / 100, Round);
                                    break;
                            }
                        }
                    }     
                }
                else
                {
                    // Refund cards share cadeauxmc by P_Rem on each PVT, and the last eligible
                    // detail takes the remainder, so the total added equals cadeauxmc exactly.
                    decimal montantdp = 0;
                    foreach (TDetVte detvte in ListDetvte)
                    {
                        if (detvte != ListDetvte[ListDetvte.Count - 1])
                        {
                            decimal val = System.Math.Round(detvte.PVT * Carte.P_Rem / 100, Round);
                            detvte.Remise += val;
                            montantdp += val;
                        }
                        else
                        {
                            detvte.Remise += cadeauxmc - montantdp;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Permet de gérer les calculs de points de manière linaire plutot qu'exponentielle
        /// </summary>
        public void SetSubPoint(int Point)
        {
            // Subtracts from the stored points only; the floating points are not touched.
            _C_N_Point -= Point;
        }

        /// <summary>
        /// Permet de gérer les calculs de points de manière linaire plutot qu'exponentielle
        /// </summary>
        public void SetPoint(int Point)
        {
            // Overwrites the stored points only. Any floating points stay as they are, so N_Point
            // can still be higher than Point.
            this._C_N_Point = Point;
        }

        /// <summary>
        /// Zero clears both stored and floating points. A positive value goes to the floating
        /// points when the card's TPoint option has PointFlottant, otherwise to the stored points.
        /// A negative value changes nothing. A read card must carry a TPoint option, because the
        /// cast result is used without a null check.
        /// </summary>
        public void SetNPoint(int Point, LCarte Carte)
        {
            if (Point == 0)
            {
                _C_N_Point = 0;
                _CartePointFlottant.Point = 0;
            }
            else if (Point > 0)
            {
                if (Carte != null && Carte.ReadOk())
                {
                    TPoint tp = Carte.TypeCarte.OptionCarte as TPoint;
                    if (tp.PointFlottant) 
                    {
                        _CartePointFlottant.Point = Point;
                        _C_N_Point = 0;
                    }
                    else
                    {
                        _C_N_Point = Point;
                        _CartePointFlottant.Point = 0;
                    }
                }
                else 
                {
                    // Without a read card, the value is stored directly and the floating points
                    // keep their value.
                    _C_N_Point = Point;
                }
            }

        }

        #region Instruction Write
        /// <summary>
        /// Builds the whole instruction batch. Order matters: details are regrouped before
        /// discounts are spread, MajCarte is decided before the base write, and the base
        /// instructions are added after the internal-card updates. The log instruction is created
        /// first so later steps can link to it, and it is filled and added only near the end.
        /// </summary>
        public override Instructions InstructionWrite()
        {
            AutoClean();
            ReGroupement();
            // The rounding digits come from OptionMaj.TailleDecimal, and the card used is the one
            // set on this line.
            Calcule_Remise_Article(OptionMaj.TailleDecimal, Carte);

            Instructions Inst = new Instructions();            

            // For a modified debit, the snapshot is reversed first, with the current header copied
            // onto it so its card checks and counters use the current store and date.
            if (_ModificationDebit == true)
            {
                LigVteAvant._InfoEntete = InfoEntete;
                Inst.Add(LigVteAvant._AnnulationDebit());
                #region Mise a jout lien fiche client
                // Rewrites the member on every bon tied to this line or to one of its payments. It
                // uses "%nil%" when the card or its member is not read.
                string No_Membre = "";
                if (Carte != null && Carte.ReadOk() && Carte.Membre != null && Carte.Membre.ReadOk())
                {
                    No_Membre = Carte.Membre.No_Membre;
                }
                else
                {
                    No_Membre = "%nil%";
                }
                
                InstructionUpdateWithCondition inst;
                string Querie = @"no_ligvte = '{0}' OR no_modreg IN(SELECT no_modreg FROM modreg WHERE no_ligvte = '{0}')";

                inst = new InstructionUpdateWithCondition("bon", new Field[] { new Field("no_membre", No_Membre) }, Querie, new Field("no_ligvte", No_Interne));
                inst.Erreur = false;
                Inst.Add(inst);

                
                #region Suppression BonEmis

                // Emitted vouchers are quarantined unless their payment mixes the listed voucher
                // bits without NonModifiable. Payments matching none of the listed combinations,
                // including those with none of these bits, always lose their voucher. _SupBonEmis
                // also detaches it from the payment.
                foreach (TModReg modreg in _ModRegs)
                {
                    if (modreg.BonEmit != null && modreg.BonEmit.No_Interne != "")
                    {
                        switch (modreg.Reglement.ComportementReglement & (ComportementReglement.CmptBonAchat | ComportementReglement.CmptBonEmit | ComportementReglement.CmptBonEmitCDEcheance | ComportementReglement.CmptBonEmitCumul | ComportementReglement.CmptBonEmitEcart))
                        {
                            case ComportementReglement.CmptBonEmitEcart | ComportementReglement.CmptBonAchat:
                            case ComportementReglement.CmptBonEmitEcart | ComportementReglement.CmptBonEmitCumul | ComportementReglement.CmptBonAchat:
                            case ComportementReglement.CmptBonEmit | ComportementReglement.CmptBonAchat:
                            case ComportementReglement.CmptBonEmit | ComportementReglement.CmptBonEmitEcart:
                            case ComportementReglement.CmptBonEmit | ComportementReglement.CmptBonEmitEcart | ComportementReglement.CmptBonAchat:
                                #region Condition de Suppression du Bon
                                if ((modreg.Reglement.ComportementReglement & ComportementReglement.NonModifiable) == ComportementReglement.NonModifiable) 
                                {
                                    _SupBonEmis(Inst, modreg);
                                }
                                #endregion
                                break;
                            default:
                                _SupBonEmis(Inst, modreg);
                                break;
                        } 
                    }
                }
                #endregion

                #endregion
            }

            // The log row is typed as a debit and stamped with the current UTC time.
            InstInsToLog Inst_Log = new InstInsToLog(InfoEntete.Date_Vte, InfoEntete.No_Magasin, InfoEntete.Caisse, TypeLogApplicatif.Debit, new Field("Datetime", StringSQL.FormatSQLDateTime(DateTime.UtcNow)), new Field("type", ((int)LogType.Debit).ToString()), new Field("TypeMessage", ((int)TypeMessage.Debit).ToString()));

            #region Creation Message Log

            // The removal lists are copied as they stand now; they are never cleared here, so a
            // second write logs the same removals again.
            MsgDebit logdebit = new MsgDebit();
            logdebit.No_Profil = InfoEntete.No_Profil;
            logdebit.SupMsgDetVtes.AddRange(_ListSuppDetLog);
            logdebit.SupMsgRegs.AddRange(_ListSuppRegLog);

            logdebit.ModificationDebit = _ModificationDebit;
            if (Carte != null && Carte.ReadOk())
            {
                logdebit.Nom = Carte.Membre.Nom;
                logdebit.Prenom = Carte.Membre.Prenom;
                if (Carte.CodeCartes.Count > 0)
                    logdebit.Code = Carte.CodeCartes[0].Code.Code;
            }

            // An empty N_Debit is skipped, and a value that does not convert leaves the logged
            // debit number at its default.
            try
            {
                if (N_Debit != "")
                    logdebit.N_Debit = Convert.ToInt64(N_Debit);
            }
            catch { 
            }
            logdebit.Caissier = Vendeur.Code_Vendeur;
            logdebit.Code_Magasin = InfoEntete.Code_Magasin;
            logdebit.DebitEnAttente = DebitEnAttente;
            logdebit.Annulation = this.Annulation;

            // Details of a pending or cancelled debit never get automatic updates. Every detail
            // takes the Negatif option, and only kept details are logged.
            foreach (TDetVte detvte in _DetVtes)
            {
                if (DebitEnAttente|| Annulation)
                {
                    detvte.MajAuto = false;
                }
                else
                {
                    detvte.MajAuto = OptionMaj.MajAuto;
                }
                detvte.Negatif = OptionMaj.Negatif;

                if (detvte.Quarantaine == TypeQuarantaine.AConserver)
                {                                                            
                    logdebit.MsgDetVtes.Add(_MessageLogDetVte(detvte));
                }
            }
            
            #endregion
            // MajCarte is true only for a read and valid card on a normal debit. It is false under
            // SansRemise when the RechercherRemiseCaisse amount is non-zero, so no points build up
            // on that debit.
            decimal nMontantTR = this._ModRegs.RechercherRemiseCaisse();
            if (Carte != null && Carte.ReadOk() && DebitEnAttente == false && Annulation == false)
            {
                if (Carte.IsValide(InfoEntete.No_Magasin, InfoEntete.Date_Vte))
                {
                    if (Carte.TypeCarte.OptionCarte.SansRemise && nMontantTR != 0)
                    {
                        // On sauve pour pas que le debit cumul des points
                        MajCarte = false;
                    }
                    else
                    {
                        MajCarte = true;
                    }
                }
                else
                    MajCarte = false;
            }
            else
                MajCarte = false;

            
            // Built here so that this line's Instruction exists for the links below, but added to
            // the batch only after the internal-card updates.
            Instructions instinsert = base.InstructionWrite();

            foreach (TDetVte item in DetVtes)
            {
                // A detail carrying its own card object adds its payment's Rg to the value, writes
                // the card and links that write to the payment's instruction.
                if (item._Cp_Carte != null)
                {
                    item._Cp_Carte.Valeur += item.DonneeCarteInterne.ModReg.Rg;
                    Inst.Add(item._Cp_Carte.InstructionWrite());
                    item._Cp_Carte.Instruction.Liens.Add(item.DonneeCarteInterne.ModReg.Instruction.IdInsttruction);
                }
                else if (item.DonneeCarteInterne != null && item.DonneeCarteInterne.No_CP_Carte != "")
                {
                    Fields fields = new Fields();
                    fields.Add(new Field("vendue", true));                                        
                    // The value written is RecalculValeur of the amount at the sale date plus the
                    // payment's Rg. The member and validity date fall back to "%nil%" when they
                    // are empty or have no date.
                    decimal val = TCP_Carte.RecalculValeur(item.DonneeCarteInterne.Montant, item.DonneeCarteInterne.Option, InfoEntete.Date_Vte) + item.DonneeCarteInterne.ModReg.Rg;
                    fields.Add(new Field("valeur", val));
                    
                    fields.Add(new Field("date_depart", item.DonneeCarteInterne.DateDeb));
                    fields.Add(new Field("code", item.DonneeCarteInterne.MotDePasse));

                    if (item.DonneeCarteInterne.No_Membre != "")
                        fields.Add(new Field("no_membre", item.DonneeCarteInterne.No_Membre));
                    else
                        fields.Add(new Field("no_membre", "%nil%"));

                    DateTime dt = TCP_Carte.DateValidite(item.DonneeCarteInterne.Option, InfoEntete.Date_Vte);
                    if (dt > DateTime.MinValue)
                        fields.Add(new Field("date_validite", dt));
                    else
                        fields.Add(new Field("date_validite", "%nil%"));
                    

                    // MAJUpdate is turned off on this update, as on the other cp_carte updates
                    // below.
                    RepGestionBase.Replication.InstructionUpdate instUpd = new RepGestionBase.Replication.InstructionUpdate("cp_carte", fields, item.DonneeCarteInterne.No_CP_Carte);
                    instUpd.MAJUpdate = false;                    
                    Inst.Add(instUpd);
                }
            }
            #region MAJ des cartes internes
            // Only payments with a read internal card whose masked voucher behaviour equals
            // CmptCarte are handled here.
            foreach (TModReg modreg in ModRegs)
            {
                if (modreg.CP_Carte != null && modreg.CP_Carte.ReadOk() && (modreg.Reglement.ComportementReglement & (ComportementReglement.CmptBonAchat | ComportementReglement.CmptBonEmit | ComportementReglement.CmptBonEmitCDEcheance | ComportementReglement.CmptBonEmitCumul | ComportementReglement.CmptBonEmitEcart)) == ComportementReglement.CmptCarte)
                {
                    torbeZo.OptionCP opcarte = modreg.CP_Carte.CP_Param.OptionCarte;

                    // Rechargeable cards are unlocked on every write. Because && binds tighter
                    // than ||, the value is reset to 0 either when a dated card has expired and
                    // ResetMontantSiRechercheDatePerime is set, or when it is locked.
                    if (opcarte.Rechargeable)
                    {

                        Fields fields = new Fields();

                        fields.Add(new Field("verrou", false));


                        if (modreg.CP_Carte.Date_Validite != DateTime.MinValue && modreg.CP_Carte.Date_Validite < InfoEntete.Date_Vte && opcarte.ResetMontantSiRechercheDatePerime || modreg.CP_Carte.Verrou)
                        {
                            fields.Add(new Field("valeur", 0));
                        }

                        // The validity date is recomputed when RecalculValidite is set or the
                        // card's date has passed; an empty result is written as "%nil%".
                        if (opcarte.RecalculValidite || modreg.CP_Carte.Date_Validite != DateTime.MinValue && modreg.CP_Carte.Date_Validite < InfoEntete.Date_Vte)
                        {
                            DateTime dt = TCP_Carte.DateValidite(opcarte, InfoEntete.Date_Vte);
                            if (dt > DateTime.MinValue)
                                fields.Add(new Field("date_validite", dt));
                            else
                                fields.Add(new Field("date_validite", "%nil%"));
                        }

                        InstructionUpdate instUpd = new InstructionUpdate("cp_carte", fields, modreg.CP_Carte.No_Interne);
                        instUpd.MAJUpdate = false;
                        Inst.Add(instUpd);

                        // The InstMaj carries only the change: the recomputed value for the
                        // current Rg minus the same value for the payment with that number in the
                        // snapshot. A new payment is not compared. No InstMaj is sent when the
                        // difference is 0.
                        decimal valmodreg = TCP_Carte.RecalculValeur(-modreg.Rg, opcarte, InfoEntete.Date_Vte) + modreg.Rg;

                        if (modreg.ReadOk())
                        {
                            if (LigVteAvant != null)
                            {
                                foreach (TModReg item in LigVteAvant.ModRegs)
                                {
                                    if (item.No_Interne == modreg.No_Interne)
                                    {
                                        valmodreg -= TCP_Carte.RecalculValeur(-item.Rg, opcarte, InfoEntete.Date_Vte) + item.Rg;
                                        break;
                                    }
                                }
                            }
                        }
                        if (valmodreg != 0)
                            Inst.Add(new InstMaj("cp_carte", modreg.CP_Carte.No_Interne, false, new Field("valeur", valmodreg)));
                    }
                    else
                    {
                        // Non-rechargeable cards get only the value difference, and only for
                        // payments that were already read.
                        if (modreg.ReadOk())
                        {
                            decimal valmodreg = TCP_Carte.RecalculValeur(-modreg.Rg, opcarte, InfoEntete.Date_Vte) + modreg.Rg;
                            if (LigVteAvant != null)
                            {
                                foreach (TModReg item in LigVteAvant.ModRegs)
                                {
                                    if (item.No_Interne == modreg.No_Interne)
                                    {
                                        valmodreg -= TCP_Carte.RecalculValeur(-item.Rg, opcarte, InfoEntete.Date_Vte) + item.Rg;
                                        break;
                                    }
                                }
                            }
                            if (valmodreg != 0)
                                Inst.Add(new InstMaj("cp_carte", modreg.CP_Carte.No_Interne, false, new Field("valeur", valmodreg)));
                        }
                    }
                }
            }
            #endregion
            Inst.Add(instinsert);

            // Links need this line's instruction; when it is missing, the log, the maj removal and
            // the bon links are all skipped.
            if (Instruction != null)
            {
                Inst_Log.Liens.Add(Instruction.IdInsttruction);
                if (NoMAj)
                {
                    if (Instruction is InstructionUpdate)
                    {
                        InstructionUpdate ur = (InstructionUpdate)Instruction;
                        Field maj = ur.Fields.ReturnObject("maj");
                        if (maj != null)
                        {
                            ur.Fields.Remove(maj);
                        }
                    }
                }

                foreach (TBon bs in _Bons)
                {
                    Instruction.Liens.Add(bs.Instruction.IdInsttruction);
                }
            }

            #region ajout des modreg
            // Kept payments are logged, and the log is linked to the instruction that creates
            // their emitted voucher code, when there is one.
            foreach (TModReg modreg in _ModRegs)
            {
                if (modreg.Quarantaine == TypeQuarantaine.AConserver)
                {
                    if (modreg.BonEmit != null)
                    {
                        if (modreg.BonEmit.Code.Instruction != null)
                            Inst_Log.Liens.Add(modreg.BonEmit.Code.Instruction.IdInsttruction);
                    }
                    logdebit.MsgRegs.Add(this._MessageLogModReg(modreg));
                }
            }
            #endregion

            #region calcul modification
            // Totals count only kept details. Any detail with an InsMaj instruction is linked to
            // the log, kept or not.
            decimal totalvente = 0;
            int totalqte = 0;

            foreach (TDetVte item in _DetVtes)
            {
                if (item.Quarantaine == TypeQuarantaine.AConserver)
                {
                    totalvente += item.PVT;
                    totalqte += item.QT_Vte;
                }
                if (item.InsMaj != null)
                    Inst_Log.Liens.Add(item.InsMaj.IdInsttruction);
            }
            #endregion

            #region MAJ carte
            // The card update runs only for a read card on a debit that is neither pending nor
            // cancelled.
            bool isper = false;
            if (Carte != null && Carte.ReadOk() && DebitEnAttente == false && Annulation == false)
            {

                if (Carte.IsValide(InfoEntete.No_Magasin, InfoEntete.Date_Vte))
                {

                    // Under SansRemise with a non-zero RechercherRemiseCaisse amount, every
                    // counter is zeroed instead of being sent. The base instruction was already
                    // built, so these zeros only change the object in memory.
                    if (Carte.TypeCarte.OptionCarte.SansRemise && nMontantTR != 0)
                    {
                        SetNPoint(0, null);
                        N_Passage = 0;
                        N_Article = 0;
                        Vente = 0;
                        MontantCadeaux = 0;
                        MajCarte = false;
                    }
                    else
                    {
                        // One passage is counted for each debit, together with the kept quantity
                        // and amount. The point delta comes from _C_N_Point alone; floating points
                        // are written separately below.
                        InstMajCarte instmaj = new InstMajCarte(Carte.No_Interne);
                        instmaj.TotalArticle = totalqte;
                        instmaj.TotalPassage = 1;
                        instmaj.TotalVente = totalvente;
                        instmaj.N_Point = _C_N_Point;
                        instmaj.N_Passage = N_Passage;
                        instmaj.N_Article = N_Article;
                        instmaj.Vente = Vente;
                        instmaj.MontantCadeaux = MontantCadeaux;
                        instmaj.Date_Vte = InfoEntete.Date_Vte;
                        #region Point Flottant
                        // When the card option is TPoint, the floating-point record is updated if
                        // it was read. Otherwise it is inserted under this line's instruction when
                        // non-zero, which requires Instruction to be set.
                        TPoint tpoint = Carte.TypeCarte.OptionCarte as TPoint;
                        if (tpoint != null) //Point Flottant
                        {
                            instmaj.PointFlottant = tpoint.PointFlottant;
                            instmaj.NMoisPointFlottant = tpoint.NMoisPointFlottant;
                            Instruction inspfl = null;
                            isper = true;

                            if (_CartePointFlottant.ReadOk())
                            {


                                inspfl = new InsUpdateMagic("cartepointflottant",
                                    new Field[] { new Field("point", _CartePointFlottant.Point) },
                                    _CartePointFlottant.No_Interne);
                                Inst.Add(inspfl);
                            }
                            else
                            {
                                if (_CartePointFlottant.Point != 0)
                                {
                                    inspfl = new InsInsertMagic("cartepointflottant",
                                        new Field("point", _CartePointFlottant.Point),
                                        new Field("no_carte", Carte.No_Interne),
                                        new Field("datecreation", InfoEntete.Date_Vte));

                                    Instruction.Instructions.Add(inspfl);
                                }
                            }
                        }
                        #endregion

                        // EnJour cards always extend validity by NbJour. EnDate and DateFix cards
                        // change it only when AutoModifValidite is on and the card is Reset.
                        if (Carte.TypeCarte.OptionCarte.Validite == Validite.EnJour)
                        {
                            instmaj.ModifDateValidite = true;
                            instmaj.NBJour = Carte.TypeCarte.OptionCarte.NbJour;
                            instmaj.IsDateFix = false;
                            instmaj.Reset = Carte.Reset;
                        }
                        else if (Carte.TypeCarte.OptionCarte.Validite == Validite.EnDate && Carte.TypeCarte.OptionCarte.AutoModifValidite && Carte.Reset)
                        {
                            instmaj.ModifDateValidite = true;
                            instmaj.IsDateFix = true;
                            instmaj.DateFix = Carte.Date_Validite;
                            instmaj.Reset = true;
                        }
                        else if (Carte.TypeCarte.OptionCarte.Validite == Validite.DateFix && Carte.TypeCarte.OptionCarte.AutoModifValidite && Carte.Reset)
                        {
                            instmaj.ModifDateValidite = true;
                            instmaj.NBJour = Carte.TypeCarte.OptionCarte.NbJour;
                            instmaj.IsDateFix = false;
                            instmaj.DateFix = Carte.Date_Validite;
                            instmaj.Reset = Carte.Reset;
                        }

                        Inst.Add(instmaj);
                    }
                }
                // Automatic client updates are nested under this line's instruction when it
                // exists, otherwise added to the batch. Either way the log is linked to them. This
                // runs for any read card on a normal debit, even an invalid one.
                if (OptionMaj.MajAuto == true)
                {
                    InstMajClient majcl = new InstMajClient(No_Interne);

                    if (Instruction != null)
                    {
                        Instruction.Instructions.Add(majcl);
                    }
                    else
                    {
                        Inst.Add(majcl);
                    }
                    Inst_Log.Liens.Add(majcl.IdInsttruction);
                }                
            }
            #endregion

            

            // When no TPoint branch ran, an existing floating-point record is set back to 0.
            if (!isper)
            {
                if (_CartePointFlottant.ReadOk())
                {
                    Inst.Add(new InsUpdateMagic("cartepointflottant", new Field[] { new Field("point", 0) }, _CartePointFlottant.No_Interne));
                }
            }

            // Serialized only now, after every detail, payment and removal has been added to the
            // message.
            Inst_Log.Fields.Add(new Field("message", (new MsgSerialliseur(logdebit)).ToXml()));

            Inst.Add(Inst_Log);

            // For normal debits, each kept payment with a read return voucher writes that voucher
            // and adds an InstMajBon linked to the log.
            if (DebitEnAttente == false && Annulation == false)
            {
                foreach (TModReg modreg in _ModRegs)
                {
                    if (modreg.Quarantaine == TypeQuarantaine.AConserver)
                    {
                        #region Mise a Jouts d'un bon d'achat
                        if (modreg._BonRetour != null && modreg._BonRetour.ReadOk())
                        {
                            Inst.Add(modreg._BonRetour.InstructionWrite());
                            #region MAJ du bon du bon
                            InstMajBon majbon = new InstMajBon(modreg._BonRetour.No_Interne);
                            Inst.Add(majbon);
                            Inst_Log.Liens.Add(majbon.IdInsttruction);
                            #endregion
                        }
                        #endregion
                    }
                }
            }
            

            return Inst;
        }

     


        /// <summary>
        /// Marks every bon of the payment PourSupprimer and detaches the voucher from the payment
        /// in memory, so later log entries for that payment carry no voucher.
        /// </summary>
        void _SupBonEmis( Instructions inst, TModReg modreg )
        {
            InstructionUpdateWithCondition instUpd;
            instUpd = new InstructionUpdateWithCondition("bon",
                new Field[] { new Field("quarantaine", (int)TypeQuarantaine.PourSupprimer) },
                "no_modreg = '{0}'", new Field("no_modreg", modreg.No_Interne)
            );
            instUpd.Erreur = false;

            inst.Add(instUpd);

            modreg._BonEmit = null;

        }

        /// <summary>
        /// Run on the snapshot to undo what the previous save sent. Only details whose MAJ is
        /// Annulation and that are kept are reversed: their maj is reset, their article quantities
        /// are decreased and their purchase rows are quarantined.
        /// </summary>
        Instructions _AnnulationDebit()
        {
            int totalqte = 0;
            decimal totalvente = 0;
            #region ajout des détails
            Instructions Inst = new Instructions();
            foreach (TDetVte item in DetVtes)
            {
                if (item.MAJ == OpMaj.Annulation && item.Quarantaine == TypeQuarantaine.AConserver)
                {
                    totalqte += item.QT_Vte;
                    totalvente += item.PVT;
                    item.MAJ = OpMaj.None;
                    // Article rows are updated only when the detail has a real article number, not
                    // empty or "%nil%". The qvs counter is decreased too for sale or promotion
                    // items.
                    if (item.No_Article != null && item.No_Article != "" && item.No_Article != "%nil%")
                    {
                        InstructionUpdateWithCondition instUpd;
                        instUpd = new InstructionUpdateWithCondition("detvte",
                            new Field("maj", 0),
                            new Field("no_detvte", item.No_Interne)
                        );
                        instUpd.MAJUpdate = false;
                        instUpd.Erreur = false;

                        Inst.Add(instUpd);


                        Fields fields = new Fields();

                        fields.Add(new Field("qvt", -item.QT_Vte));

                        if (item.IsSoldeOrPromo)
                        {
                            fields.Add(new Field("qvs", -item.QT_Vte));
                        }

                        

                        InstMajArticle majarticle = new InstMajArticle(item.No_Article, false, fields.ToArray());
                        Inst.Add(majarticle);
                    }
                    // Purchase rows are quarantined whenever the card has a member object, even if
                    // the card is not read.
                    if (Carte != null && Carte.Membre != null)
                    {
                        InstructionUpdateWithCondition instUpd;
                        instUpd = new InstructionUpdateWithCondition("achats",
                            new Field[] { new Field("quarantaine", (int)TypeQuarantaine.PourSupprimer) }, "no_detvte = '{0}'", new Field("no_detvte", item.No_Interne)
                        );
                        instUpd.Erreur = false;
                        instUpd.MAJUpdate = false;

                        Inst.Add(instUpd);                        
                    }
                }
            }
            #endregion
            #region Passage de la carte
            // The card is reversed only if the snapshot had MajCarte set, which means the earlier
            // save sent a card update.
            if (Carte != null && Carte.ReadOk() && DebitEnAttente == false && MajCarte && Annulation == false)
            {
                if (Carte.IsValide(InfoEntete.No_Magasin, InfoEntete.Date_Vte))
                {

                    decimal Montant = _ModRegs.RechercherRemiseCaisse();
                    if (Carte.TypeCarte.OptionCarte.SansRemise && Montant != 0)
                    {
                        SetNPoint(0, null);
                        N_Passage = 0;
                        N_Article = 0;
                        Vente = 0;
                        MontantCadeaux = 0;
                    }
                    else
                    {
                        // Every figure is negated, including one passage, so the card loses
                        // exactly what the earlier InstMajCarte added. Totals come only from the
                        // reversed details, while the counters cover the whole line.
                        InstMajCarte instmaj = new InstMajCarte(Carte.No_Interne);
                        instmaj.TotalArticle = -totalqte;
                        instmaj.TotalPassage = -1;
                        instmaj.TotalVente = -totalvente;
                        instmaj.N_Point = -_C_N_Point;
                        instmaj.N_Passage = -N_Passage;
                        instmaj.N_Article = -N_Article;

                        instmaj.Vente = -Vente;
                        instmaj.MontantCadeaux = -MontantCadeaux;
                        instmaj.Date_Vte = InfoEntete.Date_Vte;
                        TPoint tpoint = Carte.TypeCarte.OptionCarte as TPoint;
                        if (tpoint != null) //Point Flottant
                        {
                            instmaj.PointFlottant = tpoint.PointFlottant;
                            instmaj.NMoisPointFlottant = tpoint.NMoisPointFlottant;
                        }

                        // The floating-point record is reset to 0 instead of negated. For EnJour
                        // cards, validity is recomputed without this line.
                        if (_CartePointFlottant.ReadOk())
                        {
                            Inst.Add(new InsUpdateMagic("cartepointflottant", new Field[] { new Field("point", 0) }, _CartePointFlottant.No_Interne));
                        }

                        if (Carte.TypeCarte.OptionCarte.Validite == Validite.EnJour)
                        {
                            instmaj.ModifDateValidite = true;
                            instmaj.NBJour = Carte.TypeCarte.OptionCarte.NbJour;
                            instmaj.No_LigVteExcud = No_Interne;
                            instmaj.IsDateFix = false;
                            instmaj.Reset = false;
                        }
                        Inst.Add(instmaj);

                    }
                }
            #region Passage en informaiton de compte
                // Account rows of every payment are quarantined, kept or not, whenever the card
                // has a member.
                if (Carte.Membre != null)
                {
                    foreach (TModReg modreg in ModRegs)
                    {
                        InstructionUpdateWithCondition instUpd;
                        instUpd = new InstructionUpdateWithCondition("compte",
                            new Field[] { new Field("quarantaine", (int)TypeQuarantaine.PourSupprimer) }, "no_modreg = '{0}'", new Field("no_modreg", modreg.No_Interne)
                        );
                        instUpd.MAJUpdate = false;
                        instUpd.Erreur = false;

                        Inst.Add(instUpd);
                    }
                }
            #endregion
            }
            #endregion

            // The snapshot and its ligvte row go back to OpMaj.None, and the row keeps the current
            // flag bits.
            this.MAJ = OpMaj.None;            
            this.MajCarte = false;


            InstructionUpdateWithCondition instUpd1;
            instUpd1 = new InstructionUpdateWithCondition("ligvte",
                new Field("maj", (int)OpMaj.None),
                new Field("flag",this._C_Flag),
                new Field("no_ligvte", No_Interne)                                
            );
            instUpd1.Erreur = false;
            instUpd1.MAJUpdate = false;
            Inst.Add(instUpd1);

            return Inst;
        }
        #endregion
        /// <summary>
        /// Le calcul à faire est géré la dans la lignevente car c'est la seul a avoir une liste de detail
        /// </summary>
        public void CalCulCarte(LCarte Carte, string No_Magasin, DateTime Date_Vte, TReglement ReglementRF, int Rd)
        {            
            #region Carte Valide Test
            // A null or invalid card cancels every bonus, in the else branch at the end.
            if (Carte != null && Carte.IsValide(No_Magasin, Date_Vte))
            #endregion
            {
                #region Supression des calculs passer si modification de debit
                // Starts from the card's totals and removes what the snapshot contributed when it
                // used the same card, so re-editing a saved debit does not count it twice.
                // Example: 12 articles on the card minus 3 from the snapshot leaves 9.
                int n_article = Carte.N_Article;
                decimal vente = Carte.Vente;
                int npass = Carte.N_Passage;
                int npoint = Carte.GetNPoint(Date_Vte, null);
                decimal mc = Carte.Montant_Cadeaux;

                if (LigVteAvant != null && LigVteAvant.Carte.ReadOk() && LigVteAvant.Carte.No_Interne == Carte.No_Interne)
                {
                    n_article -= this.LigVteAvant._C_N_Article;
                    vente -= this.LigVteAvant._C_Vente;
                    npass -= this.LigVteAvant._C_N_Passage;
                    npoint -= this.LigVteAvant._C_N_Point;
                    mc -= this.LigVteAvant._C_MontantCadeaux;
                }
                #endregion

                #region Calcul Des Remises
                TTypeCarte typecarte = Carte.TypeCarte;
                // Bonuses are cancelled under SansRemise with a non-zero RechercherRemiseCaisse
                // amount, or when CarteActive is false.
                if ((typecarte.OptionCarte.SansRemise && this.ModRegs.RechercherRemiseCaisse() != 0) ||
                    this.CarteActive == false
                    )
                {
                    this.AnnuleBonnusCarte();
                }
                else
                {
                    #region Montant / Qte(Passage)

                    // MontantDeb and QteDeb keep the current debit's own totals, while Montant and
                    // Qte are adjusted below with history and options.
                    decimal MontantDeb = 0;
                    int QteDeb = 0;
                    this.CalculTotalCarte(ref MontantDeb, ref QteDeb, typecarte);
                    decimal Montant = MontantDeb;
                    int Qte = QteDeb;

                    this.Message = "";


                    #endregion

                    switch (typecarte.OptionCarte.ActionCarte)
                    {
                        case TypeCarte.Fidelite:
                            #region MAJ en Cours
                            TFidelite Fide = (TFidelite)typecarte.OptionCarte;

                            // NoDebitEncours leaves the current debit out of the trigger, although
                            // MontantDeb and QteDeb are still used for the new counters.
                            if (Fide.NoDebitEncours)
                            {
                                Montant = 0;
                                Qte = 0;
                            }
                            // mtsts adds up the gift amounts of eligible details for
                            // RemisePndPromo. In this pass a fixed-value selector multiplies the
                            // net amount PVT - RemiseAuto by its value.
                            decimal mtsts = 0;
                            if (Fide.Avantage == Avantage.RemisePndPromo)
                            {
                                foreach (TDetVte detvte in DetVtes)
                                {
                                     if (detvte.Quarantaine == TypeQuarantaine.PourSupprimer)
                                        continue;

                                    if (detvte.OptionCarte != TDetVte.TOptionCarte.Oui)
                                        continue;

                                    if (detvte.TypeMC == -1)
                                    {
                                        mtsts += detvte.QT_Vte * detvte.MontantCadeaux;
                                    }
                                    else
                                    {
                                        TSelecteur sel = Carte.TypeCarte.Selecteurs[detvte.TypeMC];
                                        switch (sel.Type)
                                        {
                                            case TypeSelecteur.Valeurfix:
                                                mtsts += (detvte.PVT - detvte.RemiseAuto) * sel.Donnee;
                                                break;
                                            case TypeSelecteur.Pourcentage:
                                                mtsts += sel.GetArrondi.Round((detvte.PVT - detvte.RemiseAuto) * sel.Donnee / 100, Rd);
                                                break;
                                        }
                                    }
                                }
                            }
                            // Palier starts at -1, and that value means no tier applies. The
                            // trigger decides whether the card history is added: Article and
                            // Montant add it, while RemiseStatut and RemiseCarte use only this
                            // debit.
                            decimal SeuilDeclanche = 0;
                            int Palier = -1;

                            switch (Fide.Declancheur)
                            {
                                case Declancheur.Article:
                                    Qte = Qte + n_article;
                                    Palier = Fide.ReturnPalier(Qte);
                                    SeuilDeclanche = Qte;
                                    break;
                                case Declancheur.RemiseStatut:
                                    Palier = Fide.ReturnPalier(Qte);
                                    SeuilDeclanche = Qte;
                                    break;
                                case Declancheur.Montant:
                                    Montant = Montant + vente;
                                    Palier = Fide.ReturnPalier(Montant);
                                    SeuilDeclanche = Montant;
                                    break;
                                case Declancheur.RemiseCarte:
                                    Palier = Fide.ReturnPalier(Montant);
                                    SeuilDeclanche = Montant;
                                    break;
                                // Passages count earlier visits plus this one when it has positive
                                // quantity and amount and NoDebitEncours is off. Example: 4
                                // earlier visits give 5.
                                case Declancheur.Passage:
                                    int nb = npass;
                                    if (Qte > 0 && Montant > 0 && Fide.NoDebitEncours == false)
                                        nb++;
                                    Palier = Fide.ReturnPalier(nb);
                                    SeuilDeclanche = nb;
                                    break;
                                // An unknown trigger cancels bonuses and leaves Palier at -1, so
                                // the else branch below runs as well.
                                default:
                                    this.AnnuleBonnusCarte();
                                    break;
                            }

                            #region Remise
                            decimal mrem = 0;
                            decimal montantcadeausrecu = 0;
                            // A tier is applied only when ReturnCalCulBonus allows it, that is for
                            // a new line or a modified, pending or cancelled one.
                            if (Palier != -1 && this.ReturnCalCulBonus())
                            {
                                int _nombre = 1;

                                // On the last tier with Repeat, the reward is multiplied by how
                                // many whole thresholds the trigger value holds. Example:
                                // threshold 100 and value 350 give 3.
                                if (Palier == Fide.NbPalier - 1 && Fide.Repeat)
                                {
                                    #region N for euro
                                    if (Fide.Paliers[Palier] > 0)
                                    {
                                        _nombre = System.Convert.ToInt32(Math.Truncate(SeuilDeclanche / Fide.Paliers[Palier]));
                                    }
                                    #endregion
                                }

                                switch (Fide.Avantage)
                                {
                                    case Avantage.Montant:
                                        mrem = Convert.ToDecimal(Fide.ListMontant[Palier] * _nombre);
                                        break;

                                    // With CompteurStrict on an Article trigger, units are counted
                                    // one by one up to the threshold, and only the amount of the
                                    // counted units joins the history amount. Otherwise the
                                    // percentage applies to history plus the whole debit.
                                    case Avantage.RemisePnd:
                                        if (Fide.CompteurStrict && Fide.Declancheur == Declancheur.Article)
                                        {
                                            #region pour l'utilisation d'un  minimum d'article par passage
                                            switch (Fide.Declancheur)
                                            {
                                                case Declancheur.Article:
                                                    // Room left on the card, starting from the history
                                                    // count. CalculArticle stops adding units once the
                                                    // count passes threshold × _nombre.
                                                    int QteRestante = _nombre * Convert.ToInt32(Math.Truncate(Fide.Paliers[Palier]));
                                                    int Qtei = n_article;
                                                    foreach (TDetVte detvte in DetVtes)
                                                    {
                                                        if (detvte.Quarantaine == TypeQuarantaine.PourSupprimer)
                                                            continue;

                                                        if (detvte.OptionCarte != TDetVte.TOptionCarte.Oui && typecarte.OptionCarte.Filtre == true)
                                                            continue;

                                                        if (typecarte.OptionCarte.SansSolde)
                                                        {
                                                            if (!detvte.IsSoldeOrPromo)
                                                            {
                                                                if (this.CalculArticle(ref montantcadeausrecu, detvte, QteRestante, ref Qtei))
                                                                    break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (this.CalculArticle(ref montantcadeausrecu, detvte, QteRestante, ref Qtei))
                                                                break;
                                                        }
                                                    }
                                                    mrem = Fide.Arrondi.Round((vente + montantcadeausrecu) * Convert.ToDecimal(Fide.ListPourcentage[Palier]) / 100, Rd);
                                                    break;
                                            }
                                            #endregion
                                        }
                                        else
                                            mrem = Fide.Arrondi.Round((vente + MontantDeb) * Convert.ToDecimal(Fide.ListPourcentage[Palier]) / 100, Rd);
                                        break;
                                    // RemisePnd2 applies the tier percentage to the current debit
                                    // only. RemisePndPromo gives the stored gift amount plus this
                                    // debit's mtsts unless NoDebitEncours is set.
                                    case Avantage.RemisePnd2:
                                        mrem = Fide.Arrondi.Round(MontantDeb * Convert.ToDecimal(Fide.ListPourcentage[Palier]) / 100, Rd);
                                        break;

                                    case Avantage.Message:
                                        this.Message = Fide.MessageTicket;
                                        break;

                                    case Avantage.RemisePndPromo:
                                        mrem = mc + (Fide.NoDebitEncours?0:mtsts);
                                        break;
                                }
                                // Gift points scale with the repeat count, like the amounts.
                                if (Fide.Cadeau)
                                {
                                    this.FPoint = Convert.ToInt32(Fide.PointCadeaux[Palier] * _nombre);
                                }

                                // Without Reset, the counters keep what is left above the consumed
                                // threshold. Example for Article: QteDeb 5 with threshold 10 gives
                                // an N_Article delta of -5. The Montant trigger works the same way
                                // on amounts.
                                if (Fide.Reset == false)
                                {
                                    #region Nouvelle Valeur
                                    switch (Fide.Declancheur)
                                    {
                                        case Declancheur.Article:
                                            N_Article = Convert.ToInt32(Math.Truncate(QteDeb - Fide.Paliers[Palier] * _nombre));
                                            if (Fide.CompteurStrict)
                                                this.Vente = -vente + MontantDeb - montantcadeausrecu;
                                            else
                                                this.Vente = -vente;
                                            break;
                                        case Declancheur.Montant:
                                            N_Article = -n_article;
                                            this.Vente = MontantDeb - Fide.Paliers[Palier] * _nombre;
                                            break;
                                        case Declancheur.Passage:
                                            N_Article = -n_article;
                                            if (Fide.CompteurStrict)
                                            {
                                                if ((npass + 1) > Fide.Paliers[Palier] * _nombre)
                                                {
                                                    this.Vente = -vente + MontantDeb;
                                                }
                                                else
                                                    this.Vente = -vente;
                                            }
                                            else
                                                this.Vente = -vente;
                                            break;
                                        default:
                                            N_Article = -n_article;
                                            this.Vente = -vente;
                                            break;
                                    }
                                    #region Compteur Strict
                                    // CompteurStrict on a Passage trigger leaves 1 - threshold ×
                                    // _nombre passages. Otherwise the earlier passages are
                                    // cancelled, and the gift amount is always cancelled.
                                    if (Fide.CompteurStrict && Fide.Declancheur == Declancheur.Passage)
                                        this.N_Passage = Convert.ToInt32(Math.Truncate(1 - Fide.Paliers[Palier] * _nombre));
                                    else
                                        this.N_Passage = -npass;
                                    #endregion
                                    this.MontantCadeaux = -mc;
                                    #endregion
                                }
                                else
                                {
                                    #region Reset
                                    // With Reset, each delta is the negated card total, so the
                                    // card's counters are cleared.
                                    this.N_Article = -Carte.N_Article;
                                    this.N_Passage = -Carte.N_Passage;
                                    this.MontantCadeaux = -Carte.Montant_Cadeaux;
                                    this.Vente = -Carte.Vente;
                                    #endregion
                                }

                                #region Bon d'achat
                                bool supprimerReglement = true;

                                TInfoCadeaux cadeaux = null;
                                // Finds the gift entry without an article; if several match, the
                                // last one found is removed.
                                foreach (TInfoCadeaux item in ListCadeaux.Values)
                                {
                                    if (item.No_Article == "")
                                    {
                                        cadeaux = item;
                                    }
                                }
                                if (cadeaux != null)
                                    ListCadeaux.Remove(cadeaux.Montant.ToString());

                                if (mrem != 0)
                                {
                                    // The discount payment is handled only when gifts and cheques
                                    // are off and a reference payment type is given. Any existing
                                    // card or voucher payment found by RechercherRemise is reused;
                                    // otherwise a clone of ReglementRF is attached to this line.
                                    if (this.Cadeaux == false && Fide.Cheque == false && ReglementRF != null)
                                    {
                                        TModReg reg = this.ModRegs.RechercherRemise(ComportementReglement.CmptCarteFiid | ComportementReglement.CmptCadeaux | ComportementReglement.CmptBonAchat | ComportementReglement.CmptBonEmit | ComportementReglement.CmptBonEmitCumul);

                                        supprimerReglement = false;
                                        if (reg == null)
                                        {
                                            reg = new TModReg();
                                            reg.SetReglement((TReglement)ReglementRF.Clone());
                                            reg.No_LigVte = this.No_Interne;
                                            
                                            if (EvAddReglement != null)
                                                EvAddReglement(this, new TEventArgsReglement(reg));
                                            else
                                                this.ModRegs.Add(reg);
                                        }
                                        // Rg is updated only when it changed or the payment was
                                        // quarantined. ControlRemise clamps it to MontantDeb, and
                                        // a result of 0 lets the payment be removed below.
                                        if (mrem != reg.Rg || reg.Quarantaine == TypeQuarantaine.PourSupprimer)
                                        {
                                            reg.Rg = ControlRemise(mrem, MontantDeb);
                                            reg.Quarantaine = TypeQuarantaine.AConserver;
                                            if (reg.Rg == 0)
                                            {
                                                supprimerReglement = true;
                                            }
                                            if (EvModificationReglement != null)
                                                EvModificationReglement(this, new TEventArgsReglement(reg));
                                        }
                                    }

                                    // Records the gift amount as a single gift with no article and
                                    // no points.
                                    TInfoCadeaux newcadeaux = new TInfoCadeaux();
                                    newcadeaux.Montant = mrem;
                                    newcadeaux.Qte = 1;
                                    newcadeaux.Point = 0;

                                    ListCadeaux.Add(mrem.ToString(), newcadeaux);
                                }

                                // supprimerReglement stays true unless the discount payment above
                                // kept a non-zero value, so a card payment left over from an
                                // earlier calculation is removed.
                                if (supprimerReglement)
                                {
                                    TModReg reg = this.ModRegs.RechercherRemise(ComportementReglement.CmptCarteFiid | ComportementReglement.CmptCadeaux | ComportementReglement.CmptBonAchat | ComportementReglement.CmptBonEmit | ComportementReglement.CmptBonEmitCumul);
                                    if (reg != null && reg.Quarantaine == TypeQuarantaine.AConserver)
                                    {
                                        this.SuppressionReglement(reg);
                                    }
                                }

                                #endregion
                            }
                            else
                            {
                                // Without a tier, status-type triggers only cancel bonuses. Other
                                // triggers cancel, then record this debit as counters to add, with
                                // one passage only when both quantity and amount are positive.
                                switch (Fide.Declancheur)
                                {
                                    case Declancheur.Aucun:
                                    case Declancheur.RemiseCarte:
                                    case Declancheur.RemiseStatut:
                                    case Declancheur.Statut:
                                        this.AnnuleBonnusCarte(); ;
                                        break;
                                    default:
                                        #region Cadeaux Fide
                                        this.AnnuleBonnusCarte(); ;
                                        this.N_Article = QteDeb;
                                        this.Vente = MontantDeb;
                                        this.MontantCadeaux = mtsts;

                                        if (QteDeb > 0 && MontantDeb > 0)
                                            this.N_Passage = 1;
                                        else
                                            this.N_Passage = 0;
                                        break;
                                        #endregion
                                }
                            }
                            // Fidelity cards never carry points, so both stored and floating
                            // points are cleared after each calculation.
                            this.SetNPoint(0, null);
                            #endregion
                            #endregion

                            break;
                        case TypeCarte.Point:
                            #region MAJ en cours
                            #region initialisation
                            SeuilDeclanche = 0;
                            Palier = -1;
                            #endregion
                            #region TPoint Caluls De Base
                            TPoint PointCard = (TPoint)typecarte.OptionCarte;

                            // APoint is added to the amount unless NoDebitEncours is set, in which
                            // case the current debit is left out entirely.
                            if (PointCard.NoDebitEncours)
                            {
                                Montant = 0;
                                Qte = 0;
                            }
                            else
                                Montant += PointCard.APoint;

                            switch (PointCard.Declancheur)
                            {
                                case Declancheur.Article:
                                    Qte = Qte + n_article;
                                    // Tiers are looked up on absolute values, so a return reaches
                                    // the same tier as a sale of the same size.
                                    Palier = PointCard.ReturnPalier(Math.Abs(Qte));
                                    SeuilDeclanche = Qte;
                                    break;
                                case Declancheur.RemiseStatut:
                                    Palier = PointCard.ReturnPalier(Math.Abs(Qte));
                                    SeuilDeclanche = Qte;
                                    break;
                                case Declancheur.Montant:
                                    Montant = Montant + vente;
                                    Palier = PointCard.ReturnPalier(Math.Abs(Montant));
                                    SeuilDeclanche = Montant;
                                    break;
                                case Declancheur.RemiseCarte:
                                    Palier = PointCard.ReturnPalier(Math.Abs(Montant));
                                    SeuilDeclanche = Montant;
                                    break;
                                case Declancheur.Passage:
                                    int nb = npass;
                                    if (Qte > 0 && Montant > 0 && PointCard.NoDebitEncours == false)
                                        nb++;
                                    Palier = PointCard.ReturnPalier(nb);
                                    SeuilDeclanche = nb;
                                    break;
                                default:
                                    this.AnnuleBonnusCarte();
                                    break;
                            }

                            #endregion
                            #region Calcul Des Points
                            if (Palier != -1 && this.ReturnCalCulBonus())
                            {
                                int _nombre = 1;
                                // A negative trigger value makes the multiplier negative. On a
                                // repeated last tier, truncation keeps the sign: -250 over a
                                // threshold of 100 gives -2.
                                if (SeuilDeclanche < 0)
                                    _nombre = -1;
                                if (Palier == PointCard.NbPalier - 1 && PointCard.Repeat)
                                {
                                    #region N for euro
                                    if (PointCard.Paliers[Palier][0] > 0)
                                    {
                                        _nombre = System.Convert.ToInt32(Math.Truncate(SeuilDeclanche / PointCard.Paliers[Palier][0]));
                                    }
                                    #endregion
                                }

                                
                                Int32 Point = 0;
                                
                                    // Points are the tier's second value times the multiplier. The
                                    // first value of each tier is the threshold.
                                    Point = Convert.ToInt32(PointCard.Paliers[Palier][1] * _nombre);
                                
                                if (PointCard.Reset == false)
                                {
                                    #region Nouvelle Valeur
                                    switch (PointCard.Declancheur)
                                    {
                                        case Declancheur.Article:
                                            N_Article = Convert.ToInt32(Math.Truncate(QteDeb - PointCard.Paliers[Palier][0] * _nombre));
                                            Vente = -vente;
                                            break;
                                        case Declancheur.Montant:
                                            N_Article = -n_article;
                                            Vente = MontantDeb - PointCard.Paliers[Palier][0] * _nombre;
                                            break;
                                        default:
                                            N_Article = -n_article;
                                            Vente = -vente;
                                            break;
                                    }
                                        // Passages are always cancelled here; there is no
                                        // CompteurStrict case for point cards.
                                        this.N_Passage = -npass;
                                    MontantCadeaux = -mc;
                                    #endregion
                                }
                                else
                                {
                                    #region Reset
                                    this.N_Article = -Carte.N_Article;
                                    this.N_Passage = -Carte.N_Passage;
                                    this.MontantCadeaux = -Carte.Montant_Cadeaux;
                                    this.Vente = -Carte.Vente;
                                    #endregion
                                }
                                #region Application Point

                                // SetNPoint ignores negative values, so a negative Point leaves
                                // the stored points unchanged but still refreshes the display.
                                if (N_Point !=  Point)
                                {
                                    SetNPoint(Point, Carte);

                                    if (this.EvRefrechHTML != null)
                                        this.EvRefrechHTML(this, EventArgs.Empty);
                                }
                                
                                #endregion
                            }
                            else
                            {
                                // Without a tier, status-type triggers leave the counters
                                // unchanged; other triggers record this debit as counters to add.
                                switch (PointCard.Declancheur)
                                {
                                    case Declancheur.Aucun:
                                    case Declancheur.RemiseCarte:
                                    case Declancheur.RemiseStatut:
                                    case Declancheur.Statut:
                                        break;
                                    default:
                                        N_Article = QteDeb;
                                        Vente = MontantDeb;

                                        if (QteDeb > 0 && MontantDeb > 0)
                                            this.N_Passage = 1;
                                        else
                                            this.N_Passage = 0;
                                        break;
                                }
                            }
                            #endregion
                            #endregion
                            break;

                        case TypeCarte.Remboursement:
                            #region MAJ en cours de remboursement
                            // A saved line that is not being modified, pending or cancelled keeps
                            // its refund discount unchanged.
                            if (this.ReturnCalCulBonus() == false)
                                return;

                            TRemise remise = (TRemise)typecarte.OptionCarte;
                            TModReg reglement = this.ModRegs.RechercherRemise(ComportementReglement.CmptCarteFiid | ComportementReglement.CmptCadeaux | ComportementReglement.CmptBonAchat | ComportementReglement.CmptBonEmit | ComportementReglement.CmptBonEmitCumul);
                            // The refund is a percentage of the amount debited, keeping its sign.
                            // Example: -80 at 5 percent gives -4. ReglementRF must not be null
                            // when a payment has to be created.
                            if (Montant != 0)// il faut que la remise soit % montant débité et non la vente sinon elle sera bcp trop importante
                            {
                                if (reglement == null)
                                {
                                    reglement = new TModReg();
                                    reglement.SetReglement((TReglement)ReglementRF.Clone());
                                    reglement.No_LigVte = this.No_Interne;
                                    if (EvAddReglement != null)
                                        EvAddReglement(this, new TEventArgsReglement((TModReg)reglement));
                                    else
                                        this.ModRegs.Add(reglement);
                                }

                                decimal remisenouveau = 0;
                                if (Montant != 0)
                                    remisenouveau = remise.Arrondi.Round(Math.Abs(Montant) * Carte.P_Rem / 100, Rd) * (decimal)(Montant >= 0 ? 1 : -1);


                                // The payment is updated and reported only when its value changes
                                // or it was quarantined. A zero refund cancels bonuses, which
                                // removes that payment again.
                                if (remisenouveau != reglement.Rg || reglement.Quarantaine == TypeQuarantaine.PourSupprimer)
                                {
                                    reglement.Rg = remisenouveau;
                                    reglement.Quarantaine = TypeQuarantaine.AConserver;
                                    if (remisenouveau == 0)
                                    {
                                        this.AnnuleBonnusCarte();
                                    }
                                    if (EvModificationReglement != null)
                                        EvModificationReglement(this, new TEventArgsReglement(reglement));
                                }

                                // Refund cards keep no counters, so all of them are cleared after
                                // the payment is set.
                                this.CompteurAZero();
                            }
                            else
                            {
                                this.AnnuleBonnusCarte();
                            }
                            #endregion
                            break;
                    }
                }
                #endregion
            }
            else
            {
                #region CLear Calcul
                AnnuleBonnusCarte();
                #endregion
            }
        }


        /// <summary>
        /// Calcul le montant et la qté soumis à la carte
        /// </summary>
        /// <param name="MontantDeb">Montant sur le quel se calcul le cumul de bonus</param>
        /// <param name="QteDeb">Quantité sur la quelle se calcul le cumul de Bonus</param>
        /// <param name="TypeCarte">Carte contenant les critères</param>
        public void CalculTotalCarte(ref decimal MontantDeb, ref int QteDeb, TTypeCarte TypeCarte)
        {

            // Adds to the values passed in, so callers must start them at 0. Each kept detail adds
            // its net amount PVT - RemiseAuto and its quantity.
            foreach (TDetVte _detvte in this.DetVtes)
            {
                // Unmarked details are skipped only when the card filters. SansSolde also skips
                // sale and promotion items.
                if (_detvte.OptionCarte != TDetVte.TOptionCarte.Oui && TypeCarte.OptionCarte.Filtre == true) 
                    continue;

                if (_detvte.Quarantaine == TypeQuarantaine.PourSupprimer)
                    continue;

                if (TypeCarte.OptionCarte.SansSolde)
                {
                    if (!_detvte.IsSoldeOrPromo)
                    {
                        MontantDeb = MontantDeb + (_detvte.PVT - _detvte.RemiseAuto);
                        QteDeb = QteDeb + _detvte.QT_Vte;
                    }
                }
                else
                {
                    MontantDeb = MontantDeb + (_detvte.PVT - _detvte.RemiseAuto);
                    QteDeb = QteDeb + _detvte.QT_Vte;
                }
            }            
        }

        /// <summary>
        /// Clamps a discount to the debit amount. Examples: (30, 20) gives 20 with FlagReset
        /// unchanged, (-5, -2) gives -2 with FlagReset true, and (10, -5) gives 10 with FlagReset
        /// false.
        /// </summary>
        private decimal ControlRemise(decimal Rg, decimal MontantDebit)
        {
            if (Rg >= 0  && MontantDebit >= 0)
            {
                if (Rg > MontantDebit)
                {
                    if (MontantDebit <= 0)
                        FlagReset = true;

                    return MontantDebit;
                }
            }
            else if (Rg < MontantDebit)
            {
                if (MontantDebit <= 0)
                    FlagReset = true;
                return MontantDebit;
            }
            FlagReset = false;
            return Rg;
        }

        /// <summary>
        /// Adds the unit amount of each unit until the running count passes the limit, then returns
        /// true so the caller stops. Example: 3 units of 10 with a count of 8 and a limit of 10 add
        /// 20 and return true.
        /// </summary>
        private bool CalculArticle(ref decimal MontantDebArticle, TDetVte detvte, int qtepalierMax, ref int qtepalier)
        {
            for (int i = 0; i < Math.Abs(detvte.QT_Vte); i++)
            {
                if (detvte.QT_Vte == 0)
                    continue;

                // Steps by +1 for a sale and -1 for a return, so returns lower the count.
                qtepalier = qtepalier + (detvte.QT_Vte / Math.Abs(detvte.QT_Vte));
                if (qtepalier > qtepalierMax)
                    return true;

                MontantDebArticle = MontantDebArticle + (detvte.PVT - detvte.RemiseAuto) / Math.Abs(detvte.QT_Vte);
            }
            return false;
        }

        /// <summary>
        /// Indique si le calcul du bonus est autorisé
        /// </summary>
        public bool ReturnCalCulBonus()
        {
            // Bonuses are frozen only on a line that already has a number and is neither modified,
            // pending nor cancelled. New lines always recalculate.
            if (No_Interne != "" && ModificationDebit == false && DebitEnAttente == false && Annulation == false)
            {

                return false;
            }
            return true;
        }

        /// <summary>
        /// Supprime les bonuses carte
        /// </summary>
        public void AnnuleBonnusCarte()
        {
            // Does nothing on frozen lines. Otherwise it clears the counters and removes the kept
            // card or voucher payment.
            if (ReturnCalCulBonus())
            {
                this.CompteurAZero();
                TModReg modreg = this.ModRegs.RechercherRemise(ComportementReglement.CmptCarteFiid | ComportementReglement.CmptCadeaux | ComportementReglement.CmptBonAchat | ComportementReglement.CmptBonEmit | ComportementReglement.CmptBonEmitCumul);
                if (modreg != null && modreg.Quarantaine == TypeQuarantaine.AConserver)
                {
                    this.SuppressionReglement(modreg);
                }
            }
        }

        /// <summary>
        /// Clears the deltas, both point stores, the gift points and the gift list. Counter setters
        /// mark the line modified only if a value was non-zero.
        /// </summary>
        public void CompteurAZero()
        {
            N_Article = 0;
            N_Passage = 0;
            SetNPoint(0, null);
            MontantCadeaux = 0;

            Vente = 0;
            FPoint = 0;


            Cadeaux = false;
            this.ListCadeaux.Clear();
        }
        #region Remise par article
        /// <summary>
        /// Clears automatic discounts and the promotion flag on every detail and on the line,
        /// without marking anything modified.
        /// </summary>
        public void ResetRemiseAuto()
        {
            foreach (TDetVte detvte in _DetVtes)
            {
                detvte.RemiseAuto = 0;
                detvte.Promo = false;
            }
            _Promo = false;
        }

        #endregion


        /// <summary>
        /// Permet de supprimer un Modreg de la ligvte
        /// </summary>
        public void SuppressionReglement(TModReg ModReg)
        {
            // The alert is raised before anything else, and only when there is a subscriber.
            if (ModReg.VerrouTPE)
                if (this.EvMessageSuppTPEAlert != null)
                    this.EvMessageSuppTPEAlert(this, EventArgs.Empty);

            // Logged before zeroing, so the record keeps the original Rg.
            _ListSuppRegLog.Add(_MessageLogModReg(ModReg));


            // A payment already stored is kept but quarantined with zero values, so the write can
            // delete it. A new payment is simply taken out of the list.
            if (ModReg.ReadOk())
            {
                ModReg.Quarantaine = TypeQuarantaine.PourSupprimer;
                ModReg.Rg = 0;
                ModReg.ValeurDevise = 0;
            }
            else
            {
                ModRegs.Remove(ModReg);
            }
            // Removes the first kept detail whose card data points to this payment. The link is
            // cleared first so SuppressionDetVte does not remove the payment a second time.
            foreach (TDetVte detvte in DetVtes)
            {
                if (detvte.Quarantaine == TypeQuarantaine.PourSupprimer)
                    continue;

                if (detvte.DonneeCarteInterne == null)
                    continue;

                if (detvte.DonneeCarteInterne.ModReg == ModReg)
                {
                    detvte.DonneeCarteInterne = null;                    
                    SuppressionDetVte(detvte);
                    break;
                }
            }         

            if (EvRefrechReg != null)
                EvRefrechReg(this, EventArgs.Empty);
        }

        /// <summary>
        /// Permet de supprimer un detvte de la ligvte
        /// </summary>
        public void SuppressionDetVte(TDetVte DetVte)
        {
            // Logged before zeroing. Both branches zero the detail and mark it for deletion, but
            // only a detail that was never stored is taken out of the collection.
            _ListSuppDetLog.Add(_MessageLogDetVte(DetVte));

            if (DetVte.ReadOk())
            {
                DetVte.MAJ = OpMaj.Annulation;
                DetVte.NoMAJ = false;
                DetVte.Quarantaine = TypeQuarantaine.PourSupprimer;
                DetVte.QT_Vte = 0;
                DetVte.PVT = 0;
                DetVte.RemiseAuto = 0;
                DetVte.Remise = 0;
            }
            else
            {
                DetVte.MAJ = OpMaj.Annulation;
                DetVte.NoMAJ = false;
                DetVte.Quarantaine = TypeQuarantaine.PourSupprimer;
                DetVte.QT_Vte = 0;
                DetVte.PVT = 0;
                DetVte.RemiseAuto = 0;
                DetVte.Remise = 0;
                DetVtes.Remove(DetVte);
            }
            // A kept payment linked through the detail's card data is removed too. The detail is
            // already marked for deletion, so that payment's own search skips it.
            if (DetVte.DonneeCarteInterne != null && DetVte.DonneeCarteInterne.ModReg != null && DetVte.DonneeCarteInterne.ModReg.Quarantaine == TypeQuarantaine.AConserver)
            {
                this.SuppressionReglement((TModReg)DetVte.DonneeCarteInterne.ModReg);
            }

            if (EvRefrechDetail != null)
                EvRefrechDetail(this, EventArgs.Empty);

        }

        /// <summary>
        /// Adds the Rg of each kept payment to the value of its internal card. Every kept payment
        /// must have a non-null CP_Carte.
        /// </summary>
        void _ReCalculMaxCarteInterne()
        {
            foreach (TModReg reg in ModRegs)
            {
                if (reg.Quarantaine == TypeQuarantaine.PourSupprimer)
                    continue;
                if (reg.CP_Carte.ReadOk())
                {
                    reg.CP_Carte.Valeur += reg.Rg;
                }
            }
        }

        /// <summary>
        /// Builds the log entry of a payment. Emitted voucher details and their instruction id are
        /// included when present, and a return voucher is included only if it was read.
        /// </summary>
        MsgDebit.MsgReg _MessageLogModReg(TModReg ModReg)
        {
            MsgDebit.MsgReg msgreg = new MsgDebit.MsgReg();
            msgreg.Date_Dif = ModReg.Date_Dif;
            msgreg.Rg = ModReg.Rg;
            msgreg.ValeurDevise = ModReg.ValeurDevise;
            msgreg.Type_Reg = ModReg.Reglement.Type_Reg;
            msgreg.CReglement = (int)ModReg.Reglement.ComportementReglement;
            msgreg.Monnaies = ModReg.Reglement.Monnaies.Nom;
            msgreg.No_Profil = ModReg.No_Profil;
            
            if (ModReg.BonEmit != null)
            {
                msgreg.MsgBonEmit = new MsgDebit.MsgBonEmit();
                msgreg.MsgBonEmit.Code = ModReg.BonEmit.Code.Code;
                msgreg.MsgBonEmit.Montant = ModReg.BonEmit.Montant;
                msgreg.MsgBonEmit.Date_Validite = ModReg.BonEmit.Date_Validite;
                if (ModReg.BonEmit.Code.Instruction != null)
                {
                    msgreg.MsgBonEmit.IdInstruction = ModReg.BonEmit.Code.Instruction.IdInsttruction;
                }
            }
            if (ModReg.BonRetour != null && ModReg.BonRetour.ReadOk())
            {
                msgreg.MsgBonRetour = new MsgDebit.MsgBonRetour();
                msgreg.MsgBonRetour.Code = ModReg.BonRetour.Code.Code;
                msgreg.MsgBonRetour.Montant = ModReg.BonRetour.Montant;
                msgreg.MsgBonRetour.Date_Validite = ModReg.BonRetour.Date_Validite;
            }
            return msgreg;
        }
        /// <summary>
        /// Builds the log entry of a detail from its code, prices, quantity, sub-family code,
        /// seller and profile.
        /// </summary>
        MsgDebit.MsgDetVte _MessageLogDetVte(TDetVte DetVte)
        {
            MsgDebit.MsgDetVte msgdetvte = new MsgDebit.MsgDetVte();
            msgdetvte.Code = DetVte.Code;
            msgdetvte.PVT = DetVte.PVT;
            msgdetvte.PVU = DetVte.PV;
            msgdetvte.Qte = DetVte.QT_Vte;
            msgdetvte.RFS = DetVte.Sous_Famille.Code_Rfs;
            msgdetvte.CodeVendeur = DetVte.Vendeur.Code_Vendeur;
            msgdetvte.No_Profil = DetVte.No_Profil;


            return msgdetvte;
        }

        /// <summary>
        /// Changes the profile on the shared header object, so later log messages use the new
        /// profile.
        /// </summary>
        public void SetProfil(string No_Profil)
        {
            this._InfoEntete.No_Profil = No_Profil;
        }

        /// <summary>
        /// Builds a standalone debit log row with AT set, without writing the line. Modification
        /// and cancellation are always logged as false.
        /// </summary>
        public Instruction LogAt()
        {
            InstInsToLog instruction = new InstInsToLog(InfoEntete.Date_Vte, InfoEntete.No_Magasin, InfoEntete.Caisse, RepGestionBase.Utilitaire.TypeLogApplicatif.Debit);
            instruction.Fields.Add(new Field("Datetime", StringSQL.FormatSQLDateTime(DateTime.UtcNow)));
            instruction.Fields.Add(new Field("type", ((int)LogType.Debit).ToString()));
            instruction.Fields.Add(new Field("TypeMessage", ((int)TypeMessage.Debit).ToString()));

            #region Creation Message Log

            MsgDebit logdebit = new MsgDebit();
            logdebit.No_Profil = InfoEntete.No_Profil;
            logdebit.SupMsgDetVtes.AddRange(_ListSuppDetLog);
            logdebit.SupMsgRegs.AddRange(_ListSuppRegLog);

            logdebit.ModificationDebit = false;
            logdebit.AT = true;
            if (Carte != null && Carte.ReadOk())
            {
                logdebit.Nom = Carte.Membre.Nom;
                logdebit.Prenom = Carte.Membre.Prenom;
                if (Carte.CodeCartes.Count > 0)
                    logdebit.Code = Carte.CodeCartes[0].Code.Code;
            }

            // The debit number is converted without an empty check; any conversion failure leaves
            // the logged value at its default.
            try
            {
                logdebit.N_Debit = Convert.ToInt64(N_Debit);
            }
            catch { 
            }
            logdebit.Caissier = Vendeur.Code_Vendeur;
            logdebit.Code_Magasin = InfoEntete.Code_Magasin;            
            logdebit.DebitEnAttente = DebitEnAttente;
            logdebit.Annulation = false;


            foreach (TDetVte detvte in _DetVtes)
            {
                if (detvte.Quarantaine == TypeQuarantaine.AConserver)
                {
                    logdebit.MsgDetVtes.Add(_MessageLogDetVte(detvte));
                }
            }

            foreach (TModReg modreg in this._ModRegs)
            {
                if (modreg.Quarantaine == TypeQuarantaine.AConserver)
                {
                    logdebit.MsgRegs.Add(this._MessageLogModReg(modreg));
                }
            }

            instruction.Fields.Add(new Field("message", (new RepGestionBase.Utilitaire.MessageLog.MsgSerialliseur(logdebit)).ToXml()));

            #endregion

            return instruction;
        }

        /// <summary>
        /// Merges details that can be treated as one before discounts are spread. Nothing happens
        /// with fewer than two details.
        /// </summary>
        void ReGroupement()
        {
            if (_DetVtes.Count > 1)
            {
                Dictionary<string, List<TDetVte>> dics = new Dictionary<string, List<TDetVte>>();

                foreach (TDetVte _detvte in _DetVtes)
                {
                    if (_detvte.Quarantaine == TypeQuarantaine.PourSupprimer)
                        continue;

                    // A zero-quantity detail is marked for deletion here, which also keeps the
                    // unit-price division below from dividing by zero.
                    if (_detvte.QT_Vte == 0)
                    {
                        _detvte.PVT = 0;
                        _detvte.Quarantaine = TypeQuarantaine.PourSupprimer;
                        continue;
                    }
                    {
                        // Details tied to a card stay separate, because each carries its own card
                        // data.
                        if (_detvte._Cp_Carte != null || _detvte.DonneeCarteInterne != null)
                        {
                            continue;
                        }
                    }

                    // The key identifies the item by article, else code, else sub-family ("RFS"
                    // prefix), plus seller, sign, prices, unit price, type, status, defect flag,
                    // MAJ and edit group. Example: 2 units for 20 and 1 for 10 both give a unit
                    // price of 10 and share a key.
                    string Cle = "";

                    if (_detvte._C_No_Article != "" && _detvte._C_No_Article != "%nil%" && _detvte._C_No_Article != null)
                    {
                        Cle = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}-{8}-{9}", _detvte._C_No_Article, _detvte._C_No_Vendeur, _detvte._C_QT_Vte >= 0, _detvte._C_PV, _detvte._C_PVT / (decimal)_detvte._C_QT_Vte, (int)_detvte._TypeVente, _detvte._C_StatutVte, _detvte._C_Defectueux, _detvte._C_MAJ, _detvte.GroupeEdit);
                    }
                    else if (_detvte.Code != "" && _detvte.Code != null && _detvte.Code != "%nil%")
                    {
                        Cle = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}-{8}-{9}", _detvte._C_Code, _detvte._C_No_Vendeur, _detvte._C_QT_Vte >= 0, _detvte._C_PV, _detvte._C_PVT / (decimal)_detvte._C_QT_Vte, (int)_detvte._TypeVente, _detvte._C_StatutVte, _detvte._C_Defectueux, _detvte._C_MAJ, _detvte.GroupeEdit);
                    }
                    else
                    {
                        Cle = string.Format("RFS{0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}-{8}-{9}", _detvte._C_No_Sous_Famille, _detvte._C_No_Vendeur, _detvte._C_QT_Vte >= 0, _detvte._C_PV, _detvte._C_PVT / (decimal)_detvte._C_QT_Vte, (int)_detvte._TypeVente, _detvte._C_StatutVte, _detvte._C_Defectueux, _detvte._C_MAJ, _detvte.GroupeEdit);
                    }

                    if (dics.ContainsKey(Cle))
                    {
                        dics[Cle].Add(_detvte);
                    }
                    else
                    {
                        List<TDetVte> listdetvte = new List<TDetVte>();
                        listdetvte.Add(_detvte);
                        dics.Add(Cle, listdetvte);
                    }
                }
                // The first detail of each group takes the sum of quantities, amounts and
                // automatic discounts, and the others are emptied and marked for deletion.
                // Removing them from DetVtes is allowed here because the loop walks the key lists,
                // not DetVtes.
                foreach (List<TDetVte> listetvte in dics.Values)//On rassemble tous les détails identiques
                {
                    if (listetvte.Count > 0)
                    {
                        TDetVte premierdetauconserver = null;
                        foreach (TDetVte detvte in listetvte)
                        {
                            if (premierdetauconserver == null)
                                premierdetauconserver = detvte;
                            else
                            {
                                premierdetauconserver._Modifier = true;
                                premierdetauconserver._C_QT_Vte += detvte._C_QT_Vte;
                                premierdetauconserver._C_PVT += detvte._C_PVT;
                                premierdetauconserver.RemiseAuto += detvte.RemiseAuto;
                                if (detvte.ReadOk())
                                {
                                    detvte.MAJ = OpMaj.Annulation;
                                    detvte.NoMAJ = false;
                                    detvte.Quarantaine = TypeQuarantaine.PourSupprimer;
                                    detvte.QT_Vte = 0;
                                    detvte.PVT = 0;
                                    detvte.RemiseAuto = 0;
                                    detvte.Remise = 0;
                                }
                                else
                                {
                                    detvte.MAJ = OpMaj.Annulation;
                                    detvte.NoMAJ = false;
                                    detvte.Quarantaine = TypeQuarantaine.PourSupprimer;
                                    detvte.QT_Vte = 0;
                                    detvte.PVT = 0;
                                    detvte.RemiseAuto = 0;
                                    detvte.Remise = 0;
                                    DetVtes.Remove(detvte);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Traitement du statut des articles soumis à une carte (si celle-ci à un type d'option)
        /// </summary>
        public void ListeControleCarte(ProgressTraitment ProgressTraitment, ISqlConnectionsPool ISqlConnectionsPool, IParamsValues UseParams, LCarte Carte, string No_Magasin, DateTime Date_Vte)
        {
            #region Charge La Carte
            // Works only for a valid card whose type filters, or a fidelity card with
            // RemisePndPromo. Otherwise an invalid card cancels bonuses and a valid card without
            // those options leaves the details as they are.
            if ((Carte != null) && (Carte.IsValide(No_Magasin, Date_Vte)))
            {
                TTypeCarte typecarte = Carte.TypeCarte;
                if (typecarte.OptionCarte.Filtre ||
                        (Carte.TypeCarte.OptionCarte is TFidelite) &&
                         ((TFidelite)Carte.TypeCarte.OptionCarte).Avantage == Avantage.RemisePndPromo)
                {
                    string listeCrit = "";
                    string listeSFam = "";

                    UserFilterComponent UserFilterCpnt = new UserFilterComponent(ISqlConnectionsPool, UseParams, "");
                    if (typecarte.OptionCarte.Filtre)
                        UserFilterCpnt.XMLFilter = typecarte.OptionCarte.DonneeFiltre;
                    #region Prepare liste des articles soumis à au filtre carte
                    // Only details still marked Non are examined. Their model numbers and, when
                    // they have no code, their sub-families are gathered into comma lists.
                    foreach (TDetVte det in DetVtes)
                    {
                        if (det.OptionCarte != TDetVte.TOptionCarte.Non || det.Quarantaine == TypeQuarantaine.PourSupprimer)
                            continue;

                        if (det.No_Critmod != "" && det.No_Critmod != "%nil%")
                            listeCrit += ", " + det.No_Critmod;

                        if ((det.Code == null || det.Code == "" || det.Code == "%nil%") && det.No_Sous_Famille != "%nil%")
                        {
                            listeSFam += ", " + det.No_Sous_Famille;
                        }
                    }
                    #endregion

                    // The leading ", " is removed. The code query keeps the card's user filter,
                    // added with AND when it is not empty.
                    if (listeCrit.Length > 0)
                    {
                        #region Query Code
                        listeCrit = listeCrit.Substring(2);
                        string querie = string.Format("SELECT co.code FROM code AS co LEFT JOIN critcode AS cc ON(co.no_code = cc.no_code) LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) WHERE cc.no_critmod IN ({0})", listeCrit);
                        UserFilterCpnt.FilterQuery(querie);
                        string filtre = UserFilterCpnt.SQLFilter;
                        if (filtre != "")
                        {
                            querie += " AND " + filtre;
                        }
                        #endregion
                        #region Charge les codes soumis à la carte
                        // Codes are normalised by trimming leading zeros and spaces, here and
                        // later in the overload, so stored and scanned codes match.
                        Dictionary<string, TypeSA> listSA = new Dictionary<string, TypeSA>();
                        List<string> listecode = new List<string>();

                        SQLDirectReader sqdr = new SQLDirectReader(ISqlConnectionsPool);
                        sqdr.RawTraitement += delegate(SQLDirectReader Reader)
                        {
                            #region Liste des code soumis au filtre carte
                            SQLDirectReader sqlDrtmp = new SQLDirectReader(Reader.SQLConnection, querie);
                            sqlDrtmp.DatasTraitment += delegate(SQLDirectReader iReader, SQLReaderResult SqlDataResult)
                            {
                                while (SqlDataResult.DataReader.Read())
                                {
                                    iReader.CancelCheck();
                                    listecode.Add(SqlDataResult.DataReader.GetString(0).TrimStart(new char[] { '0' }).Trim());
                                }

                            };
                            sqlDrtmp.Execute(Reader);
                            #endregion
                            #region Liste des code soumis au filtre de la carte dynamique
                            // For RemisePndPromo, each selector with a filter adds a query whose
                            // second column is the selector's index. The index also counts Aucun
                            // selectors, so it matches Selecteurs[index] later.
                            if (Carte.TypeCarte.OptionCarte.ActionCarte == TypeCarte.Fidelite)
                            {
                                TFidelite MaCarte = (TFidelite)Carte.TypeCarte.OptionCarte;
                                if (MaCarte.Avantage == Avantage.RemisePndPromo)
                                {
                                    if (Carte.TypeCarte.Selecteurs.Count != 0)
                                    {
                                        UserFilterComponent ufc = new UserFilterComponent(ISqlConnectionsPool, UseParams, "");

                                        string QuerySlect = "SELECT co.code, {1} FROM code AS co LEFT JOIN critcode AS cc ON(co.no_code = cc.no_code) LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) WHERE cc.no_critmod IN ({0}) AND {2}";

                                        string querieSel = string.Format(QuerySlect, listeCrit, 0, "");

                                        ufc.FilterQuery(querieSel);

                                        string utmparm = "";
                                        int i = 0;
                                        foreach (TSelecteur sels in Carte.TypeCarte.Selecteurs)
                                        {
                                            if (sels.Type == TypeSelecteur.Aucun)
                                            {
                                                i++;
                                                continue;
                                            }

                                            ufc.XMLFilter = sels.ParamSelecteur;
                                            string filt = ufc.SQLFilter;
                                            if (filt != "")
                                            {
                                                if (utmparm != "")
                                                {
                                                    utmparm += " UNION ";
                                                }
                                                utmparm += string.Format(QuerySlect, listeCrit, i, filt);
                                            }
                                            i++;
                                        }


                                        SQLDirectReader sqlDrSel = new SQLDirectReader(Reader.SQLConnection, utmparm);

                                        sqlDrSel.DatasTraitment += delegate(SQLDirectReader iReader, SQLReaderResult SqlDataResult)
                                        {
                                            while (SqlDataResult.DataReader.Read())
                                            {
                                                iReader.CancelCheck();
                                                TypeSA sa = new TypeSA();
                                                sa.type = SqlDataResult.DataReader.GetInt32(1);
                                                string No_Code = SqlDataResult.DataReader.GetString(0).TrimStart(new char[] { '0' }).Trim();
                                                if (!listSA.ContainsKey(No_Code))
                                                    listSA.Add(No_Code, sa);
                                                else
                                                    listSA[No_Code] = sa;
                                            }
                                        };
                                        // The union query runs only if at least one selector
                                        // produced a filter. When a code is matched by several
                                        // selectors, the last row read wins.
                                        if (utmparm != "")
                                            sqlDrSel.Execute(Reader);
                                    }

                                    #region Remise par montant

                                    // Fixed gift amounts per article for this card type and store
                                    // run after the selector query. A non-zero amount overrides
                                    // any selector with type -1.
                                    SQLDirectReader sqlDrMnt = new SQLDirectReader(Reader.SQLConnection, string.Format(
                                            @"SELECT co.code, ct.montant FROM code AS co 
                                LEFT JOIN critcode AS cc ON(co.no_code = cc.no_code) 
                                LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) 
                                LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) 
                                LEFT JOIN article AS a ON(cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille) 
                                LEFT JOIN critmodtypecarte AS ct ON(a.no_article = ct.no_article)
                                WHERE cc.no_critmod IN ({0}) AND a.no_magasin = '{1}' AND no_typecarte = '{2}'",
                                        listeCrit, No_Magasin == null ? null : No_Magasin.Replace("'", "''"), Carte.TypeCarte.No_Interne == null ? null : Carte.TypeCarte.No_Interne.Replace("'", "''")));
                                    sqlDrMnt.DatasTraitment += delegate(SQLDirectReader iReader, SQLReaderResult SqlDataResult)
                                    {
                                        while (SqlDataResult.DataReader.Read())
                                        {
                                            iReader.CancelCheck();

                                            if (!SqlDataResult.DataReader.IsDBNull(1))
                                            {
                                                TypeSA sa = new TypeSA();
                                                sa.type = -1;
                                                sa.Donnee = SqlDataResult.DataReader.GetDecimal(1);
                                                if (sa.Donnee != 0)
                                                {
                                                    string No_Code = SqlDataResult.DataReader.GetString(0).TrimStart(new char[] { '0' }).Trim();
                                                    if (!listSA.ContainsKey(No_Code))
                                                        listSA.Add(No_Code, sa);
                                                    else
                                                        listSA[No_Code] = sa;
                                                }
                                            }
                                        }
                                    };
                                    sqlDrMnt.Execute(Reader);

                                    #endregion
                                }
                            }
                            #endregion
                        };
                        sqdr.Execute(ProgressTraitment);
                        #endregion

                        // Marks the details against the loaded code lists. Sub-family details are
                        // handled by the second call below.
                        ListeControleCarte(Carte, listecode, null, listSA);
                    }
                    if (listeSFam.Length > 0)
                    {
                        #region Query SFam
                        listeSFam = listeSFam.Substring(2);

                        string querie = string.Format("SELECT sf.no_sous_famille FROM sous_famille AS sf WHERE sf.no_sous_famille IN ({0})", listeSFam);

                        UserFilterCpnt.FilterQuery(querie);
                        string filtre = UserFilterCpnt.SQLFilter;
                        if (filtre != "")
                        {
                            querie += " AND " + filtre;
                        }
                        #endregion
                        #region Charge la liste des rfs soumis à la carte
                        // Stays null when no result set is handled, and the overload then skips
                        // the sub-family check.
                        List<string> listeSFamGServ = null;

                        SQLDirectReader sqlDr = new SQLDirectReader(ISqlConnectionsPool, querie);
                        sqlDr.DatasTraitment += delegate(SQLDirectReader iReader, SQLReaderResult SqlDataResult)
                        {
                            listeSFamGServ = new List<string>();

                            while (SqlDataResult.DataReader.Read())
                            {
                                iReader.CancelCheck();
                                listeSFamGServ.Add(SqlDataResult.DataReader.GetString(0).TrimStart(new char[] { '0' }).Trim());
                            }
                        };
                        sqlDr.Execute(ProgressTraitment);
                        #endregion

                        ListeControleCarte(Carte, null, listeSFamGServ, null); 
                    }
                }
            }
            else
            {
                this.AnnuleBonnusCarte();
            }
            #endregion
        }
        /// <summary>
        /// Marks each detail still set to Non as Oui or Non for the card. A null list skips its
        /// check, so the detail stays eligible on that test. Without a filter and without
        /// RemisePndPromo, every such detail becomes Oui.
        /// </summary>
        public void ListeControleCarte(LCarte Carte, List<string> Listecode, List<string> ListeSFam, Dictionary<string, TypeSA> ListeSA)
        {
            #region Determine si la ligne fature pour les cumuls de la carte            
            TTypeCarte Type = Carte.TypeCarte;
            foreach (TDetVte det in this.DetVtes)
            {
                if (det.OptionCarte != TDetVte.TOptionCarte.Non || det.Quarantaine == TypeQuarantaine.PourSupprimer)
                    continue;

                TypeSA sa = null;

                bool Filtre = true;
                if (Type.OptionCarte.Filtre ||
                        (Carte.TypeCarte.OptionCarte is TFidelite) && 
                         ((TFidelite)Carte.TypeCarte.OptionCarte).Avantage == Avantage.RemisePndPromo)
                {
                    // A detail whose code has no readable article is eligible only when the card's
                    // ArtErr option allows it.
                    if (!string.IsNullOrEmpty(det.Code) && det.Code != "%nil%" && !det.Article.ReadOk())
                    {
                        if (!Type.OptionCarte.ArtErr)
                            Filtre = false;
                    }
                    else if (!string.IsNullOrEmpty(det.Code) && det.Code != "%nil%")
                    {
                        string Code = det.Code.TrimStart(new char[] { '0' }).Trim();
                        if (Listecode != null)
                        {
                            if (Listecode.IndexOf(Code) < 0)
                            {
                                Filtre = false;
                            }
                        }
                        // A code found in ListeSA gives the detail its gift data; other eligible
                        // details are reset to TypeMC -1 with no gift amount.
                        if (ListeSA != null && ListeSA.ContainsKey(Code))
                        {
                            sa = ListeSA[Code];
                        }
                    }
                    else if (ListeSFam != null)
                    {
                        if (ListeSFam.IndexOf(det.No_Sous_Famille) < 0)
                        {
                            Filtre = false;
                        }
                    }       
                }
                
                if (Filtre)
                {
                    det.OptionCarte = TDetVte.TOptionCarte.Oui;
                    if (sa != null)
                    {
                        // Type -1 stores the fixed amount. Otherwise the selector gives the value,
                        // and selector types other than Valeurfix or Pourcentage leave the
                        // detail's previous values.
                        if (sa.type == -1)
                        {
                            det.MontantCadeaux = sa.Donnee;
                            det.TypeMC = -1;
                        }
                        else
                        {
                            TSelecteur sel = Carte.TypeCarte.Selecteurs[sa.type];
                            switch (sel.Type)
                            {
                                case TypeSelecteur.Valeurfix:
                                    det.MontantCadeaux = sel.Donnee;
                                    det.TypeMC = sa.type;
                                    break;
                                case TypeSelecteur.Pourcentage:
                                    det.MontantCadeaux = sel.Donnee;
                                    det.TypeMC = sa.type;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        det.TypeMC = -1;
                        det.MontantCadeaux = 0;
                    }
                }
                else
                {
                    // Ineligible details lose any gift data as well as their eligibility.
                    det.OptionCarte = TDetVte.TOptionCarte.Non;                                        
                    det.MontantCadeaux = 0;
                    det.TypeMC = -1;
                }
            }
            #endregion
        }


        /// <summary>
        /// Contien le Montant et la qte de points ou cadeau distribué en fonction du montant
        /// </summary>
        public class TInfoCadeaux
        {
            /// <summary>
            /// No_Article stays empty for gifts computed from an amount, and CalCulCarte looks for
            /// that empty value to replace such an entry.
            /// </summary>
            public string No_Article = "";
            public int Qte = 0;
            public int Point = 0;
            public decimal Montant = 0;
        }


        /// <summary>
        /// Header data shared by the line and its snapshot. Only No_Profil can change, through
        /// SetProfil.
        /// </summary>
        public class TInfoEntete
        {
            public readonly DateTime Date_Vte = DateTime.MinValue;
            public readonly string No_Magasin = "%nil%";
            public readonly int Caisse = -1;
            public readonly int Code_Magasin = -1;
            public string No_Profil = "";
            private TInfoEntete()
            {
            }
            public TInfoEntete(
                DateTime Date_Vte,
                string No_Magasin,
                int Caisse,
                int Code_Magasin,
                string No_Profil)
            {
                this.Date_Vte = Date_Vte;
                this.No_Magasin = No_Magasin;
                this.Caisse = Caisse;
                this.Code_Magasin = Code_Magasin;
                this.No_Profil = No_Profil;
            }
        }

        public class TOptionMaj
        {
            public bool MajAuto = false;
            public bool Negatif = false;
            public bool RBRemise = false;
            public DateTime DateRef = DateTime.MinValue;
            /// <summary>
            /// Used as the number of decimals when InstructionWrite spreads discounts.
            /// </summary>
            public int TailleDecimal = 2;
            private TOptionMaj()
            { 
            }

            public TOptionMaj(
                bool MajAuto,
                bool Negatif,
                bool RBRemise,
                DateTime DateRef,
                int TailleDecimal
                )
            {
                this.MajAuto = MajAuto;
                this.Negatif = Negatif;
                this.RBRemise = RBRemise;
                // Only the date part is kept, matching the date-only comparison in
                // Calcule_Remise_Article.
                this.DateRef = DateRef.Date;
                this.TailleDecimal = TailleDecimal;
            }
        }

        /// <summary>
        /// With type -1, Donnee is a fixed gift amount. Any other value is an index into the card's
        /// Selecteurs.
        /// </summary>
        public class TypeSA
        {
            public decimal Donnee = 0;
            public int type = -1;
        }
    }   
}
