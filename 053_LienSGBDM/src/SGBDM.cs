using RepGestionBase;
using System;
using System.Data;
using System.Windows.Forms;
using DesignProgress;
using IOLicence;
using RepClient;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using TemplateObjet;

namespace LienSGBDM
{
    /// <summary>
    /// Le lien du front end avec la base : connexions, réplicateur local (écritures), utilisateur courant.
    /// </summary>
    public static partial class SGBDM
    {
        private static ISqlConnectionsPool _ListeConnexions;
        private static ReplicateurLocal _Replicateur;
        private static readonly object _Lock = new object();

        /// <summary>
        /// Connexions à la base que nomment les réglages (Settings.xml).
        /// </summary>
        public static ISqlConnectionsPool ListeConnexions
        {
            get { return _ListeConnexions ?? SqlConnectionsPool.Default; }
            set { _ListeConnexions = value; }
        }

        /// <summary>
        /// Le réplicateur de ce poste et l'utilisateur qui l'emploie (lu à la première demande).
        /// </summary>
        public static ReplicateurLocal Replicateur
        {
            get
            {
                lock (_Lock)
                {
                    if (_Replicateur == null)
                        _Replicateur = new ReplicateurLocal(ListeConnexions, SqlSettings.Current.UserName);
                    return _Replicateur;
                }
            }
            set
            {
                lock (_Lock)
                    _Replicateur = value;
            }
        }

        /// <summary>
        /// Applique les instructions à la base locale en une transaction. Réponse 250 (Succeed) avec les
        /// numéros écrits (NoReturns en XML), ou 451 (ActionAborted) avec l'erreur, rien n'étant écrit.
        /// </summary>
        public static RepMessage SendToReplicateur(Traitment Source, Instructions Instructions, params string[] No_Magasins)
        {
            try
            {
                using (ContexteMetier c = new ContexteFrontEnd(Source))
                {
                    NoReturns r = c.SendToReplicateur(Instructions);
                    return new RepMessage(RepAnswerStatus.Succeed, r.ToXml());
                }
            }
            catch (Exception e)
            {
                return new RepMessage(RepAnswerStatus.ActionAborted, e.Message);
            }
        }

        public static RepMessage SendToReplicateur(Traitment Source, Instruction Instruction, params string[] No_Magasins)
        {
            return SendToReplicateur(Source, new Instructions { Instruction }, No_Magasins);
        }

        /// <summary>
        /// Même envoi ; la priorité ordonnait la file vers les autres sites, non reconstruite.
        /// </summary>
        public static RepMessage SendToReplicateur(Traitment Source, Enum Priorite, Instructions Instructions)
        {
            return SendToReplicateur(Source, Instructions);
        }

        /// <summary>
        /// Exécute Travail avec un contexte de la base, en arrière-plan avec une fenêtre de progression
        /// quand Parent est dans une fiche affichée (sauf Synchrone), puis Termine s'il a réussi ou
        /// Erreur (qui traite alors l'exception) s'il a échoué.
        /// </summary>
        public static void Action(Control Parent, Action<ContexteFrontEnd> Travail, Action<Traitment> Termine = null, Action<Traitment, Exception> Erreur = null, bool Synchrone = false)
        {
            Action(Parent, Travail, Termine, Erreur == null ? (Func<Traitment, Exception, bool>)null : (Source, Error) => { Erreur(Source, Error); return true; }, Synchrone);
        }
    }

    /// <summary>
    /// Contexte métier du front end : la base de SGBDM, le magasin, la caisse et les droits de l'utilisateur.
    /// </summary>
    public class ContexteFrontEnd : ContexteMetier
    {
        public ContexteFrontEnd(Traitment Source)
            : base(Source as ProgressTraitment, SGBDM.ListeConnexions)
        {
            ReplicateurLocal r = SGBDM.Replicateur;
            RepNoMagasin = r.CurrentService.NoMagasin;
            RepCaisse = r.CurrentToken.CodeCaisse;
            Rights = r.CurrentRights;
            UserParams = Parametre.CurrentUser.Params;
        }
    }

