using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CronDesigner.LocalControls;
using obraVel;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet;
using VegaControl;

namespace Pririfen
{
    /// <summary>
    /// Réglages de l'importation des clients Pririfen (CronArgsPririfenClient) : le serveur FTP ou le dossier
    /// des fichiers client&lt;code&gt;, et le code de chaque magasin dans ces noms de fichiers.
    /// </summary>
    public class ArgsPririfenClient : VUserControl, ICronConfControl
    {
        private CronArgsPririfenClient _CronArgsPririfenClient = null;
        private readonly VPanel vPanel1 = new VPanel();
        private readonly FTPConfigurator ftpConfigurator1 = new FTPConfigurator();
        private readonly GrilleMagasins grilleMagasins = new GrilleMagasins(false);

        public ArgsPririfenClient()
        {
            vPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            vPanel1.Location = new Point(10, 13);
            vPanel1.Size = new Size(685, 671);
            ftpConfigurator1.Location = new Point(3, 3);
            grilleMagasins.Location = new Point(3, 160);
            grilleMagasins.Size = new Size(500, 300);
            vPanel1.Controls.Add(ftpConfigurator1);
            vPanel1.Controls.Add(grilleMagasins);
            Controls.Add(vPanel1);
            Name = "ArgsPririfenClient";
            Size = new Size(707, 700);
        }

        /// <summary>Un XML illisible ou vide donne les réglages par défaut.</summary>
        public void LoadFromString(string XML)
        {
            _CronArgsPririfenClient = SerializableXml<CronArgsPririfenClient>.LoadFromXML(XML);
            if (_CronArgsPririfenClient == null)
                _CronArgsPririfenClient = new CronArgsPririfenClient();
            ftpConfigurator1.URL = _CronArgsPririfenClient.URL;
            grilleMagasins.Charger(new List<string>(), _CronArgsPririfenClient.MappingMagasin);
        }

        public void PostData(string NoProfil)
        {
        }

        /// <summary>L'adresse et les codes des magasins ; l'adresse et le sujet du message restent tels que lus.</summary>
        public string SaveToString()
        {
            grilleMagasins.EndEdit();
            _CronArgsPririfenClient.URL = ftpConfigurator1.URL;
            _CronArgsPririfenClient.MappingMagasin = grilleMagasins.Mapping();
            return _CronArgsPririfenClient.ToXml();
        }
    }
}
