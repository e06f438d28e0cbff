using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TemplateObjet;
using RepCommon;
using GestionBase.ClassRead;
using RepGestionSQL;
using RepGestionBase.Replication;
using Filters;
using RepGestionBase;
using torbeZo;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Document : DetVte
    /// @version 5.1.0
    /// </summary>
	public class TDetVte: TClassWrite
	{
		internal string _I_No_DetVte = "";
		internal string _C_No_LigVte = "";
		internal string _C_No_Vendeur = "";
		internal int _C_QT_Vte = 0;
		internal decimal _C_PV = 0;
		internal decimal _C_PVT = 0;
		internal string _C_Code = "%nil%";
		internal int _C_Flag = 0;
		internal string _C_No_Critmod = "%nil%";
		internal int _C_MAJ = 0;
		internal string _C_No_Article = "%nil%";
		internal string _C_No_Sous_Famille = "%nil%";
		internal TTypeVente _TypeVente = TTypeVente.Normal;
		internal decimal _C_Taxe1 = 0;
		internal decimal _C_Taxe2 = 0;
		internal decimal _C_Remise = 0;
		internal decimal _C_PAMP = 0;
		internal string _U_Heure = StringSQL.FormatSQLDateTime(DateTime.Now);
		internal int _C_StatutVte = 0;
        internal int _C_Quarantaine = 0;
        internal int _C_PointCadeaux = 0;
        internal bool _C_Defectueux = false;

        public string MessageDefectueux = "";
        public string No_Profil = "";

        #region PROPRIETES

		
		/// <summary>
		/// Groupee la ligne dans l'affichage
		/// </summary>
		public byte GroupeEdit
		{
			get
			{
				// Bits 8 to 15 of the flag word hold the display group, so the value is always 0
				// to 255 and never touches the point bit.
				return (byte)(_C_Flag >> 8 & 0xFF);
			}
			set
			{
				if (GroupeEdit != value)
				{
					// Clears bits 8 to 15 before adding the new byte; without the mask an earlier
					// group would be summed into the new one.
					_C_Flag = (_C_Flag & ~(Int32)0xFF00) + ((value) << 8);
					_Modifier = true;
				}
			}
        }


        /// <summary>
        /// Détermine si la vente est une vente en point.
        /// </summary>
        public bool VenteEnPoint
        {
            get
            {
                // Bit 1 (value 2) of the flag word marks a sale paid in loyalty points.
                return (_C_Flag & 2) == 2;
            }
            set
            {
                if (VenteEnPoint != value)
                {
                    // Clears bit 1 first so that adding 2 never carries into bit 2.
                    _C_Flag = (_C_Flag & ~2) + (value ? 2 : 0);
                    _Modifier = true;
                    if (VenteEnPoint)
                    {
                        // Points are the unit price rounded up, times quantity, and the cash total
                        // is forced to zero; for example a price of 12.30 and a quantity of 3
                        // gives 13 × 3 = 39 points.
                        PointCadeaux = CalculPoint(_C_PV) * _C_QT_Vte;
                        _C_PVT = 0;
                        _C_StatutVte = (int)StatutVte.Point;
                    }
                }
            }
        }

        /// <summary>
        /// Calcul le point a appliqué pour l'achat d'un article.
        /// </summary>
        /// <param name="Pv"></param>
        /// <returns></returns>
        public static int CalculPoint(decimal Pv)
        {
            // Whole prices map to themselves and any fraction rounds up: 12.00 gives 12 and 12.01
            // gives 13. A negative fraction moves toward zero, so -2.5 gives -1.
            if (Math.Truncate(Pv) == Pv)
                return (int)Pv;
            else
                return (int)Math.Truncate(Pv) + 1;
        }
		/// <summary>
		/// Determine si la vente est une vente RFS
		/// </summary>
		public bool IsVteRFS
		{
			get
			{
				// A null, empty or "%nil%" barcode all count as an RFS sale.
				return _C_Code == "" || _C_Code == null || _C_Code == "%nil%";
			}
		}
		
		/// <summary>
		/// Determine si l'article est defectueux
		/// </summary>
		public bool Defectueux
		{
			get
			{
				return _C_Defectueux;
			}
			set
			{
				if (_C_Defectueux != value)
				{
					_C_Defectueux = value;
					_Modifier = true;
				}
			}
		}

        private StatutVte _OldStatutVte = 0;

        /// <summary>
        /// Ancien Statut.
        /// </summary>
        public StatutVte OldStatutVte
        {
            get
            {
                // Until a non-zero status has been stored, the old status reads back as the
                // current one.
                if (_OldStatutVte == 0)
                    return Statut;
                else
                    return _OldStatutVte;
            }
        }

		/// <summary>
		/// Retourne ou defini le statut de la vente :
		/// <br />NoSolde pour une vente à pleins tarifs
		/// <br />Solde pour une vente à prix solde
		/// <br />Promo pour une vente à prix promo
		/// </summary>
		public StatutVte Statut
		{
			get
			{
				// The Promo flag takes priority over the stored status when reading.
				if(Promo)
					return StatutVte.Promo;
				return (StatutVte)_C_StatutVte;
			}
			set
			{
				if (_C_StatutVte != (int)value)
				{
                    // While the line is a points sale, any status written is replaced by Point,
                    // and the line is not marked modified.
                    if (VenteEnPoint)
                    {
                        _C_StatutVte = (int)StatutVte.Point;
                    }
                    else
                    {
                        _C_StatutVte = (int)value;
                        _Modifier = true;
                        // Only non-zero statuses are remembered as the old status, so resetting to
                        // zero keeps the previous value.
                        if (_C_StatutVte != 0)
                            _OldStatutVte = (StatutVte)_C_StatutVte;
                    }
				}
			}
        }

        /// <summary>
        /// Point Cadeaux
        /// </summary>
        public int PointCadeaux
        {
            get
            {
                return _C_PointCadeaux;
            }
            set
            {
                if (_C_PointCadeaux != value)
                {
                    _C_PointCadeaux = value;
                    _Modifier = true;
                }
            }
        }

        protected internal TOptionCarte _OptionCarte = TOptionCarte.Inconnue;

		public enum TOptionCarte
		{
			Inconnue,
            Oui,
            Non,
            /// <summary>Noms de la caisse : pas encore traité (none, Normal), accepté (Traite), refusé (NonTraite).</summary>
            none = Inconnue,
            Normal = Inconnue,
            Traite = Oui,
            NonTraite = Non
        }

		///<summary>
		///Option_Carte est sql_Output à l'initialisation de la vente, cela permet de 
		///detecter les erreurs de commissions cadeaux à l'insertion,
		///cela n'est pas vrai si la vente est liée à un repert
		///</summary>
		public TOptionCarte OptionCarte
		{
			get
			{
				return _OptionCarte;
			}
			set
			{
				_OptionCarte = value;
			}
		}
        /// <summary>
        /// Montant cadeaux
        /// </summary>
		public decimal MontantCadeaux = 0;
        /// <summary>
        /// Type CC (si TMCTDetVte peux etre utilisé
        /// </summary>
		public int TypeMC = -1;

        /// <summary>
        /// PVS Sauvegardé
        /// </summary>
		private decimal _PV_Sauv = 0;
		public decimal PV_Sauv
		{
			get
			{
				return _PV_Sauv;
			}
			set
			{
				_PV_Sauv = value;
			}
		}
        /// <summary>
        /// Quantité sauvegardée
        /// </summary>
        public int QteSauv = 0;
        /// <summary>
        /// Remise a appliquer si la vente est en promo.
        /// </summary>
		public decimal RemiseAuto = 0;
        /// <summary>
        /// si la vente est en promo.
        /// </summary>
        public bool Promo = false;



        /// <summary>
        /// Donnée interne a la vente.
        /// </summary>
        public DonneeCarteInterne DonneeCarteInterne = null;

		protected internal bool MajAuto = false;
		protected internal bool Negatif = false;

		private RepGestionBase.Replication.Instruction _InsMaj = null;
		public RepGestionBase.Replication.Instruction InsMaj
		{
			get
			{
				return _InsMaj;
			}
		}

        /// <summary>
        /// Quarantaine si la caisse detecte un pb.
        /// </summary>
		public TypeQuarantaine Quarantaine
		{
			get
			{
				return (TypeQuarantaine)_C_Quarantaine;
			}
			set
			{
				if (_C_Quarantaine != (int)value)
				{
					_C_Quarantaine = (int)value;
					_Modifier = true;
				}
			}
		}

        /// <summary>
        /// Signal de Maj du detail
        /// </summary>
		public OpMaj MAJ
		{
			get
			{
				return (OpMaj)_C_MAJ;
			}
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
        /// HT théorique
        /// </summary>
		public decimal PVHT_Theo
		{
			get
			{
				if (_C_Taxe1 != 0)
					return Math.Round(Convert.ToDecimal(PVT) / _C_Taxe1, Round);
				else
					return 0;
			}
		}

        /// <summary>
        /// TTC Theo
        /// </summary>
		public decimal PVTTC_Theo
		{
			get
			{
				// This multiplies by the tax factor with no zero guard; a factor of zero yields 0.
				return Math.Round(PVT * _C_Taxe2, Round);
			}
		}
        /// <summary>
        /// HT à payer 
        /// </summary>
		public decimal PVHT_Reel
		{
			get
			{
				if (_C_Taxe1 != 0)
					return Math.Round((Convert.ToDecimal(PVT) - _C_Remise) / _C_Taxe1, Round);
				else
					return 0;
			}
		}

        /// <summary>
        /// TTC à payer
        /// </summary>
		public decimal PVTTC_Reel
		{
			get
			{
				return Math.Round((PVT - _C_Remise) * _C_Taxe2, Round);
			}
		}

		#region CALCUL DE TAXES

        /// <summary>
        /// Calcul taxes théoriques
        /// </summary>
		public decimal Taxe_Theo
		{
			get
			{
                return Math.Round(PVTTC_Theo - PVHT_Theo,Round);
			}
		}

        /// <summary>
        /// Calcul taxes réelles
        /// </summary>
		public decimal Taxe_Reel
		{
			get
			{
                return Math.Round(PVTTC_Reel - PVHT_Reel, Round);
			}
		}

		#endregion

        /// <summary>
        /// Solde proportionnel du pv
        /// </summary>
		public decimal P100Solde
		{
			get
			{
				// This is the share of the full-price total that was taken off. For example, 2 ×
				// 10.00 sold for 15.00 gives 1 - 15/20 = 0.25.
				if (RoundTruncate(_C_PV * _C_QT_Vte) != 0)
					return 1 - Math.Abs((Convert.ToDecimal(PVT) / RoundTruncate(_C_PV * _C_QT_Vte)));
				else
					return 0;
			}


		}

        /// <summary>
        /// Determine si la ligne est en solde
        /// </summary>
        /// <value>IsSolde</value>
        /// <returns></returns>
        public bool IsSoldeOrPromo
        {
            get
            {
                // The comparison uses absolute values so that returned lines with negative
                // quantity are detected the same way.
                return Math.Abs(RoundTruncate(_C_PV * _C_QT_Vte)) > Math.Abs(PVT);
            }
        }

       

        /// <summary>
        /// PV Non solde
        /// </summary>
		public decimal PVHS
		{
			get
			{
                return RoundTruncate(_C_QT_Vte * _C_PV);
			}
		}

		private decimal _PVS = 0;
        /// <summary>
        /// PVS (Attention si pv du detail est modifié ce champ est également modifié,
        /// préférez mofifier PVS avant)
        /// </summary>
		public decimal PVS
		{
			get
			{
				return _PVS;
			}
			set
			{
				if (_PVS != value)
				{
					_PVS = value;
					// A new unit sale price resets the stored total to that price times the
					// quantity, truncated to Round decimals.
					_C_PVT = RoundTruncate(_PVS * _C_QT_Vte);
					_Modifier = true;
				}
			}
		}


		

		#region GESTION DES TABLES

		[NonWrited]
		internal LVendeur _Vendeur = new LVendeur();
		public LVendeur Vendeur
		{
			get
			{
				return _Vendeur;
			}
		}

		[NonWrited]
		internal LArticle _Article = new LArticle();
		public LArticle Article
		{
			get
			{
				return _Article;
			}
		}

		[NonWrited]
		internal VSous_Famille _Sous_Famille = new VSous_Famille();
		public VSous_Famille Sous_Famille
		{
			get
			{
				return _Sous_Famille;
			}
		}

		[NonWrited]
		internal LCritmod _Critmod = new LCritmod();
		public LCritmod Critmod
		{
			get
			{
				return _Critmod;
			}
		}

		public void SetArticle(LArticle Article)
		{
			_Article = Article;
			// A failed read clears the article number to "%nil%" instead of keeping a stale one.
			if (_Article.ReadOk())
			{
				if (No_Article != _Article.No_Interne)
				{
					No_Article = _Article.No_Interne;
					_Modifier = true;
				}

			}
			else
			{
				if (No_Article != "%nil%")
				{
					No_Article = "%nil%";
					_Modifier = true;
				}
			}
		}
		public void SetCritmod(LCritmod Critmod)
		{
			_Critmod = Critmod;
			if (_Critmod.ReadOk())
			{
				if (No_Critmod != _Critmod.No_Interne)
				{
					No_Critmod = _Critmod.No_Interne;
					_Modifier = true;
				}
			}
			else
			{
				if (No_Critmod != "%nil%")
				{
					No_Critmod = "%nil%";
					_Modifier = true;
				}
			}
		}
		public void SetVendeur(LVendeur Vendeur)
		{
			_Vendeur = Vendeur;
			// This reads Vendeur.No_Interne without a null check, so a null seller throws.
			if (No_Vendeur != Vendeur.No_Interne)
			{
				No_Vendeur = Vendeur.No_Interne;
				_Modifier = true;
			}
		}
		public void SetSousFamille(VSous_Famille Sous_Famille)
		{
			_Sous_Famille = Sous_Famille;
			if (No_Sous_Famille != _Sous_Famille.No_Interne)
			{
				No_Sous_Famille = _Sous_Famille.No_Interne;
				_Modifier = true;
			}
		}
		public void SetTaxes(LTaxes Taxes)
		{
			// Both factors start at 1 so that a missing tax type means no tax. If one type occurs
			// more than once, the last one wins.
			Taxe1 = new decimal(1.0);
			Taxe2 = new decimal(1.0);
			foreach (LTaxe Taxe in Taxes)
			{
				switch (Taxe.TypeTaxe)
				{
					case TypeTaxe.HT:
						Taxe1 =Taxe.TauxTaxe.Taux + new decimal(1.0);
						break;
					case TypeTaxe.TTC:
						Taxe2 = Taxe.TauxTaxe.Taux + new decimal(1.0);
						break;
				}
			}
		}


		#endregion

		#region TAXES


		public decimal Taxe1
		{
			get
			{
				return _C_Taxe1;
			}
			set
			{
				if (_C_Taxe1 != value)
				{
					_C_Taxe1 = value;
					_Modifier = true;
				}
			}
		}

		public decimal Taxe2
		{
			get
			{
				return _C_Taxe2;
			}
			set
			{
				if (_C_Taxe2 != value)
				{
					_C_Taxe2 = value;
					_Modifier = true;
				}
			}
        }
		#endregion

		/// <summary>
		/// Remisage
		/// </summary>
		public decimal Remise
		{
			get
			{
				return _C_Remise;
			}
			set
			{
				if (_C_Remise != value)
				{
					_C_Remise = value;
					_Modifier = true;
				}
			}
		}

		/// <summary>
		/// No Lignevte
		/// </summary>
		public string No_LigVte
		{
			get
			{
				return _C_No_LigVte;
			}
			set
			{
				if (_C_No_LigVte != value)
				{
					_C_No_LigVte = value;
					_Modifier = true;
				}
			}
		}

		/// <summary>
		/// No_Article
		/// </summary>
		public string No_Article
		{
			get
			{
				return _C_No_Article;
			}
			//externe
			set
			{
				if (_C_No_Article != value)
				{
					_C_No_Article = value;
					_Modifier = true;
				}
			}
		}


		public string No_Critmod
		{
			get
			{
				return _C_No_Critmod;
			}
			//externe
			set
			{
				if (_C_No_Critmod != value)
				{
					_C_No_Critmod = value;
					_Modifier = true;
				}
			}
		}

		public string No_Vendeur
		{
			get
			{
				return _C_No_Vendeur;
			}
			set
			{
				if (_C_No_Vendeur != value)
				{
					_C_No_Vendeur = value;
					_Modifier = true;
				}
			}
		}

		public string No_Sous_Famille
		{
			get
			{
				return _C_No_Sous_Famille;
			}
			set
			{
				if (_C_No_Sous_Famille != value)
				{
					_C_No_Sous_Famille = value;
					_Modifier = true;
				}
			}
        }
		/// <summary>
		/// Quantité vendue
		/// </summary>
		public int QT_Vte
		{
			get
			{
				return _C_QT_Vte;
			}
			set
			{
				if (_C_QT_Vte != value)
				{
                    _C_QT_Vte = value;
                    // Si c'est une vente accesoire
                    // On lock la quantitée a 1
                    if (DonneeCarteInterne != null)
                    {
                        // A line carrying internal card data always keeps a quantity of 1,
                        // whatever value was assigned.
                        _C_QT_Vte = 1;
                    }
					_Modifier = true;
					//La quantité change le prix total
					if (Promo)
						_C_PVT = RoundTruncate(_C_PV * _C_QT_Vte);
					else
						_C_PVT = RoundTruncate(_PVS * _C_QT_Vte);
                    if (VenteEnPoint)
                    {
                        PointCadeaux = CalculPoint(_C_PV) * _C_QT_Vte;
                        _C_PVT = 0;
                        _C_StatutVte = (int)StatutVte.Point;
                    }
				}
			}
		}
		/// <summary>
		/// PV valeur du détail
		/// </summary>
		public decimal PV
		{
			get
			{
				return _C_PV;
			}
			set
			{
				if (_C_PV != value)
				{
					_C_PV = value;
					_Modifier = true;
					//Tant qu'un pv n'est pas défini, il n'y a pas de PVS
					//Le pvs ne s'initialise qu'une fois
					if (_PVS == 0)
					{
						PVS = _C_PV;
					}
                    if (VenteEnPoint)
                    {
                        PointCadeaux = CalculPoint(_C_PV) * _C_QT_Vte;
                        _C_PVT = 0;
                        _C_StatutVte = (int)StatutVte.Point;
                    }
				}

			}
		}

        /// <summary>
        /// PVT prix change le statut de la vente en PROMO
        /// </summary>
		public decimal PVT
		{
			get
			{
				if (Promo)
					return RoundTruncate(Convert.ToDecimal(_C_PVT) - RemiseAuto);
				else
					return _C_PVT;
			}

			set
			{
				if (_C_PVT != value)
				{
                    // Si la vente est en point
                    if (VenteEnPoint)
                    {
                        _C_PVT = 0;
                    }
                    else
                    {
                        // The total's sign always follows the quantity's sign, and a quantity of
                        // zero forces a total of zero.
                        _C_PVT = (_C_QT_Vte > 0 ? Math.Abs(value) :
                                 (_C_QT_Vte < 0 ? -Math.Abs(value) : 0));
                        _Modifier = true;
                        if (RoundTruncate(_C_PV * _C_QT_Vte) != 0)
                        {
                            // This derives the unit sale price from the new total. For example,
                            // with PV 10 and quantity 2, a total of 15 gives 10×15/20 = 7.5. PVT
                            // is read back here, so RemiseAuto is already deducted.
                            _PVS = Math.Abs((_C_PV * PVT) / RoundTruncate(_C_PV * _C_QT_Vte));
                        }
                        else
                        {
                            _PVS = RoundTruncate(_C_PV);
                        }
                    }
				}
			}
		}


        /// <summary>
        /// Code Barre
        /// </summary>
		public string Code
		{
			get
			{
				return _C_Code;
			}
            //Externe A RFS
			set
			{
				if (_C_Code != value)
				{
					_C_Code = value;
					_Modifier = true;
				}
			}
		}

        /// <summary>
        /// Type de vente liée
        /// </summary>
		public TTypeVente TypeVente
		{
			get
			{
				return _TypeVente;
			}
			set
			{
				if (_TypeVente != value)
				{
					_TypeVente = value;
					_Modifier = true;
				}
			}
		}

        /// <summary>
        /// PAMP contre valeur de l'article
        /// </summary>
		public decimal PAMP
		{
			get
			{
				return _C_PAMP;
			}
			set
			{
				if (_C_PAMP != value)
				{
					_C_PAMP = value;
					_Modifier = true;
				}
			}
		}



		/// <summary>
		/// Heure de la vente
		/// </summary>
		public DateTime Heure
		{
			get
			{
				return StringSQL.FromSQLDateTime(_U_Heure);
			}
			set
			{
				if (_U_Heure != StringSQL.FormatSQLDateTime(value))
				{
					_U_Heure = StringSQL.FormatSQLDateTime(value);
					_Modifier = true;
				}
			}
		}
		#endregion


		/// <summary>
		/// Param de l'application
		/// </summary>
		public int Round = Parametre.CurrentUser.Params.Comportement.TailleDecimal;

		/// <summary>
		/// Arrond et Trunc
		/// </summary>
		/// <param name="valeur"></param>
		/// <returns></returns>
		public decimal RoundTruncate(decimal valeur)
		{
			// This truncates, it does not round: with Round 2, 12.349 gives 12.34 and -12.349
			// gives -12.34.
			decimal puissance = Convert.ToDecimal(Math.Pow(10, Round));
			return Math.Truncate(valeur * puissance) / puissance;
		}
		
		/// <summary>
		/// Interdit aux fonction d'ecritures de modifier ce detail
		/// </summary>
		public bool NoMAJ = true;

		private MagicNumber _MagicNumber = MagicNumber.CreateMagic();
		/// <summary>
		/// Retourne l'identifiant interne unique a cette instance de détail en mémoire, les bases de données ne gardent pas trace de cet identifiant.</summary>
		public uint ID
		{
			get
			{
				return _MagicNumber.Magic;
			}
		}
		public TDetVte()
		{
			_Sous_Famille.AliasTable = "RFSV";
		}
		public override void Construction(IDataReader Reader, HashTableClone ListeChampRequete, List<ITClassWrites> ListSDs)
		{
			base.Construction(Reader, ListeChampRequete, ListSDs);
			// Loaded rows rebuild the unit sale price from the stored total. A zero price or
			// quantity falls back to the plain price so there is no division by zero.
			if (_C_PV * _C_QT_Vte != 0)
			{
				_PVS = _C_PV * _C_PVT / (_C_PV * _C_QT_Vte);
			}
			else
			{
				_PVS = _C_PV;
			}
		}

        public override bool IsCreateInstruction()
        {
            // A line is written whenever its update signal is not Lock, even if it is unchanged.
            return base.IsCreateInstruction() || MAJ != OpMaj.Lock;
        }

		public void SetNoInterne(string NoInterne)
		{
			_I_No_DetVte = NoInterne;
		}
		public override Instructions InstructionWrite()
		{
			AutoClean();
			Instructions Ins = null;
			if (base.IsCreateInstruction())
			{
				Ins = base.InstructionWrite();
				if(NoMAJ)
				{
					// With NoMAJ set, the "maj" column is dropped from an update so that this
					// write leaves the update signal in the database as it was.
					if (Ins[0] is InstructionUpdate)
					{
						InstructionUpdate Iu = Ins[0] as InstructionUpdate;
						Field FMaj = Iu.Fields.ReturnObject("maj");
						if (FMaj !=null)
						{
							Iu.Fields.Remove(FMaj);
						}
					}
				}
			}
			else
				Ins = new Instructions();
			// Lines in quarantine never get the automatic detail update.
			if (MajAuto && Quarantaine == TypeQuarantaine.Aucune)
			{
				InstMajDetvte InsMaj = new InstMajDetvte(_I_No_DetVte);
				InsMaj.Negatif = Negatif;
				_InsMaj = InsMaj;
				// When no base write exists the update stands alone; otherwise it is nested under
				// the first instruction so that it runs with it.
				if (Ins.Count == 0)
				{
					Ins.Add(InsMaj);
				}
				else
				{
					Ins[0].Instructions.Add(InsMaj);
				}
			}
            // Si la vente contient une carte interne
            // On ajoute la creation d'une carte interne
            if (DonneeCarteInterne != null && _C_QT_Vte==1)
            {
                if (DonneeCarteInterne.No_CP_Carte != "")
                {
                }
                else
                {
                    _Cp_Carte = TCP_Carte.CreateCP_Carte(DonneeCarteInterne.Option, DonneeCarteInterne.No_CP_Param, DonneeCarteInterne.Montant, DonneeCarteInterne.Date_Vte, DonneeCarteInterne.DateDeb, DonneeCarteInterne.MotDePasse, DonneeCarteInterne.No_Membre, DonneeCarteInterne.Code);
                    _Cp_Carte.Vendue = true;
                }
            }
			return Ins;
		}

        internal TCP_Carte _Cp_Carte = null;

		protected override void AutoRemplisage(IDataReader Reader, HashTableClone ListeChampRequete)
		{
			base.AutoRemplisage(Reader, ListeChampRequete);
			// This keeps the quantity as loaded so that later changes can be compared against it.
			QteSauv = _C_QT_Vte;
		}
		public override void AutoFields(Fields fields)
		{
			// The status is realigned with the price before the base writes the fields: a
			// discounted total marks the line Promo, and a full-price total resets it to NoSolde.
			if ((IsSoldeOrPromo) && (Statut == StatutVte.NoSolde))
				Statut = StatutVte.Promo;
			if (!(IsSoldeOrPromo) && (Statut != StatutVte.NoSolde))
				Statut = StatutVte.NoSolde;
			base.AutoFields(fields);
			if (Promo)
			{
				fields.ReturnObject("StatutVte").Value = ((int)StatutVte.Promo).ToString();
				// A promo writes the total net of the automatic discount, rounded (not truncated)
				// to Round decimals.
				fields.ReturnObject("pvt").Value = StringSQL.FormatSQLDecimal(Math.Round(_C_PVT - RemiseAuto, Round));
            }
            // This runs last so that the points status and zero total override any promo values.
            if (VenteEnPoint)
            {
                fields.ReturnObject("StatutVte").Value = ((int)StatutVte.Point).ToString();
                fields.ReturnObject("pvt").Value = StringSQL.FormatSQLDecimal(0);
            }
		}
	}
}