    /// <summary>
    /// Le réplicateur de ce poste : l'utilisateur que nomment les réglages (la connexion n'est pas
    /// reconstruite), ses droits lus dans son profil, la licence, le magasin et la caisse.
    /// </summary>
    public class ReplicateurLocal
    {
        /// <summary>
        /// L'utilisateur courant.
        /// </summary>
        public class Utilisateur
        {
            public string Name = "";
            public string No_Profil = "";
            public TokenKind ProfilToken;
            public string Email = "";
        }

        /// <summary>
        /// Le poste : son magasin et sa caisse.
        /// </summary>
        public class Poste
        {
            public string NoMagasin = "";
            public int CodeCaisse = 1;

            /// <summary>Le numéro de réplication (NUR) de cette base : les 14 bits bas des numéros qu'elle crée.</summary>
            public long BaseNUR
            {
                get { return logger.ULog.AppLog.NUR; }
            }
        }

        public readonly Utilisateur CurrentUser = new Utilisateur();
        public readonly Rights CurrentRights;
        public readonly Poste CurrentToken = new Poste();
        public readonly Poste CurrentService;
        public readonly IOLicence.IOLicence CurrentLicence = new IOLicence.IOLicence();

        public ReplicateurLocal(ISqlConnectionsPool Pool, string UserName)
        {
            CurrentService = CurrentToken;
            IDbConnection cnx = Pool.GetConnection();
            try
            {
                Parametre.Profil profil = Parametre.Profil.Charger(cnx, UserName ?? "");
                CurrentUser.Name = profil.Utilisateur;
                CurrentUser.No_Profil = profil.No_Profil;
                CurrentRights = profil.Rights;
                if (profil.No_Profil != "")
                {
                    using (IDbCommand cmd = cnx.CreateCommand())
                    {
                        cmd.CommandText = "SELECT token, no_magasin FROM profil WHERE no_profil = " + Convert.ToInt64(profil.No_Profil);
                        using (IDataReader r = cmd.ExecuteReader())
                        {
                            if (r.Read())
                            {
                                CurrentUser.ProfilToken = (TokenKind)Convert.ToInt32(r.GetValue(0));
                                CurrentToken.NoMagasin = r.IsDBNull(1) ? "" : Convert.ToString(r.GetValue(1));
                            }
                        }
                    }
                }
            }
            finally
            {
                Pool.ReleaseConnection(cnx);
            }
        }

        /// <summary>
        /// Requête de traitement au réplicateur ("TRAITMENT &lt;Nom&gt; &lt;args&gt;", "MAJVTE &lt;ParameCaisse&gt;",
        /// "LAUNCHCRON new &lt;args&gt;"), exécutée au nom de l'utilisateur courant : 250 (Succeed) avec les
        /// numéros écrits dont le journal du traitement (NoReturns en XML), 500 (SyntaxError) pour une
        /// commande ou un traitement inconnu, 451 (ActionAborted) avec l'erreur.
        /// </summary>
        public RepMessage Send(Traitment Source, object Requete)
        {
            NetworkLayer.Comm.VNWPacket p = Requete as NetworkLayer.Comm.VNWPacket;
            try
            {
                using (ContexteFrontEnd c = new ContexteFrontEnd(Source))
                {
                    NoReturns r = RepGestionBase.Utilitaire.ServeurTraitements.Executer(c, p != null ? p.Command : Convert.ToString(Requete), p != null ? p.Args : "");
                    return new RepMessage(RepAnswerStatus.Succeed, r.ToXml());
                }
            }
            catch (RepGestionBase.Utilitaire.TraitementInconnuException e)
            {
                return new RepMessage(RepAnswerStatus.SyntaxError, e.Message);
            }
            catch (Exception e)
            {
                return new RepMessage(RepAnswerStatus.ActionAborted, e.Message);
            }
        }
    }
}
