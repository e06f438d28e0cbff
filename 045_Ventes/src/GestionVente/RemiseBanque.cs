/*
 * Lets the user enter, for each currency, the cash amount banked for one sale day, and saves it on
 * that day's gestioncaisse lines. SetBrowseContext must first receive the sale and a message
 * template. ModificationTClassWrites then loads the existing lines and fills the grid.
 * Implementation copies the grid amounts onto the lines and keeps one message per changed amount
 * in a shared list. AddInstructions and WritingData turn that list into log entries and printed
 * control-strip lines.
 */
using System;
using System.Collections.Generic;
using AvTextBox;
using GestionBase.ClassWrite;
using LoadResources;
using RepGestionBase.Utilitaire;
using RepGestionBase.Utilitaire.MessageLog;

namespace Ventes.GestionVente
{
    /// <summary>
    /// Remise en banque d'une journée de ventes : la remise en espèces de chaque monnaie de la caisse
    /// (gestioncaisse.remiseespece), chaque changement tracé dans le journal et imprimé sur la bande de contrôle.
    /// </summary>
    public class RemiseBanque : TemplateRecord.RecordTClassWrites
    {
        private Browse.Browse browse1;
        private Browse.BrowseColumnHeader bMonnaie;
        private Browse.BrowseColumnHeader bMontant;

        private InfoVente _InfoVente = null;
        private MsgLogin _MsgLogin = null;
        /// <summary>
        /// Holds the messages for amounts changed in the last Implementation pass, which
        /// AddInstructions and WritingData later read; every access locks the list itself.
        /// </summary>
        private readonly List<MsgLogin> _ListMsgLogin = new List<MsgLogin>();

        public RemiseBanque() : base()
        {
            browse1 = new Browse.Browse();
            bMonnaie = new Browse.BrowseColumnHeader();
            bMontant = new Browse.BrowseColumnHeader();
            bMonnaie.ChampSQL = "mon.nom";
            bMonnaie.Text = LoadPack.Translate("Monnaies");
            bMonnaie.FormatChamp = RepCommon.ColumnCasing.FirstUpper;
            bMonnaie.Width = 150;
            // COALESCE shows 0 for a currency that has no gestioncaisse row yet, because the table
            // is LEFT JOINed.
            bMontant.ChampSQL = "COALESCE(g.remiseespece, 0)";
            bMontant.Text = LoadPack.Translate("Montants");
            bMontant.FormatChamp = RepCommon.ColumnCasing.Money;
            // This is the only editable column, and Montant reads what is typed here from data[1].
            bMontant.ColonneEdit = true;
            bMontant.TypeSaisie = 1;
            bMontant.Width = 60;
            browse1.Columns.AddRange(new Listes.BColumnHeader[] { bMonnaie, bMontant });
            // GetChampDeReference returns this value for each row, and Implementation matches it
            // against each cash line's No_Monnaies.
            browse1.SqlChampDeReference = "mon.no_monnaies";
            browse1.SaisieBox = true;
            browse1.MonoLecture = true;
            browse1.Dock = System.Windows.Forms.DockStyle.Fill;
            browse1.Name = "browse1";
            AvRControlMonetaire montant = new AvRControlMonetaire();
            browse1.ControlSaisies.Add(montant);
            Controls.Add(browse1);
            Size = new System.Drawing.Size(251, 191);
        }

        /// <summary>
        /// Data : la vente (InfoVente) puis le modèle des messages du journal (MsgLogin).
        /// </summary>
        public override void SetBrowseContext(object Data)
        {
            // Data must be an object array with the sale at index 0 and the message template at
            // index 1; any other shape fails on these casts.
            _InfoVente = (InfoVente)((object[])Data)[0];
            _MsgLogin = (MsgLogin)((object[])Data)[1];
        }

        /// <summary>
        /// Casting to the base type makes the call bind to the object overload, so the whole array
        /// reaches the override above instead of calling this params overload again.
        /// </summary>
        public void SetBrowseContext(params object[] Data)
        {
            ((TemplateRecord.RecordObjectControl)this).SetBrowseContext((object)Data);
        }

        protected override TClassWrites CreationTClassWrites()
        {
            return new LGestionCaisses();
        }

        /// <summary>
        /// Les lignes de caisse de la vente ; la liste montre la monnaie du magasin, la seconde monnaie
        /// et celles des lignes de caisse déjà écrites.
        /// </summary>
        protected override TClassWrites ModificationTClassWrites(RepGestionSQL.SQLDirectReader LoadingTraitment)
        {
            // Loads the existing cash lines of the sale keyed by _Reference; Implementation
            // updates these same objects.
            LGestionCaisses caisses = LGestionCaisses.CreateGestionCaissesOnEntVte(_Reference as string, LoadingTraitment);
            // Single quotes are doubled because the key is placed inside quoted SQL literals
            // below.
            string no = ((_Reference as string) ?? "").Replace("'", "''");
            browse1.SqlAddTable = string.Format("monnaies AS mon LEFT JOIN gestioncaisse AS g ON (g.no_monnaies = mon.no_monnaies AND g.no_entvte = '{0}')", no);
            string monnaies = "'" + (_InfoVente.No_Monnaies ?? "").Replace("'", "''") + "'";
            // The second currency is added only when it was read: for store currency X and a read
            // second currency Y, the list becomes 'X', 'Y'.
            if (_InfoVente.SDMonnaie != null && _InfoVente.SDMonnaie.ReadOk())
                monnaies += ", '" + _InfoVente.SDMonnaie.No_Interne.Replace("'", "''") + "'";
            // A currency is shown if it is in that list or already has a cash line for this sale,
            // so an amount entered earlier in another currency stays editable.
            browse1.SqlAddWhere = string.Format("mon.no_monnaies IN ({1}) OR mon.no_monnaies IN (SELECT no_monnaies FROM gestioncaisse WHERE no_entvte = '{0}')", no, monnaies);
            browse1.GeneListe();
            return caisses;
        }

