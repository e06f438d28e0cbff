/*
 * Client family record that owns its members and its addresses and turns changes into replication
 * instructions. Factories build a blank family or read one by family number or by a member's
 * number. ToClient, ToMembre and ToChef move members or change the chief, returning instructions
 * rather than writing directly.
 */
using System;
using System.Collections.Generic;
using GestionBase.ClassWrite.StuctureTable;
using System.Runtime.Serialization.Formatters.Binary;
using RepGestionSQL;
using Microsoft.Win32;
using RepGestionBase.Replication;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Classe FamilleClient
    /// </summary>
    public sealed class TFamilleClient : AFamilleClient
    {
        internal TMembres _Membres = new TMembres();
        /// <summary>
        /// Espace mémoire des membres
        /// </summary>
        public TMembres Membres { get { return _Membres; } }

        public TFamilleClient() : base() { }
        /// <summary>
        /// Créer une famille client vierge
        /// </summary>
        public static TFamilleClient CreateFamilleClient()
        {
            // The blank family gets one member, made chief, so it starts with a head.
            TFamilleClient FC = new TFamilleClient();
            FC.Membres.Add(TMembre.CreateMembre());
            FC.Membres[0].Chef = true;
            return FC;
        }
        /// <summary>
        /// Lire les informations d'une famille client par son numero
        /// </summary>
        /// <param name="No_FamilleClient">Numero à lire</param>
        /// <param name="Source">La source</param>
        public static TFamilleClient CreateFamilleClient(string No_FamilleClient, SQLDirectReader Source)
        {
            TFamilleClient FC = new TFamilleClient();
            FC.Traitment = Source;
            FC.Read("familleclient.no_familleclient = '" + (No_FamilleClient ?? "").Replace("'", "''") + "'");
            return FC;
        }
        /// <summary>
        /// Lire les informations d'une famille client par son numero de membre
        /// </summary>
        /// <param name="No_Membre">Numero à lire</param>
        /// <param name="Source">La source</param>
        public static TFamilleClient CreateFamilleClientToMembre(string No_Membre, SQLDirectReader Source)
        {
            TFamilleClient FC = new TFamilleClient();
            // The member list's condition is set before Read so that the members loaded with the
            // family are filtered to this member number; the family itself is found through a
            // subquery on that member's family number.
            FC._Membres.Conditions = string.Format("membre.no_membre = '{0}'", (No_Membre ?? "").Replace("'", "''"));
            FC.Traitment = Source;
            FC.Read(string.Format("familleclient.no_familleclient IN (SELECT cm.no_familleclient FROM membre AS cm WHERE cm.no_membre = '{0}')", (No_Membre ?? "").Replace("'", "''")));
            return FC;
        }
        /// <summary>
        /// Passe un membre d'une famille à individuelle
        /// </summary>
        public RepGestionBase.Replication.Instructions ToClient(string No_Membre)
        {
            // The family, address and address internal numbers are blanked. Both the
            // initial-number list and the member list are emptied, and only the chosen member is
            // re-added as chief with no family number, so the written family holds that member
            // alone.
            _I_No_FamilleClient = "";
            _C_No_Adresses = "";
            _Adresses._I_No_Adresses = "";
            TMembre TMN = _Membres.RetClassWrite(No_Membre);
            TMN.Chef = true;
            TMN.No_FamilleClient = "";
            _Membres._ListeNoInitial.Clear();
            _Membres.Clear();
            _Membres.Add(TMN);
            return InstructionWrite();
        }
        /// <summary>
        /// Passe un membre de cette famille dans une autre famille
        /// </summary>
        public RepGestionBase.Replication.Instructions ToMembre(string No_Membre, TFamilleClient NewFamilleClient)
        {
            Instructions Inss = new Instructions();
            // When the target already has this family's number, nothing moves and an empty set is
            // returned; otherwise the member also leaves the initial-number list, and only the
            // target family's write instructions are collected.
            if (NewFamilleClient.No_FamilleClient != _I_No_FamilleClient)
            {
                TMembre TM = Membres.RetClassWrite(No_Membre);
                TM.Chef = false;
                TM.No_FamilleClient = NewFamilleClient.No_FamilleClient;
                _Membres.Remove(TM);
                _Membres._ListeNoInitial.Remove(TM);
                NewFamilleClient.Membres.Add(TM);
                Inss.Add(NewFamilleClient.InstructionWrite());
            }
            return Inss;
        }
        /// <summary>
        /// Désigne un membre comme chef de sa famille
        /// </summary>
        public static RepGestionBase.Replication.Instructions ToChef(string No_Membre, string No_FamilleClient)
        {
            // Order matters: every member of the family is first reset to non-chief, with Erreur
            // set to false, and then the chosen member is set to chief; reversed, the first update
            // would clear the new chief.
            Instructions Inss = new Instructions();
            Inss.Add(new InstructionUpdateWithCondition("membre", new Field[] { new Field("chef", "false") }, "no_familleclient = '{0}'", new Field("no_familleclient", No_FamilleClient)) { Erreur = false });
            Inss.Add(new InstructionUpdate("membre", new Field("chef", "true"), No_Membre));
            return Inss;
        }

        public override Instructions InstructionWrite()
        {
            // Address instructions come first; when there are none, the family's own instructions
            // are returned alone, otherwise they are added under the first address instruction.
            Instructions Inss = _Adresses.InstructionWrite();
            if (Inss.Count == 0)
            {
                Inss = base.InstructionWrite();
            }
            else
            {
                Inss[0].Instructions.Add(base.InstructionWrite());
            }

            return Inss;
        }

        public TAdresses ChangeAdresses(TAdresses Adresses)
        {
            TAdresses Old = this.Adresses;
            // The swap needs a different internal number and a member number that is set and not
            // the %nil% marker. Example: old A, new B owned by M gives No_Adresses B, A takes M, B
            // gets %nil%, and A is returned; passing B again returns it unchanged.
            if (Old.No_Interne != Adresses.No_Interne && 
                Adresses.No_Membre != null && 
                Adresses.No_Membre != "" && 
                Adresses.No_Membre != "%nil%")
            {
                this.No_Adresses = Adresses.No_Interne;
                _Adresses = Adresses;
                Old.No_Membre = Adresses.No_Membre;
                Adresses.No_Membre = "%nil%";
            }
            else return Adresses;
            return Old;
        }
    }
}
