using RepCommon;
using RepMetier;
using RepGestionBase;

namespace norroZo.IMail
{
  //internal = visible uniquement depuis cette DLL (pas depuis Grapi par exemple)
  //ajouter le mot-clef 'public' si vous souhaitez le rendre accessible
  internal class Ref_IMessage : TRefTable
  {
    /// <summary>
    /// Table de référence des messages IMAP
    /// </summary>
    public Ref_IMessage() : base("imessage") {

      // The attachment and profile-link tables are attached before the access rules, so a message
      // always comes with its profile association.
      EvConstruction += delegate(object sender, EventArgsConstruction e) {
        //Le message est toujours associé à un profil (serveur de mails)
        new TClassTables(e.Parent, new Ref_PieceJointeMessage());
        new TClassTables(e.Parent, new Ref_IMessageProfil());

        e.Parent.Comportement.ForceAll(TypeRW.Systeme);
        // Write access is granted only to these columns; every other column stays system-only.
        e.Parent.Comportement.Force( TypeRW.Write, "no_imessage", "dateposted", "fromname", "subject", 
                                     "message", "toname", "havepj", "priority");
      };

      // Champs order is dateposted, fromname, subject, message, toname, havepj, priority; seven
      // values are expected.
      EvAddNewClassTable += delegate(object sender, EventArgsAddNewClassTable e) {
        e.ClassTable["dateposted"] = e.Champs[0];
        e.ClassTable["fromname"] = e.Champs[1];
        e.ClassTable["subject"] = e.Champs[2];
        e.ClassTable["message"] = e.Champs[3];
        e.ClassTable["toname"] = e.Champs[4];
        e.ClassTable["havepj"] = e.Champs[5];
        e.ClassTable["priority"] = e.Champs[6];
      };

    }
  }
}