        protected override string GetSQLTableName()
        {
            return "gestioncaisse";
        }

        protected override string GetTitleOnCreate()
        {
            return LoadPack.Translate("Remise en banque");
        }

        protected override string GetTitleOnUpdate()
        {
            return LoadPack.Translate("Remise en banque");
        }

        /// <summary>
        /// Reporte les montants saisis sur les lignes de caisse (créées au besoin) et garde un message
        /// par montant changé.
        /// </summary>
        protected override void Implementation(TClassWrites TModules)
        {
            LGestionCaisses caisses = (LGestionCaisses)TModules;
            lock (_ListMsgLogin)
            {
                // Each pass starts empty, so saving again does not log or print the same change
                // twice.
                _ListMsgLogin.Clear();
                for (int i = 0; i < browse1.Items.Count; i++)
                {
                    string noMonnaies = Convert.ToString(browse1.GetChampDeReference(i));
                    decimal valeur = Montant(i);
                    LGestionCaisse lg = null;
                    // Linear search for the cash line of this row's currency; the first match is
                    // used.
                    foreach (LGestionCaisse g in caisses)
                        if (g.No_Monnaies == noMonnaies)
                        {
                            lg = g;
                            break;
                        }
                    if (lg == null)
                    {
                        // A currency with no cash line and an amount of 0 gets no new line and no
                        // message.
                        if (valeur == 0)
                            continue;
                        lg = new LGestionCaisse();
                        lg.No_Monnaies = noMonnaies;
                        lg.No_EntVte = (string)_Reference;
                        caisses.Add(lg);
                    }
                    // A message is kept only when the amount changes. An old 120 with 150 entered
                    // gives one message carrying 150, 120 and the currency name from the first
                    // column. Entering 120 again gives no message.
                    if (lg.RemiseEspece != valeur)
                    {
                        // Each message is a copy of the template, completed with the sale's till,
                        // date and store.
                        MsgLogin msg = (MsgLogin)_MsgLogin.Clone();
                        msg.Msg = new MsgLogin.MsgRemiseBanque(valeur, lg.RemiseEspece, browse1.Items[i].data[0].Text);
                        msg.Nofication = true;
                        msg.Caisse = _InfoVente.Caisse;
                        msg.Date = _InfoVente.Date_Vte;
                        msg.CodeMagasin = _InfoVente.Code_Magasin;
                        _ListMsgLogin.Add(msg);
                    }
                    lg.RemiseEspece = valeur;
                }
            }
        }

        /// <summary>
        /// Montant saisi sur la ligne (la case garde la valeur, ou la ligne de valeurs de la colonne).
        /// </summary>
        private decimal Montant(int Ligne)
        {
            // Donnees is either the value itself or an array whose first item is the value; null
            // or DBNull counts as 0, so an empty cell gives 0m.
            object d = browse1.Items[Ligne].data[1].Donnees;
            object v = d is object[] ? ((object[])d)[0] : d;
            return v == null || v is DBNull ? 0m : Convert.ToDecimal(v);
        }

        /// <summary>
        /// Les messages des montants changés, dans le journal de l'application.
        /// </summary>
        protected override void AddInstructions(RepGestionBase.Replication.Instructions instructions)
        {
            lock (_ListMsgLogin)
            {
                // Adds one log instruction per kept message, stamped with today's date and the
                // current token's store and till; the message goes in as XML next to a UTC
                // timestamp field.
                foreach (MsgLogin msg in _ListMsgLogin)
                    instructions.Add(new RepGestionBase.Replication.InstInsToLog(DateTime.Today, LienSGBDM.SGBDM.Replicateur.CurrentToken.NoMagasin, LienSGBDM.SGBDM.Replicateur.CurrentToken.CodeCaisse, TypeLogApplicatif.Information,
                        new RepGestionBase.Replication.Field("Datetime", RepCommon.StringSQL.FormatSQLDateTime(DateTime.UtcNow)),
                        new RepGestionBase.Replication.Field("type", ((int)TypeMessage.Info).ToString()),
                        new RepGestionBase.Replication.Field("TypeMessage", ((int)Typeligne.Normal).ToString()),
                        new RepGestionBase.Replication.Field("Message", new MsgSerialliseur(msg).ToXml())));
            }
        }

        /// <summary>
        /// Après l'écriture, chaque changement est imprimé sur la bande de contrôle.
        /// </summary>
        protected override void WritingData(DesignProgress.Traitment WritingTraitment, object Data)
        {
            // The base write runs first, so printing only starts after it returns.
            base.WritingData(WritingTraitment, Data);
            lock (_ListMsgLogin)
            {
                foreach (MsgLogin msg in _ListMsgLogin)
                {
                    Port.OptionVente pov = new Port.OptionVente();
                    pov.Caisse = msg.Caisse;
                    pov.Code_Magasin = msg.CodeMagasin;
                    pov.Date_Vte = msg.Date;
                    // This cast holds because the only messages added to the list carry a
                    // MsgRemiseBanque.
                    MsgLogin.MsgRemiseBanque rem = (MsgLogin.MsgRemiseBanque)msg.Msg;
                    // Prints the new amount, the old amount and the currency on the control strip,
                    // using the till, store and sale date copied from the message.
                    ImpressionDirect.ParamIDirect.OptionIDirect.PortBand.PrintRemiseBanque(rem.NewRemiseBanque, rem.OldRemiseBanque, rem.Monnaies, pov, (TemplateObjet.ProgressTraitment)WritingTraitment);
                }
            }
        }
    }
}
