/*
 * Loads the prepaid card types from cp_param at construction and keys them both by article
 * criterion and by internal number. For each type it also records whether the type is linked to
 * the given store. Identif matches a sale line's article against that table. ReturnParamPlug turns
 * types that carry a recognition code into search plug-in parameters, and LireCarte fills in a
 * scanned card from cp_carte. Card creation is split between CreateCarte overloads that only raise
 * EvAvantComplementInformation and overloads that build the TCP_Carte, raise
 * EvApresComplementInformation and return its write instructions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using RepGestionBase.Replication;
using GestionBase.ClassWrite;
using GestionBase.ClassWrite.StuctureTable;
using RepGestionSQL;
using static LectureCodeBarres.QueVeuxTuTA;
using TemplateObjet;
using norteRo.QueVeuxTu;

namespace GestionVteBis.Cartepaiement
{
	public class CartePrePayee
	{
		#region Membres de CartePrePayee

        /// <summary>
        /// Cache for ReturnParamPlug; null until its first call.
        /// </summary>
        private List<ParamPlugRecherche> _ListParam=null;
		/// <summary>
		/// Card types keyed by No_Critmod, the article criterion that Identif looks up; filled only
		/// by _LoadCritmod.
		/// </summary>
		private Dictionary<string, TCP_Param> _DicCritModParam = new Dictionary<string, TCP_Param>();
        /// <summary>
        /// The same TCP_Param instances keyed by their internal number (No_Interne), so both
        /// dictionaries share objects.
        /// </summary>
        private Dictionary<string, TCP_Param> _DicParam = new Dictionary<string, TCP_Param>();
        public Dictionary<string, TCP_Param> DicCritModParam
        {
            get { return _DicCritModParam; }
        }
        public Dictionary<string, TCP_Param> DicParam
        {
            get { return _DicParam; }
        }
		/// <summary>
		/// Set only after the load's reader loop finishes; until then Identif reports every line as
		/// unrecognised.
		/// </summary>
		private bool _LectureFaite = false;
		#endregion

		public CartePrePayee(ProgressTraitment Traitment, ISqlConnectionsPool Pool, string No_Magasin)
		{
			this._LoadCritmod(Traitment, Pool, No_Magasin);
		}
        /// <summary>
        /// Wraps Pool and Connection in a SqlDirectConnection and passes it to the other
        /// constructor in the pool's place, so the load goes through that object.
        /// </summary>
        public CartePrePayee(ProgressTraitment Traitment, ISqlConnectionsPool Pool, System.Data.IDbConnection Connection, string No_Magasin)
            :this(Traitment, new SqlDirectConnection (Pool, Connection), No_Magasin)
		{
		}

		/// <summary>
		/// Rebuilds the card-type table for one store inside lock(this), the same lock Identif
		/// takes.
		/// </summary>
		private void _LoadCritmod(ProgressTraitment Traitment, ISqlConnectionsPool Pool, string No_Magasin)
		{
			lock(this)
			{

				_DicCritModParam.Clear();
				_LectureFaite = false;
				
				StringBuilder SqlCommand = new StringBuilder();
				SqlCommand.Append("SELECT p.no_cp_param, p.no_critmod, p.paramobject, m.no_magasin ");
				SqlCommand.Append("FROM cp_param AS p ");
                // The join is limited to this store, so m.no_magasin is non-null only when the
                // type is linked to it. With store '12', a type linked to stores 12 and 15 gives
                // one row carrying '12', and a type linked only to 15 gives one row with NULL.
                // Single quotes are doubled to keep the value a literal, and a null store becomes
                // ''.
                SqlCommand.AppendFormat ("LEFT JOIN cp_magasin AS m ON(p.no_cp_param = m.no_cp_param AND m.no_magasin = '{0}') ", (No_Magasin ?? "").Replace("'", "''"));
				// Types in quarantine are left out, so they are never recognised.
				SqlCommand.Append ("WHERE p.quarantaine = 0");
				
				SQLDirectReader Sql = new SQLDirectReader(Pool, SqlCommand.ToString());
				Sql.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
				{
					while (SqlDataResult.DataReader.Read())
					{
						Reader.CancelCheck();
						// A card type tied to no article cannot be recognised on a sold line.
						if (SqlDataResult.DataReader.IsDBNull(1)) continue;
						
						TCP_Param Param = new TCP_Param();
						Param.SetNo_CP_Param(SqlDataResult.DataReader.GetString(0));
						Param.No_Critmod = SqlDataResult.DataReader.GetString(1);
						Param.ParamObject = SqlDataResult.DataReader.GetString(2);

						// CP_Magasins receives at most this one store; Identif only tests whether
						// the list is empty.
						if (!SqlDataResult.DataReader.IsDBNull(3))
						{
							TCP_Magasin CP_Magasin = new TCP_Magasin();
							CP_Magasin.No_CP_Param = Param.No_Interne;
							CP_Magasin.No_Magasin = SqlDataResult.DataReader.GetString(3);
							Param.CP_Magasins.Add(CP_Magasin);
						}

						// Dictionary.Add throws on a repeated key, so two non-quarantined types
						// with the same No_Critmod abort the load before _LectureFaite is set.
						_DicCritModParam.Add(Param.No_Critmod, Param);
                        _DicParam.Add(Param.No_Interne, Param);

					}

					_LectureFaite = true;
					
				};

				Sql.Execute(Traitment);
			}

		}
		/// <summary>
		/// Returns true when the line's article criterion matches a loaded type; OptionCP is then
		/// that type's OptionCarte, and Valide is true only if the type is linked to the store
		/// given at load. It returns false with Valide false and OptionCP null when loading has not
		/// finished, the quantity is zero or negative, the article is missing or unread, or the
		/// criterion is unknown.
		/// </summary>
		public virtual bool Identif(TDetVte Detvte, ref bool Valide, out torbeZo.OptionCP OptionCP)
		{
            OptionCP = null;
            string No_CritMod;
			lock(this)
			{
				if (_LectureFaite && Detvte.QT_Vte > 0)
				{
					if (Detvte.Article != null && Detvte.Article.ReadOk())
					{
						if (_DicCritModParam.ContainsKey(Detvte.Article.No_Critmod))
						{
							No_CritMod = Detvte.Article.No_Critmod;
                            OptionCP = _DicCritModParam[No_CritMod].OptionCarte;
							
							if (_DicCritModParam[No_CritMod].CP_Magasins.Count < 1) Valide = false;
							else Valide = true;

							return true;
						}
						
					}
				}

				Valide = false;
				return false;
			}
		}
        /// <summary>
        /// The short overloads pass an empty No_Membre.
        /// </summary>
        public void CreateCarte(TCP_Param TCP_Param, decimal Montant, DateTime Date)
        {
            this.CreateCarte(TCP_Param, Montant, Date, "");
        }
        public void CreateCarte(torbeZo.OptionCP OptionCP, string No_Cp_Param, decimal Montant, DateTime Date)
        {
            this.CreateCarte(OptionCP, No_Cp_Param, Montant, Date,"");
        }
        /// <summary>
        /// Parses the type's ParamObject XML to get its card options, then continues with the
        /// type's internal number.
        /// </summary>
        public void CreateCarte(TCP_Param TCP_Param, decimal Montant, DateTime Date, string No_Membre)
        {
            torbeZo.OptionCPXml OptionCPXml = torbeZo.OptionCPXml.LoadFromXML(TCP_Param.ParamObject);
            this.CreateCarte(OptionCPXml.OptionCP, TCP_Param.No_Interne, Montant, Date, No_Membre);
        }
        /// <summary>
        /// Only gathers the card data, with DateDeb equal to Date, no password and no barcode, and
        /// hands it to EvAvantComplementInformation. No card is built here, and nothing happens
        /// when no handler is attached. The overload that takes EventArgsComplementInformation is
        /// the one that builds a card from such arguments.
        /// </summary>
        public void CreateCarte(torbeZo.OptionCP OptionCP, string No_Cp_Param, decimal Montant, DateTime Date, string No_Membre)
        {
            EventArgsComplementInformation Ev = new EventArgsComplementInformation();
            
            Ev.Date = Date;
            Ev.DateDeb = Date;
            Ev.Montant = Montant;
            Ev.MotDePasse = "";
            Ev.OptionCP = OptionCP;
            Ev.No_Membre = No_Membre;
            Ev.No_Cp_Param = No_Cp_Param;
            Ev.CodeBarre = null;

            if (EvAvantComplementInformation != null) EvAvantComplementInformation(this, Ev);
        }
        /// <summary>
        /// Builds the card from the supplied arguments, raises EvApresComplementInformation once
        /// the TCP_Carte exists, then returns the instructions that write it;
        /// EvAvantComplementInformation is not raised on this path.
        /// </summary>
        public Instructions CreateCarte(EventArgsComplementInformation ev)
        {
            TCP_Carte T = TCP_Carte.CreateCP_Carte(ev.OptionCP, ev.No_Cp_Param, ev.Montant, ev.Date, ev.DateDeb, ev.MotDePasse, ev.No_Membre, ev.CodeBarre);
            if (EvApresComplementInformation != null) EvApresComplementInformation(this, ev);

            return T.InstructionWrite();
        }
         /// <summary>
         /// Works like the event-args overload but takes every field directly, including a separate
         /// start date, a password and a barcode.
         /// </summary>
         public Instructions CreateCarte(torbeZo.OptionCP OptionCP, string No_Cp_Param, decimal Montant, DateTime Date, DateTime DateDeb, string MotDePasse, string No_Membre, string CodeBarre)
         {
             EventArgsComplementInformation Ev = new EventArgsComplementInformation();
             Ev.Date = Date;
             Ev.DateDeb = DateDeb;
             Ev.Montant = Montant;
             Ev.MotDePasse = MotDePasse;
             Ev.OptionCP = OptionCP;
             Ev.No_Membre = No_Membre;
             Ev.No_Cp_Param = No_Cp_Param;
             Ev.CodeBarre = CodeBarre;

             TCP_Carte T = TCP_Carte.CreateCP_Carte(Ev.OptionCP, Ev.No_Cp_Param, Ev.Montant, Ev.Date, Ev.DateDeb, Ev.MotDePasse, Ev.No_Membre, Ev.CodeBarre);
             if (EvApresComplementInformation != null) EvApresComplementInformation(this, Ev);

             return T.InstructionWrite();
        }
         /// <summary>
         /// The list is built on the first call and cached for good. A later change to the loaded
         /// parameters is not reflected in it.
         /// </summary>
        /// <summary>
        /// Complète une carte reconnue à son code (la recherche ne rend que le code et le type) :
        /// son numéro, sa valeur, vendue ou non, verrou, mot de passe, dates et les magasins de son
        /// type. Une carte absente de cp_carte reste à vendre.
        /// </summary>
        public static void LireCarte(RetourCarteInterne Carte, SQLDirectReader Reader)
        {
            // Both queries run on the reader's own connection through one command object.
            using (System.Data.IDbCommand cmd = Reader.SQLConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT c.no_cp_carte, c.no_cp_param, c.valeur, c.vendue, c.verrou, c.code, c.date_depart, c.date_validite "
                    + "FROM cp_carte AS c JOIN code AS co ON (co.no_code = c.no_code) WHERE co.code = @code ORDER BY c.no_cp_carte DESC LIMIT 1";
                System.Data.IDbDataParameter code = cmd.CreateParameter();
                code.ParameterName = "code";
                // A null code is sent as '' so the parameter always carries a value.
                code.Value = Carte.Code ?? "";
                cmd.Parameters.Add(code);
                using (System.Data.IDataReader dr = cmd.ExecuteReader())
                {
                    // When no card matches, Carte and its No_Magasins list are left as they were
                    // and the store query is skipped.
                    if (!dr.Read()) return;
                    Carte.No_CP_Carte = Convert.ToString(dr.GetValue(0));
                    if (!dr.IsDBNull(1)) Carte.No_CP_Param = Convert.ToString(dr.GetValue(1));
                    // NULL columns fall back to 0, false, '' or DateTime.MinValue;
                    // ControlDuMotDePasse treats a MinValue validity date as no expiry.
                    Carte.Valeur = dr.IsDBNull(2) ? 0m : Convert.ToDecimal(dr.GetValue(2));
                    Carte.Vendue = !dr.IsDBNull(3) && Convert.ToBoolean(dr.GetValue(3));
                    Carte.Verrou = !dr.IsDBNull(4) && Convert.ToBoolean(dr.GetValue(4));
                    Carte.PW = dr.IsDBNull(5) ? "" : Convert.ToString(dr.GetValue(5)).Trim();
                    Carte.Date_Depart = dr.IsDBNull(6) ? DateTime.MinValue : Convert.ToDateTime(dr.GetValue(6));
                    Carte.Date_Validite = dr.IsDBNull(7) ? DateTime.MinValue : Convert.ToDateTime(dr.GetValue(7));
                }
                // Parameters are cleared so the reused command carries only @param for the second
                // query.
                cmd.Parameters.Clear();
                // The type number is bound as a string and cast to bigint in the query.
                cmd.CommandText = "SELECT no_magasin FROM cp_magasin WHERE no_cp_param = CAST(@param AS bigint)";
                System.Data.IDbDataParameter param = cmd.CreateParameter();
                param.ParameterName = "param";
                param.Value = Carte.No_CP_Param;
                cmd.Parameters.Add(param);
                // Cleared first so the list holds only the stores of the card's type.
                Carte.No_Magasins.Clear();
                using (System.Data.IDataReader dr = cmd.ExecuteReader())
                    while (dr.Read())
                        Carte.No_Magasins.Add(Convert.ToString(dr.GetValue(0)));
            }
        }
         /// <summary>
         /// Builds one search entry for each card type whose options set CodePre. Each entry names
         /// PluginCodeCarteInterne and carries the type's recognition code, No_Critmod and internal
         /// number; types without CodePre get no entry. An empty result is cached as well, so later
         /// calls return it without rebuilding.
         /// </summary>
         public List<ParamPlugRecherche> ReturnParamPlug()
        {
            if (_ListParam != null) return _ListParam;
            List<ParamPlugRecherche> ListParam = new List<ParamPlugRecherche>();
            foreach (TCP_Param TCp_Param in this._DicCritModParam.Values)
            {
                if (TCp_Param.OptionCarte.CodePre)
                {
                    RechercheCode RechercheCodeInterne = new RechercheCode();
                    RechercheCodeInterne.RCode = TCp_Param.OptionCarte.CodeDeReconnaissance;
                    RechercheCodeInterne.No_CritMod = TCp_Param.No_Critmod;
                    RechercheCodeInterne.No_CP_Param = TCp_Param.No_Interne;
                    ParamPlugRecherche ParamPlugRechercheLCI = new ParamPlugRecherche();
                    ParamPlugRechercheLCI.TypeName = typeof(PluginCodeCarteInterne).Name;
                    ParamPlugRechercheLCI.Params = RechercheCodeInterne;
                    ListParam.Add(ParamPlugRechercheLCI);
                }
                
            }
            _ListParam=ListParam;
            return ListParam;
            
        }
        /// <summary>
        /// Carries the data of a card to create between the CreateCarte overloads and the two
        /// events; both events receive the same instance.
        /// </summary>
        public class EventArgsComplementInformation : EventArgs
        {
            public torbeZo.OptionCP OptionCP;
            public decimal Montant;
            public DateTime Date;
            public DateTime DateDeb;
            public string No_Membre;
            /// <summary>
            /// An unset field means no password, no type number and no barcode.
            /// </summary>
            public string MotDePasse = "";
            public string No_Cp_Param = "";
            public string CodeBarre = null;
        }

        /// <summary>
        /// Raised by the CreateCarte overloads that do not build a card, before anything is
        /// written.
        /// </summary>
        public event EventHandler<EventArgsComplementInformation> EvAvantComplementInformation;
        /// <summary>
        /// Raised once the TCP_Carte has been built, before its write instructions are returned.
        /// </summary>
        public event EventHandler<EventArgsComplementInformation> EvApresComplementInformation;
     
       
 		
	}
}
