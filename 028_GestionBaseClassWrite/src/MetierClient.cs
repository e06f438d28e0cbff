using System;
using GestionBase.ClassWrite;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;

namespace RepMetier
{
    /// <summary>
    /// Un client (sa famille, son membre, son adresse et sa carte) lu ou créé, modifié puis écrit par le réplicateur.
    /// Écrit dans l'assemblage des classes de table qu'il emploie, sous l'espace de noms de ses appelants.
    /// </summary>
    public class MetierClient
    {
        private TFamilleClient _Famille;

        private MetierClient(TFamilleClient Famille)
        {
            _Famille = Famille;
        }

        /// <summary>
        /// Le client du membre donné (sa famille, ce membre et ses cartes).
        /// </summary>
        public static MetierClient LoadFromClient(ContexteReplicateur ctx, long No_Membre)
        {
            TFamilleClient famille = null;
            SQLDirectReader lecteur = new SQLDirectReader(ctx.Pool);
            lecteur.RawTraitement += delegate(SQLDirectReader Reader)
            {
                famille = TFamilleClient.CreateFamilleClientToMembre(No_Membre.ToString(), Reader);
            };
            lecteur.Execute(ctx.ProgressTraitment);
            if (famille == null || famille.Membres.Count == 0)
                throw new ArgumentException("Membre inconnu : " + No_Membre);
            return new MetierClient(famille);
        }

        /// <summary>
        /// Un client nouveau : une famille dont le membre est le chef, avec une carte.
        /// </summary>
        public static MetierClient CreateClient(ContexteReplicateur ctx)
        {
            return new MetierClient(TFamilleClient.CreateFamilleClient());
        }

        private TMembre Membre { get { return _Famille.Membres[0]; } }

        private TCarte Carte
        {
            get
            {
                if (Membre.Cartes.Count == 0) Membre.Cartes.Add(TCarte.CreateCarte());
                return Membre.Cartes[0];
            }
        }

        public void SetMembreNom(string Valeur) { Membre.Nom = Valeur; }
        public void SetMembrePrenom(string Valeur) { Membre.Prenom = Valeur; }
        public void SetMembreIdent(string Valeur) { Membre.Ident = Valeur; }
        public void SetMembreSexe(Sexe Valeur) { Membre.Sexe = Valeur; }
        public void SetMembreJJ1(short Valeur) { Membre.JJ1 = Valeur; }
        public void SetMembreMM1(short Valeur) { Membre.MM1 = Valeur; }
        public void SetMembreAA1(short Valeur) { Membre.AA1 = Valeur; }

        public void SetAdressesAdresse1(string Valeur) { _Famille.Adresses.Adresse1 = Valeur; }
        public void SetAdressesAdresse2(string Valeur) { _Famille.Adresses.Adresse2 = Valeur; }
        public void SetAdressesCodePostal(string Valeur) { _Famille.Adresses.Code_Postal = Valeur; }
        public void SetAdressesVille(string Valeur) { _Famille.Adresses.Ville = Valeur; }
        public void SetAdressesNoPays(long Valeur) { _Famille.Adresses.No_Pays = Valeur.ToString(); }

        public void SetFamilleClientNoMagasin(long Valeur) { _Famille.No_Magasin = Valeur.ToString(); }
        public void SetFamilleClientDateCreate(DateTime Valeur) { _Famille.Date_Create = Valeur; }

        /// <summary>
        /// Les points de la carte du membre.
        /// </summary>
        public void SetNPoint(int Point)
        {
            TCarte carte = Carte;
            if (carte._C_N_Point != Point)
            {
                carte._C_N_Point = Point;
                carte._Modifier = true;
            }
        }

        /// <summary>
        /// Le code barre de la carte du membre (son premier code).
        /// </summary>
        public void SetCodeBarre(string Code)
        {
            TCarte carte = Carte;
            if (carte.CodeCartes.Count == 0) carte.CodeCartes.Add(new TCodeCarte());
            carte.CodeCartes[0].Code.Code = Code;
        }

        /// <summary>
        /// Écrit ce qui a changé ; avec Reload, relit ensuite le client écrit.
        /// </summary>
        public void Sauvegarde(ContexteReplicateur ctx, bool Reload)
        {
            RepGestionBase.Replication.Instructions ins = _Famille.InstructionWrite();
            if (ins.Count == 0) return;
            RepGestionBase.Replication.NoReturns nos = ctx.SendToReplicateur(ins);
            if (Reload)
            {
                string no = Membre.No_Interne;
                if (no == "") no = nos.ReturnNo_Interne("membre");
                _Famille = LoadFromClient(ctx, Convert.ToInt64(no))._Famille;
            }
        }
    }
}
