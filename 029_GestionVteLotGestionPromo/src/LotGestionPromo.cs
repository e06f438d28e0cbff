/*
 * Works out automatic promotional discounts for a sale line. Promo.Load reads the promotion groups
 * and units valid for a date and store, and gives each unit the models or sub-families its XML
 * filter selects. After SetDebit names a TLigVte, ValidePromo calls Recolte to bucket the line's
 * details by model or sub-family key into GroupVente objects. PromoValide then expands each detail
 * into one PossibiliteGroup.Indice per unit, keeps only groups whose every unit can be filled, and
 * runs a recursive search (_Max with _MaxGroup) for the PromoEncours set with the highest total
 * discount. That discount goes onto the details' RemiseAuto, and also into a promo payment when
 * ParamVente.OptionVente.Promotion is off. PromoEncours.Remise writes back into its PromoGroup, so
 * the distribution code reads it before using the group's Pourcentage or PvMoinsChere.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using RepGestionSQL;
using TemplateObjet;
using GestionBase.ClassWrite;
using Filters;
using TemplateObjet.ParamsControl;
using RepCommon;
using MsgBox = AvForm.msgBox.MsgBox;
using MsgBoxButtons = AvForm.msgBox.MsgBoxButtons;
using MsgBoxResult = AvForm.msgBox.MsgBoxResult;
using Parametre;
using ExtractionWindow;
using quaveZa;

namespace GestionVte.Lot.GestionPromo
{
    /// <summary>
    /// Bucket of the sale details that share one model or sub-family key, with every promo unit
    /// that key matched; DetVtes is used as a set, its bool values are always false and only the
    /// keys are read.
    /// </summary>
    internal sealed class GroupVente
    {
        /// <summary>
        /// Clef pour regroupement vente
        /// </summary>
        public readonly string Key = null;
        /// <summary>
        /// Liste des détails de vente
        /// </summary>
        public Dictionary<TDetVte, bool> DetVtes = new Dictionary<TDetVte, bool>();
        /// <summary>
        /// Liste des unité de promo auquel il correspond
        /// </summary>
        public List<PromoUnite> PromoUnites = new List<PromoUnite>();

        public GroupVente()
        {

        }
        public GroupVente(string Key)
        {
            this.Key = Key;
        }

        /// <summary>
        /// Adds the detail once; a second add of the same detail is ignored, so it cannot be
        /// counted twice when PromoValide expands the group.
        /// </summary>
        public void AddDetVte(TDetVte DetVte)
        {
            if (!this.DetVtes.ContainsKey(DetVte))
            {
                this.DetVtes.Add(DetVte, false);
            }
        }
    }
    /// <summary>
    /// Pool of unit-level candidates for one promo unit, built in PromoValide from every eligible
    /// detail of the matching GroupVentes and consumed by _MaxGroup.
    /// </summary>
    internal sealed class PossibiliteGroup
    {
        /// <summary>
        /// Liste des indices possible pour ce groupe
        /// </summary>
        public List<Indice> Indices = new List<Indice>();
        /// <summary>
        /// Promo unite associé
        /// </summary>
        public readonly PromoUnite PromoUnite = null;
        /// <summary>
        /// Trier ou non
        /// </summary>
        public bool Trier = false;

        public PossibiliteGroup()
        {

        }
        public PossibiliteGroup(PromoUnite PromoUnite)
        {
            this.PromoUnite = PromoUnite;
        }

        /// <summary>
        /// Adds one Indice per unit of the detail's quantity, numbered 0 to |QT_Vte|-1: a sale of 3
        /// gives three indices, a cancellation of -2 gives two, and a zero quantity gives none.
        /// </summary>
        public void AddDetVte(TDetVte DetVte)
        {
            for (int Cpt = 0; Cpt < Math.Abs(DetVte.QT_Vte); Cpt++)
            {
                this.Indices.Add(new Indice(Cpt, DetVte));
            }
        }

        /// <summary>
        /// Identifies one unit of one detail; it is the key of the used-unit dictionaries, where
        /// two keys match when both Cpt and DetVte are equal.
        /// </summary>
        public struct Key
        {
            internal readonly int Cpt;
            internal readonly TDetVte DetVte;

            internal Key(int Cpt, TDetVte DetVte)
            {
                this.Cpt = Cpt;
                this.DetVte = DetVte;
            }
        }
        /// <summary>
        /// One unit of a sale detail, carrying its direction and its unit price.
        /// </summary>
        public sealed class Indice
        {
            /// <summary>
            /// clef de l indice
            /// </summary>
            public readonly Key Key;
            /// <summary>
            /// -1 ou 1 pour savoir si c une annulation ou vente
            /// </summary>
            public readonly int Qte = 0;
            /// <summary>
            /// Detvte associé à l indice
            /// </summary>
            public readonly TDetVte DetVte = null;
            /// <summary>
            /// PV article
            /// </summary>
            public readonly decimal PV = 0;

            public Indice()
            {

            }
            /// <summary>
            /// Qte is the sign of QT_Vte and PV the unit price PVT / |QT_Vte|: QT_Vte -3 with PVT
            /// -30 gives Qte -1 and PV -10. A zero quantity leaves both at 0 and skips the
            /// division.
            /// </summary>
            public Indice(int Cpt, TDetVte DetVte)
            {
                this.Key = new Key(Cpt, DetVte);
                this.DetVte = DetVte;
                if (DetVte.QT_Vte != 0)
                {
                    this.Qte = DetVte.QT_Vte / Math.Abs(DetVte.QT_Vte);
                    this.PV = DetVte.PVT / Math.Abs(DetVte.QT_Vte);
                }
            }
        }
    }
    /// <summary>
    /// Holds the promotions loaded for one date and store (_PromoGroups, keyed by no_promogroup)
    /// and the groups built for the current sale line (_GroupVentes, keyed by the Recolte keys);
    /// _PromoGroups starts empty, so ValidePromo finds no promo until Load has run.
    /// </summary>
    public class Promo
    {
        /// <summary>
        /// Date de la promo
        /// </summary>
        private readonly DateTime _DateVte;
        /// <summary>
        /// No magasin concerné par la promo
        /// </summary>
        private readonly string _No_Magasin;
        /// <summary>
        /// Filtre des articles en promo pour la session
        /// </summary>
        private readonly string _XMLFilterSession = "";
        /// <summary>
        /// Debut de la requete pour lecture article concerné par promo
        /// </summary>
        private readonly string _QueryArticle = "";
        /// <summary>
        /// Debut de la requete pour lecture sous-famille concernée par promo
        /// </summary>
        private readonly string _QueryRFS = "";
        /// <summary>
        /// Liste des promo
        /// </summary>
        private Dictionary<string, PromoGroup> _PromoGroups = new Dictionary<string, PromoGroup>();
        /// <summary>
        /// Liste des Groupe avec au elements promo pour promo
        /// </summary>
        private Dictionary<string, GroupVente> _GroupVentes = new Dictionary<string, GroupVente>();
        /// <summary>
        /// Ligne vente a traité
        /// </summary>
        private TLigVte _LigVte = null;
        /// <summary>
        /// Reglement de remise auto
        /// </summary>
        private readonly TReglement _RemiseAuto = null;

        /// <summary>
        /// Builds the two base queries that each promo unit's filter later extends with a WHERE
        /// clause: one selects no_critmod through the model join, the other selects
        /// no_sous_famille.
        /// </summary>
        public Promo(DateTime DateVte, string No_Magasin, TReglement RemiseAuto, string XMLFilter)
        {
            this._DateVte = DateVte;
            this._XMLFilterSession = XMLFilter;
            this._No_Magasin = No_Magasin;
            this._RemiseAuto = RemiseAuto;
            StringBuilder StrBld = new StringBuilder();
            StrBld.Append("SELECT ");
            StrBld.Append("no_critmod ");
            StrBld.Append("FROM critmod AS c ");
            StrBld.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");
            this._QueryArticle = StrBld.ToString();
            StringBuilder StrBld2 = new StringBuilder();
            StrBld2.Append("SELECT ");
            StrBld2.Append("no_sous_famille ");
            StrBld2.Append("FROM sous_famille AS sf ");
            this._QueryRFS = StrBld2.ToString();
        }

        /// <summary>
        /// Runs in three stages. One query loads the groups and units valid on _DateVte for
        /// _No_Magasin. Then, for each unit, one query collects its models and, for groups selling
        /// by sub-family, a second collects its sub-families. _PromoGroups is replaced only at the
        /// end.
        /// </summary>
        public void Load(DesignProgress.Traitment Traitment, RepGestionSQL.ISqlConnectionsPool Pool, IParamsValues Params)
        {
            StringBuilder SqlStr = new StringBuilder();
            SqlStr.Append("SELECT  ");
            SqlStr.Append("pg.no_promogroup, pg.pourcentage, pg.libelle, pg.vterfs, pg.solde, pu.no_promounite, pu.qte, pu.filtrexml,pg.isnonlimite, pg.isfixe, pg.pvfixe, pg.isdernier ");
            SqlStr.Append("FROM promounite AS pu ");
            SqlStr.Append("LEFT JOIN promogroup AS pg ON(pu.no_promogroup = pg.no_promogroup) ");
            SqlStr.Append("LEFT JOIN lotplan AS lp ON(lp.no_lotplan = pg.no_lotplan) ");
            SqlStr.Append("LEFT JOIN lotplanmagasin AS lpm ON(lp.no_lotplan = lpm.no_lotplan) ");
            // A null start or end date in lotplan leaves that side of the period open; quotes in
            // the store number are doubled so it can sit inside the SQL string literal.
            SqlStr.AppendFormat("WHERE (lp.datedebut IS NULL OR lp.datedebut <= '{0}') AND (lp.datefin IS NULL OR lp.datefin >= '{0}') AND lpm.no_magasin = '{1}' ", StringSQL.FormatSQLDate(this._DateVte), (this._No_Magasin ?? "").Replace("'", "''"));
            // The session filter is applied to the whole promo query, and any SQL it yields is
            // appended as an extra AND condition.
            FilterComponent Fc = new UserFilterComponent(Pool, Params, this._XMLFilterSession, SqlStr.ToString());
            Fc.FilterQuery(SqlStr.ToString());
            string StrFilter = Fc.SQLFilter;
            if (StrFilter != "") SqlStr.AppendFormat("AND {0} ", StrFilter);
            // These two components carry the session filter and are handed to the row callback,
            // which swaps in each unit's own XML filter to build that unit's article and
            // sub-family queries.
            FilterComponent ArticleFc = new UserFilterComponent(Pool, Params, this._XMLFilterSession);
            ArticleFc.FilterQuery(this._QueryArticle);

            FilterComponent RFSFc = new UserFilterComponent(Pool, Params, this._XMLFilterSession);
            RFSFc.FilterQuery(this._QueryRFS);

            SQLDirectReader Loader = new SQLDirectReader(Pool, SqlStr.ToString());
            Loader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(this.Loader_DatasTraitment);
            // The components go in this order because Loader_DatasTraitment reads the article one
            // at index 0 and the sub-family one at index 1 of ContextDatas.
            Loader.Execute(Traitment, ArticleFc, RFSFc);
            // Loader_DatasTraitment stores its dictionary in ContextReturnData, which is read back
            // here.
            Dictionary<string, PromoGroup> Datas = (Dictionary<string, PromoGroup>)Loader.ContextReturnData;
            foreach (PromoGroup Pg in Datas.Values)
            {
                foreach (PromoUnite PromoU in Pg.PromoUnites)
                {
                    SQLDirectReader LoaderModele = new SQLDirectReader(Pool, PromoU.RequeteArticle);
                    LoaderModele.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(this.LoaderModele_DatasTraitment);
                    LoaderModele.Execute(Traitment, PromoU);
                    // Sub-families are loaded only for groups selling by sub-family, the only case
                    // where RequeteRFS was set.
                    if (Pg.VteRFS)
                    {
                        SQLDirectReader LoaderRFS = new SQLDirectReader(Pool, PromoU.RequeteRFS);
                        LoaderRFS.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(this.LoaderRFS_DatasTraitment);
                        LoaderRFS.Execute(Traitment, PromoU);
                    }
                }
            }
            // The loaded set is swapped in with one assignment under a lock on this instance,
            // rather than filled in place.
            lock (this)
            {
                this._PromoGroups = Datas;
            }
        }
        /// <summary>
        /// Fills the promo unit passed as context with each sub-family number returned; CancelCheck
        /// on each row lets the progress treatment stop the read.
        /// </summary>
        private void LoaderRFS_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            PromoUnite PromoUnites = (PromoUnite)((object[])Reader.ContextDatas)[0];
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                PromoUnites.AddSousFamille(SqlDataResult.DataReader.GetString(0));
            }
        }
        /// <summary>
        /// Same as the sub-family reader, but fills the unit's model set from the no_critmod
        /// values.
        /// </summary>
        private void LoaderModele_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            PromoUnite PromoUnites = (PromoUnite)((object[])Reader.ContextDatas)[0];
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                PromoUnites.AddModeles(SqlDataResult.DataReader.GetString(0));
            }
        }
        /// <summary>
        /// Turns the rows of the main promo query into PromoGroups with their PromoUnites. Each row
        /// is one unit, so a group seen on several rows is created once from its first row, and
        /// later rows only add units.
        /// </summary>
        private void Loader_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            FilterComponent FcArticle = (FilterComponent)((object[])Reader.ContextDatas)[0];
            FilterComponent FcRfs = (FilterComponent)((object[])Reader.ContextDatas)[1];

            Dictionary<string, PromoGroup> PromoGroups = new Dictionary<string, PromoGroup>();
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                string ClefPromoGroup = SqlDataResult.DataReader.GetString(0);
                PromoGroup Pg;
                // Column indexes follow the SELECT order in Load: 1 pourcentage, 2 libelle, 3
                // vterfs, 4 solde, 8 isnonlimite, 9 isfixe, 10 pvfixe, 11 isdernier.
                if (!PromoGroups.ContainsKey(ClefPromoGroup))
                {
                    Pg = new PromoGroup();
                    Pg.Pourcentage = SqlDataResult.DataReader.GetDecimal(1);
                    Pg.Libelle = SqlDataResult.DataReader.GetString(2);
                    Pg.VteRFS = SqlDataResult.DataReader.GetBoolean(3);
                    Pg.Solde = SqlDataResult.DataReader.GetBoolean(4);
                    Pg.IsFixe = SqlDataResult.DataReader.GetBoolean(9);
                    Pg.PvFixe = SqlDataResult.DataReader.GetDecimal(10);
                    Pg.IsNonLimite = SqlDataResult.DataReader.GetBoolean(8);
                    Pg.isDernier = SqlDataResult.DataReader.GetBoolean(11);
                    PromoGroups.Add(ClefPromoGroup, Pg);
                }

                PromoUnite Pu = new PromoUnite(PromoGroups[ClefPromoGroup]);
                Pu.No_PromoUnite = SqlDataResult.DataReader.GetString(5);
                Pu.Qte = SqlDataResult.DataReader.GetInt32(6);
                // Setting XMLFilter on the shared component turns the unit's filtrexml into
                // SQLFilter; an empty result leaves the base query unfiltered, so the unit takes
                // every model it returns.
                FcArticle.XMLFilter = SqlDataResult.DataReader.GetString(7);
                if (FcArticle.SQLFilter == "")
                    Pu.RequeteArticle = this._QueryArticle;
                else
                    Pu.RequeteArticle = string.Format("{0} WHERE {1}", _QueryArticle, FcArticle.SQLFilter);
                // The same XML filter is translated a second time against the sub-family query,
                // only for groups selling by sub-family.
                if (PromoGroups[ClefPromoGroup].VteRFS)
                {
                    FcRfs.XMLFilter = SqlDataResult.DataReader.GetString(7);
                    if (FcRfs.SQLFilter == "")
                        Pu.RequeteRFS = this._QueryRFS;
                    else
                        Pu.RequeteRFS = string.Format("{0} WHERE {1}", this._QueryRFS, FcRfs.SQLFilter);
                }
                PromoGroups[ClefPromoGroup].PromoUnites.Add(Pu);

            }
            Reader.ContextReturnData = PromoGroups;
        }
        /// <summary>
        /// récupération des détails de vente concernés par les promos en cours
        /// </summary>
        internal void Recolte()
        {
            // Without a sale line set by SetDebit, nothing is collected.
            if (this._LigVte == null) return;
            foreach (TDetVte U in this._LigVte.DetVtes)
            {
                // Details in simple quarantine never join a group.
                if (U.Quarantaine == TypeQuarantaine.QuarantaineSimple) continue;
                string Clef = "";
                // The key is "F" plus the sub-family for sales by sub-family and "A" plus the
                // model number otherwise, so model 123 gives "A123"; a detail with no model
                // ("%nil%", empty or null) is skipped.
                if (U.IsVteRFS)
                    Clef = "F" + U.No_Sous_Famille;
                else if (U.No_Critmod != "%nil%" && U.No_Critmod != "" && U.No_Critmod != null)
                    Clef = "A" + U.No_Critmod;
                else
                {
                    continue;
                }

                //Si le groupe n'existe pas, ou si le detail n'est pas en solde, alors je vais cherché les articles en promo concerné par cette vente et donc par ce detail
                if (!this._GroupVentes.ContainsKey(Clef) || !U.IsSoldeOrPromo)
                {
                    // A new key, or any detail not already on sale or promo, is matched against
                    // every unit of every loaded group; a detail on sale or promo under a known
                    // key skips the search and goes to the else branch.
                    foreach (PromoGroup Pg in this._PromoGroups.Values)
                    {
                        // Details already on sale or promo only match groups that allow sales, and
                        // sub-family details only match sub-family groups.
                        if (U.IsSoldeOrPromo && !Pg.Solde) continue;
                        if (U.IsVteRFS && !Pg.VteRFS) continue;
                        foreach (PromoUnite Pu in Pg.PromoUnites)
                        {
                            // je cherche la promo pour l'article
                            bool IsPromo = false;
                            if (U.IsVteRFS)
                                IsPromo = Pu.ExisteRFS(U.No_Sous_Famille);
                            else if (U.No_Critmod != "%nil%" && U.No_Critmod != "" && U.No_Critmod != null)
                                IsPromo = Pu.ExisteModele(U.No_Critmod);
                            else
                            {
                                continue;
                            }
                            // A group is created only for a key that matched at least one unit, so
                            // a detail matching no unit is left out; each unit is listed once per
                            // key.
                            if (IsPromo)
                            {
                                if (!this._GroupVentes.ContainsKey(Clef))
                                {
                                    GroupVente gv = new GroupVente(Clef);
                                    this._GroupVentes.Add(Clef, gv);
                                }
                                if (!this._GroupVentes[Clef].PromoUnites.Contains(Pu))
                                    this._GroupVentes[Clef].PromoUnites.Add(Pu);
                                this._GroupVentes[Clef].AddDetVte(U);
                            }
                        }
                    }
                }
                else
                {
                    // The detail joins the existing group and reuses the units found for it,
                    // without the eligibility tests above; PromoValide applies them again.
                    this._GroupVentes[Clef].AddDetVte(U);
                }
            }
        }
        /// <summary>
        /// Ligne vente associée
        /// </summary>
        /// <param name="LigVte"></param>
        public void SetDebit(TLigVte LigVte)
        {
            // Clearing the groups drops the previous line's results; Recolte rebuilds them for the
            // new line.
            this._GroupVentes.Clear();
            this._LigVte = LigVte;
        }
        /// <summary>
        /// Builds one PossibiliteGroup per group and unit pair from the collected details, drops
        /// every group that cannot be fully filled, then asks _Max for the best combination; the
        /// result is null when no group fits.
        /// </summary>
        internal List<PromoEncours> PromoValide()
        {
            Dictionary<string, GroupVente> _Ventes = this._GroupVentes;
            // Maps each promo group to those of its units that received at least one eligible
            // detail.
            Dictionary<PromoGroup, Dictionary<PromoUnite, PossibiliteGroup>> DicPossible = new Dictionary<PromoGroup, Dictionary<PromoUnite, PossibiliteGroup>>();
            foreach (GroupVente Gv in _Ventes.Values)
            {
                foreach (PromoUnite Pu in Gv.PromoUnites)
                {
                    PromoUnite PromoU = Pu;
                    PromoGroup PromoG = PromoU.Parent;
                    foreach (TDetVte DetV in Gv.DetVtes.Keys)
                    {
                        // The same tests as in Recolte, repeated per detail because Recolte's else
                        // branch adds details without them.
                        if (DetV.Quarantaine == TypeQuarantaine.QuarantaineSimple) continue;
                        if (DetV.IsSoldeOrPromo && !PromoG.Solde) continue;
                        if (DetV.IsVteRFS && !PromoG.VteRFS) continue;
                        if (!DicPossible.ContainsKey(PromoG))
                        {
                            DicPossible.Add(PromoG, new Dictionary<PromoUnite, PossibiliteGroup>());
                        }
                        if (!DicPossible[PromoG].ContainsKey(PromoU))
                        {
                            PossibiliteGroup Possib = new PossibiliteGroup(PromoU);
                            DicPossible[PromoG].Add(PromoU, Possib);
                        }
                        DicPossible[PromoG][PromoU].AddDetVte(DetV);
                    }
                }
            }
            List<PromoGroup> ListRemove = new List<PromoGroup>();
            foreach (KeyValuePair<PromoGroup, Dictionary<PromoUnite, PossibiliteGroup>> Enregistrement in DicPossible)
            {
                // A group is kept only if every one of its units received details; the count check
                // catches most gaps, and the ContainsKey check below catches the rest.
                if (Enregistrement.Key.PromoUnites.Count != Enregistrement.Value.Count)
                {
                    ListRemove.Add(Enregistrement.Key);
                    continue;
                }
                foreach (PromoUnite Pu in Enregistrement.Key.PromoUnites)
                {
                    PromoUnite PromoU = Pu;
                    if (!Enregistrement.Value.ContainsKey(PromoU))
                    {
                        ListRemove.Add(Enregistrement.Key);
                        break;
                    }
                    // Indices are sorted once by descending unit price, and Trier records this, so
                    // _MaxGroup always takes the most expensive units first.
                    if (!Enregistrement.Value[PromoU].Trier)
                    {
                        Enregistrement.Value[PromoU].Indices.Sort(_SortIndice);
                        Enregistrement.Value[PromoU].Trier = true;
                    }
                    // Qte is the net unit count, sales +1 and cancellations -1, so 3 sold and 1
                    // cancelled gives 2. One unit below its required quantity, or asking for zero
                    // or less, removes the whole group.
                    int Qte = 0;
                    foreach (PossibiliteGroup.Indice Indice in Enregistrement.Value[PromoU].Indices)
                    {
                        if (Indice.DetVte.Quarantaine == TypeQuarantaine.QuarantaineSimple) continue;
                        Qte += Indice.Qte;
                    }
                    if (Qte < PromoU.Qte || PromoU.Qte <= 0)
                    {
                        ListRemove.Add(Enregistrement.Key);
                        break;
                    }
                }
            }
            // Removal waits until here because DicPossible cannot change while it is being
            // enumerated.
            foreach (PromoGroup PromoG in ListRemove) DicPossible.Remove(PromoG);


            // The search starts with no unit used and a running total of zero.
            Dictionary<PossibiliteGroup.Key, bool> Deja = new Dictionary<PossibiliteGroup.Key, bool>();
            decimal Prix = 0;
            return this._Max(DicPossible, Deja, null, ref Prix);
        }

        /// <summary>
        /// Tries each promo group as the next one to apply, given the units already used, then
        /// recurses on what remains. It thus explores every order and repetition of groups, keeps
        /// the list with the highest total, and its cost grows quickly with the number of groups.
        /// On entry Remises holds the discount of the promo the caller just added (0 at the top).
        /// </summary>
        private List<PromoEncours> _Max(Dictionary<PromoGroup, Dictionary<PromoUnite, PossibiliteGroup>> DicPossible, Dictionary<PossibiliteGroup.Key, bool> DejaUtiliser, List<PromoEncours> PromoEncourss, ref decimal Remises)
        {
            bool ReMaxVte = false;
            decimal TotalMax = 0;
            List<PromoEncours> ListMax = PromoEncourss;
            foreach (KeyValuePair<PromoGroup, Dictionary<PromoUnite, PossibiliteGroup>> Enregistrement in DicPossible)
            {
                // Null when the group cannot be filled from the units still free.
                PromoEncours Pe = this._MaxGroup(Enregistrement, DejaUtiliser);
                if (Pe != null)
                {
                    //Recup les possibilité deja utilisé
                    Dictionary<PossibiliteGroup.Key, bool> DejaUtiliserAvecPe = new Dictionary<PossibiliteGroup.Key, bool>();
                    // Each branch marks its used units in its own copy, leaving the caller's set
                    // intact for later iterations of the loop.
                    foreach (PossibiliteGroup.Key Ky in DejaUtiliser.Keys)
                    {
                        DejaUtiliserAvecPe.Add(Ky, true);
                    }
                    Pe.AddDeja(DejaUtiliserAvecPe);

                    decimal Total = Pe.Remise;
                    List<PromoEncours> ListMaxPromo = null;

                    if (PromoEncourss != null)
                    {
                        ListMaxPromo = new List<PromoEncours>();
                        //Recup Promo
                        foreach (PromoEncours Toto in PromoEncourss) ListMaxPromo.Add(Toto);
                    }
                    else
                        ListMaxPromo = new List<PromoEncours>();

                    ListMaxPromo.Add(Pe);
                    // Candidate of this promo alone on top of the caller's discount: with Remises
                    // 5 and Total 3 it is 8. TotalMax starts at 0, so only a positive total is
                    // ever kept.
                    if (TotalMax < Total + Remises)
                    {
                        ReMaxVte = true;
                        ListMax = ListMaxPromo;
                        TotalMax = Total + Remises;
                    }
                    // Total goes in as this promo's discount and, when the deeper call finds a
                    // continuation, comes back as this promo plus its best continuation. With
                    // promos worth 5, 3 and 2 chained, the third level returns 3+2, the second
                    // level compares 5+5 = 10, and 10 is passed back up.
                    ListMaxPromo = _Max(DicPossible, DejaUtiliserAvecPe, ListMaxPromo, ref Total);
                    if (TotalMax < Total + Remises && ListMaxPromo != null)
                    {
                        ListMax = ListMaxPromo;
                        TotalMax = Total + Remises;
                    }
                }
            }
            // Returns null, with Remises unchanged, when no group could add a positive total; the
            // caller reads this as no further promo.
            if (!ReMaxVte) return null;
            Remises = TotalMax;
            return ListMax;
        }

        /// <summary>
        /// Builds one application of the group by taking, for each of its units, the free indices
        /// in sorted order; returns null as soon as one unit cannot reach its quantity.
        /// </summary>
        private PromoEncours _MaxGroup(KeyValuePair<PromoGroup, Dictionary<PromoUnite, PossibiliteGroup>> Enregistrement, Dictionary<PossibiliteGroup.Key, bool> DejaUtiliser)
        {

            PromoGroup Pg = Enregistrement.Key;
            PromoEncours Pe = new PromoEncours(Pg);
            // DejaGroupe stops one unit of the sale from filling two units of the same group.
            Dictionary<PossibiliteGroup.Key, bool> DejaGroupe = new Dictionary<PossibiliteGroup.Key, bool>();
            foreach (PromoUnite Pu in Pg.PromoUnites)
            {
                List<PossibiliteGroup.Indice> IndicesUtilisee = new List<PossibiliteGroup.Indice>();
                PossibiliteGroup Pos = Enregistrement.Value[Pu];
                int CompteurIndicesUtilisee = 0;
                foreach (PossibiliteGroup.Indice Indice in Pos.Indices)
                {
                    if (Indice.DetVte.Quarantaine == TypeQuarantaine.QuarantaineSimple) continue;
                    // The walk stops at the first index that is not a sale, so no later index is
                    // taken for this unit.
                    if (Indice.Qte <= 0) break;
                    if (!DejaUtiliser.ContainsKey(Indice.Key) && !DejaGroupe.ContainsKey(Indice.Key))
                    {
                        // Together the counter and the list append the chosen index; the
                        // placeholder Indice is overwritten on the next line.
                        if (IndicesUtilisee.Count <= CompteurIndicesUtilisee)
                            IndicesUtilisee.Add(new PossibiliteGroup.Indice());
                        IndicesUtilisee[CompteurIndicesUtilisee] = Indice;
                        DejaGroupe[Indice.Key] = true;
                        CompteurIndicesUtilisee++;
                        // A limited group stops at Pu.Qte indices: with Qte 2 and unit prices 10,
                        // 8 and 5 it takes 10 and 8. A non-limited group takes every free index.
                        if (!Pu.Parent.IsNonLimite && CompteurIndicesUtilisee == Pu.Qte) break;
                    }
                }
                // Limited groups need exactly Pu.Qte indices, non-limited ones at least Pu.Qte.
                if (!Pu.Parent.IsNonLimite)
                {
                    if (!(CompteurIndicesUtilisee == Pu.Qte)) return null;
                }
                else if (CompteurIndicesUtilisee < Pu.Qte)
                    return null;
                Pe.AddIndice(IndicesUtilisee.ToArray());
            }
            return Pe;
        }

        /// <summary>
        /// Comparison for List.Sort that puts the higher unit price first.
        /// </summary>
        private int _SortIndice(PossibiliteGroup.Indice X, PossibiliteGroup.Indice Y)
        {
            return -X.PV.CompareTo(Y.PV);
        }

        /// <summary>
        /// Recomputes the line's automatic discounts from scratch. It resets RemiseAuto, regathers
        /// the groups and chooses the promos, then keeps, creates or removes the line's promo
        /// payment before distributing the discount.
        /// </summary>
        public void ValidePromo()
        {
            if (this._LigVte == null) return;
            this._LigVte.ResetRemiseAuto();
            this._GroupVentes.Clear();
            this.Recolte();
            List<PromoEncours> Promos = PromoValide();
            // The line's existing payment with promo behaviour, if any.
            TModReg Remise = this._LigVte.ModRegs.RechercherRemise(ComportementReglement.Promo);
            if (Remise != null)
            {
                //Suppression/quarantaine du promo
                if (Promos == null || Promos.Count == 0 || ParamVente.OptionVente.Promotion)
                {
                    // With no promo found, or with the Promotion option on, the payment is removed
                    // unless it is in simple quarantine; otherwise it is taken out of quarantine
                    // and kept.
                    if (Remise.Quarantaine != TypeQuarantaine.QuarantaineSimple)
                    {
                        this._LigVte.SuppressionReglement(Remise);
                    }
                }
                else
                {
                    Remise.Quarantaine = TypeQuarantaine.NotQuarantaine;
                }
            }
            else
            {
                /*Creation */
                if (!ParamVente.OptionVente.Promotion && Promos != null && Promos.Count != 0)
                {
                    // A new promo payment is made from a copy of the remise-auto payment, only
                    // when the option is off and at least one promo applies.
                    Remise = new TModReg();
                    Remise.SetReglement((TReglement)this._RemiseAuto.Clone());
                    Remise.No_LigVte = this._LigVte.No_Interne;
                    this._LigVte.ModRegs.Add(Remise);
                }
            }
            // A non-null list from PromoValide always holds at least one promo, since _Max returns
            // null otherwise.
            if (Promos == null) return;
            // With the option off, the discount goes into the payment amount as well as onto the
            // details; with it on, only the details change.
            if (!ParamVente.OptionVente.Promotion)
            {
                if (Remise != null)
                    this._CalculRemiseAuto(Remise, Promos);
            }
            else
                this._RepartitionPromo(Promos);
        }

        /// <summary>
        /// Spreads each chosen promo's discount over the details behind its indices and marks the
        /// line as having a promo; the payment is not touched.
        /// </summary>
        private void _RepartitionPromo(List<PromoEncours> Promos)
        {
            bool Dernier = false;
            foreach (PromoEncours Pe in Promos)
            {
                // Reading Remise first also sets PvMoinsChere, and Pourcentage for fixed-price
                // groups, on the PromoGroup that the loop below reads.
                decimal RemarwiseTemp = Pe.Remise;
                // Every index but the last gets its own share, and the last takes what is left, so
                // the shares always add up to Remise. With two decimals, 15% on unit prices 10, 10
                // and 3.33 gives Remise 3.50, shares of 1.50 and 1.50, and 0.50 for the last.
                for (int Cpt = 0; Cpt < Pe.Indices.Count - 1; Cpt++)
                {
                    PossibiliteGroup.Indice Indice = Pe.Indices[Cpt];
                    decimal ReductionAuto = 0;
                    // For a cheapest-item group, the whole Remise goes to the first index priced
                    // at PvMoinsChere. Dernier spans the whole promo list, so this happens for at
                    // most one index across all promos; other indices get nothing, and the last
                    // still takes the remainder.
                    if (Pe.PromoGroup.isDernier)
                    {
                        if (Indice.PV == Pe.PromoGroup.PvMoinsChere && !Dernier)
                        {
                            ReductionAuto = Pe.Remise;
                            Dernier = true;
                        }
                    }
                    else
                        ReductionAuto = Math.Round((Indice.PV * Pe.PromoGroup.Pourcentage), CurrentUser.Params.Comportement.TailleDecimal);
                    RemarwiseTemp -= ReductionAuto;
                    // RemiseAuto accumulates, because one detail can back several indices and
                    // promos; ValidePromo resets it beforehand.
                    Indice.DetVte.RemiseAuto += ReductionAuto;
                }
                PossibiliteGroup.Indice IndiceA = Pe.Indices[Pe.Indices.Count - 1];
                IndiceA.DetVte.RemiseAuto += RemarwiseTemp;
            }
            this._LigVte.Promo = true;
        }

        /// <summary>
        /// Calcul la remise totale d une vente
        /// </summary>
        /// <param name="Remise">Reglement remise auto</param>
        /// <param name="Promos"></param>
        private void _CalculRemiseAuto(TModReg Remise, List<PromoEncours> Promos)
        {
            // Same distribution as _RepartitionPromo, with Total also summing the promos'
            // discounts for the payment amount.
            decimal Total = 0;
            bool Dernier = false;
            foreach (PromoEncours Pe in Promos)
            {
                decimal RemarwiseTemp = Pe.Remise;
                Total += RemarwiseTemp;
                for (int Cpt = 0; Cpt < Pe.Indices.Count - 1; Cpt++)
                {
                    PossibiliteGroup.Indice Indice = Pe.Indices[Cpt];
                    decimal ReductionAuto = 0;
                    if (Pe.PromoGroup.isDernier)
                    {
                        if (Indice.PV == Pe.PromoGroup.PvMoinsChere && !Dernier)
                        {
                            ReductionAuto = Pe.Remise;
                            Dernier = true;
                        }
                    }
                    else
                        ReductionAuto = Math.Round((Indice.PV * Pe.PromoGroup.Pourcentage), CurrentUser.Params.Comportement.TailleDecimal);
                    RemarwiseTemp -= ReductionAuto;
                    Indice.DetVte.RemiseAuto += ReductionAuto;
                }
                PossibiliteGroup.Indice IndiceA = Pe.Indices[Pe.Indices.Count - 1];
                IndiceA.DetVte.RemiseAuto += RemarwiseTemp;
            }
            // The payment carries the rounded total; a zero total removes the payment from the
            // line.
            if (Total != 0)
            {
                Remise.Rg = Math.Round(Total, CurrentUser.Params.Comportement.TailleDecimal);
            }
            else
            {
                this._LigVte.SuppressionReglement(Remise);
            }
        }

    }
    /// <summary>
    /// Promo bound to the front-end session filter, the application's shared connection list and
    /// the current user's parameters.
    /// </summary>
    public class PromFE : Promo
    {
        public PromFE(DateTime DateVte, string No_Magasin, TReglement RemiseAuto)
            : base(DateVte, No_Magasin, RemiseAuto, ExtractionWindow.FrontEndFilterComponent.CurrentSessionFF.ToXML())
        {
        }
        /// <summary>
        /// Starts the load as a progress treatment on the given form with BeginExecute;
        /// Load(Traitment, ...) then runs inside the treatment's callback.
        /// </summary>
        public void Load(AvForm.VForm Form)
        {
            DesignProgress.Traitment P = new DesignProgress.Traitment();
            P.TraitmentProc += delegate(DesignProgress.Traitment Source, ProgressStats Stats)
            {
                this.Load(Source, LienSGBDM.SGBDM.ListeConnexions, Parametre.CurrentUser.Params);
            };
            P.BeginExecute(Form);
        }
        /// <summary>
        /// Loads inside a treatment the caller is already running.
        /// </summary>
        public void Load(DesignProgress.Traitment Source)
        {
            this.Load(Source, LienSGBDM.SGBDM.ListeConnexions, Parametre.CurrentUser.Params);
        }
    }
    /// <summary>
    /// Promo en cours d'execution
    /// Stock en mémoire pour gestion me temps de calcul
    /// Je calcule d'abord toutes les possibilités que je peux avec les articles envoyer 
    /// je test cahque possibilité en calculant si il y a assez d'article
    /// je mets tte les possibilitéés possible dans une liste , que je test en en rajoutant une a chaque fois
    /// Si une possibilité mais une promo en moins ou la ligne de vente n a plus de detvte dispo je retire la possibilité
    /// je test toutes les combinaison avec 1,2 ... N possibilité pour avoir toutes les combinaisons possibe sans dp
    /// Une fois les combinaison fini je prend celle qui a la remise max
    /// </summary>
    internal sealed class PromoEncours
    {
        /// <summary>
        /// Prommogroup associé pour cette promo encours
        /// </summary>
        public readonly PromoGroup PromoGroup = null;
        /// <summary>
        /// Indices concernés par cette promo
        /// </summary>
        internal List<PossibiliteGroup.Indice> Indices = new List<PossibiliteGroup.Indice>();
        /// <summary>
        /// Total des prix unitaire des indices
        /// </summary>
        private decimal _TotalBonus = 0;
        /// <summary>
        /// Article le moins cher
        /// </summary>
        private decimal _MoinsChere = 0;

        /// <summary>
        /// remises
        /// </summary>
        public decimal Remise
        {
            // Computes the discount from the collected indices. As a side effect it writes helper
            // values into the shared PromoGroup, so each read can change the group's Pourcentage,
            // PvDernier and PvMoinsChere.
            get
            {
                // Cheapest-item group: the cheapest unit price is brought down to PvDernier, and
                // the difference is the discount. With a cheapest price of 10 and Pourcentage 0.3,
                // PvDernier is 3 and the discount 7; with a fixed price of 4 instead, the discount
                // is 6.
                if (this.PromoGroup.isDernier)
                {
                    PromoGroup.PvMoinsChere = this._MoinsChere;

                    if (this.PromoGroup.IsFixe)
                    {
                        this.PromoGroup.Pourcentage = 0;
                        this.PromoGroup.PvDernier = this.PromoGroup.PvFixe;
                    }
                    else
                        this.PromoGroup.PvDernier = Math.Round(((decimal)this._MoinsChere * this.PromoGroup.Pourcentage), CurrentUser.Params.Comportement.TailleDecimal);
                    return this._MoinsChere - this.PromoGroup.PvDernier;
                }
                else
                {
                    // Fixed-price group: the discount is the collected total minus PvFixe, and
                    // Pourcentage is set to the matching fraction for the per-index split; total
                    // 30 and PvFixe 24 give 6 and 0.2, and a zero total gives Pourcentage 0.
                    // Otherwise the discount is the total times Pourcentage, rounded to the user's
                    // decimal setting.
                    if (this.PromoGroup.IsFixe)
                    {
                        if (this._TotalBonus != 0)
                            this.PromoGroup.Pourcentage = (this._TotalBonus - this.PromoGroup.PvFixe) / this._TotalBonus;
                        else
                            this.PromoGroup.Pourcentage = 0;
                        return this._TotalBonus - this.PromoGroup.PvFixe;
                    }
                    else
                        return Math.Round(((decimal)this._TotalBonus * this.PromoGroup.Pourcentage), CurrentUser.Params.Comportement.TailleDecimal);
                }
            }
        }


        public PromoEncours() { }

        public PromoEncours(PromoGroup PromoGroup)
        {
            this.PromoGroup = PromoGroup;
        }

        /// <summary>
        /// _TotalBonus keeps adding across calls, while _MoinsChere restarts at each call; after
        /// several calls it is the lowest price among the last call's indices only.
        /// </summary>
        public void AddIndice(PossibiliteGroup.Indice[] Indices)
        {
            this._MoinsChere = decimal.MaxValue;
            this.Indices.AddRange(Indices);
            foreach (PossibiliteGroup.Indice Indice in Indices)
            {
                this._TotalBonus += Indice.PV;
                if (this._MoinsChere > Indice.PV) this._MoinsChere = Indice.PV;
            }
        }

        /// <summary>
        /// Marks each index of this promo as used in the given set; keys already present stay as
        /// they are.
        /// </summary>
        public void AddDeja(Dictionary<PossibiliteGroup.Key, bool> Deja)
        {
            foreach (PossibiliteGroup.Indice Indice in this.Indices)
            {
                if (!Deja.ContainsKey(Indice.Key)) Deja.Add(Indice.Key, true);
            }
        }
    }
}
