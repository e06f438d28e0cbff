using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IOLicence;
using LoadResources;
using RepGestionBase.Utilitaire.MessageLog;
using RepGestionSQL;
using TemplateObjet;

namespace AvForm
{
    /// <summary>
    /// Demande d'autorisation : un utilisateur et son mot de passe. Elle est accordée (OK) si le
    /// profil de cet utilisateur (table profil, hors quarantaine) a ce mot de passe et le droit
    /// que demande MsgLogin ; MsgLogin prend alors son nom et son profil.
    /// </summary>
    public class FormPW : VForm
    {
        private readonly MsgLogin _MsgLogin;
        private readonly TextBox _Utilisateur;
        private readonly TextBox _MotDePasse;
        private readonly Button _Ok;
        private readonly Button _Annuler;

        /// <summary>Données rendues aux procédures de validation et d'annulation.</summary>
        public object[] ContextDatas;
        /// <summary>Appelée par l'appelant quand l'autorisation est accordée.</summary>
        public TemplateDelegateP<object> ProcedureDeValidation;
        /// <summary>Appelée par l'appelant quand l'autorisation est refusée.</summary>
        public TemplateDelegateP<object> ProcedureCancel;

        /// <summary>Les connexions où lire les profils (par défaut celles du Settings.xml).</summary>
        public ISqlConnectionsPool Pool { get; set; }

        public FormPW(MsgLogin MsgLogin)
        {
            _MsgLogin = MsgLogin;
            Text = LoadPack.Translate("Autorisation");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 130);
            Label droit = new Label { Location = new Point(10, 8), Size = new Size(280, 18) };
            droit.Text = MsgLogin == null || MsgLogin.CSTRights == null ? "" : MsgLogin.CSTRights.ToString();
            Label lu = new Label { Text = LoadPack.Translate("&Utilisateur"), Location = new Point(10, 34), Size = new Size(100, 18) };
            _Utilisateur = new TextBox { Location = new Point(115, 31), Size = new Size(175, 20) };
            Label lp = new Label { Text = LoadPack.Translate("&Mot de passe"), Location = new Point(10, 62), Size = new Size(100, 18) };
            _MotDePasse = new TextBox { Location = new Point(115, 59), Size = new Size(175, 20), UseSystemPasswordChar = true };
            _Ok = new Button { Text = LoadPack.Translate("&OK"), Location = new Point(134, 96), Size = new Size(75, 24) };
            _Annuler = new Button { Text = LoadPack.Translate("&Annuler"), Location = new Point(215, 96), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
            _Annuler.Click += delegate { Close(); };
            _Ok.Click += delegate { Valider(); };
            Controls.AddRange(new Control[] { droit, lu, _Utilisateur, lp, _MotDePasse, _Ok, _Annuler });
            AcceptButton = _Ok;
            CancelButton = _Annuler;
            FocusControl = _Utilisateur;
        }

        /// <summary>Le message d'autorisation (droit demandé, utilisateur qui l'accorde).</summary>
        public MsgLogin MsgLogin
        {
            get { return _MsgLogin; }
        }

        /// <summary>Saisit l'utilisateur et le mot de passe (comme au clavier).</summary>
        public void Saisir(string Utilisateur, string MotDePasse)
        {
            _Utilisateur.Text = Utilisateur;
            _MotDePasse.Text = MotDePasse;
        }

        /// <summary>
        /// Vérifie l'utilisateur, son mot de passe et son droit ; accordée, la fenêtre se ferme
        /// avec OK, sinon une bulle dit pourquoi et elle reste ouverte.
        /// </summary>
        public bool Valider()
        {
            string noProfil, rights;
            if (!LireProfil(_Utilisateur.Text.Trim(), _MotDePasse.Text, out noProfil, out rights))
            {
                new VCtrlHotSpot(_MotDePasse, LoadPack.Translate("Utilisateur ou mot de passe incorrect"));
                return false;
            }
            if (_MsgLogin != null && !Rights.FromString(rights, false).ContainsAll(_MsgLogin.CSTRights))
            {
                new VCtrlHotSpot(_Utilisateur, LoadPack.Translate("Droit insuffisant"));
                return false;
            }
            if (_MsgLogin != null)
            {
                _MsgLogin.Nom = _Utilisateur.Text.Trim();
                _MsgLogin.No_Profil = noProfil;
                _MsgLogin.Date = DateTime.Now;
            }
            DialogResult = DialogResult.OK;
            if (Visible)
                Close();
            return true;
        }

        private bool LireProfil(string Utilisateur, string MotDePasse, out string NoProfil, out string Rights)
        {
            NoProfil = "";
            Rights = "";
            if (Utilisateur.Length == 0)
                return false;
            ISqlConnectionsPool pool = Pool ?? SqlConnectionsPool.Default;
            IDbConnection c = pool.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT no_profil, rights FROM profil WHERE quarantaine = 0 AND lower(utilisateur) = lower(@u) AND password = @p ORDER BY no_profil LIMIT 1";
                    IDbDataParameter u = cmd.CreateParameter();
                    u.ParameterName = "u";
                    u.Value = Utilisateur;
                    cmd.Parameters.Add(u);
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "p";
                    p.Value = MotDePasse ?? "";
                    cmd.Parameters.Add(p);
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        if (!r.Read())
                            return false;
                        NoProfil = Convert.ToString(r.GetValue(0));
                        Rights = r.IsDBNull(1) ? "" : Convert.ToString(r.GetValue(1));
                        return true;
                    }
                }
            }
            finally
            {
                pool.ReleaseConnection(c);
            }
        }
    }
}
