using System;
using RepCommon;
using RepMetier;
using RepGestionBase;

namespace norroZo.IMail
{
  //internal = visible uniquement depuis cette DLL (pas depuis Grapi par exemple)
  //ajouter le mot-clef 'public' si vous souhaitez le rendre accessible
  internal class Ref_PieceJointe : TRefTable
  {
    /// <summary>
    /// Table de référence des pièces jointes
    /// </summary>
    public Ref_PieceJointe() : this( TypeRW.Write ) { }
    //Note : une surcharge de constructeur existe
    //  utilisé notamment pour le mode 'RO' (Read Only)

    public Ref_PieceJointe(TypeRW TypeRW) : base("piece_jointe", TypeRW){
      // Every column first falls back to system-only access, so only the fields named below become
      // readable or writable for this instance.
      EvConstruction += delegate(object sender, EventArgsConstruction e) {
        e.Parent.Comportement.ForceAll(TypeRW.Systeme);
        // The field list depends on the mode passed to the constructor; any mode other than Write
        // or Read throws here, at construction.
        if (this.TypeRW == TypeRW.Write) {
          //gestion des pièces jointes
          e.Parent.Comportement.Force(TypeRW.Write, "no_piece_jointe", "type", "size", "md5", "total_block");
        } else if (this.TypeRW == TypeRW.Read) {
          e.Parent.Comportement.Force(TypeRW.Read, "no_piece_jointe", "type", "size", "md5", "total_block");
        } else {
          throw new System.NotImplementedException("Type d'accès non pris en charge !");
        }

        //internet (client)
        DocumentInternetClient.DocumentInternetHelperAttachment.ComportementHandler(e.Parent.Comportement);
        // Applied after the client helper, so nb_block ends up read-only whatever that helper set
        // for it.
        e.Parent.Comportement.Force(TypeRW.Read, "nb_block"); 
       };

      // Champs is positional: name, type, size, md5, total_block, so callers must pass at least
      // five values in this order.
      EvAddNewClassTable += delegate(object sender, EventArgsAddNewClassTable e) {
        e.ClassTable["nom"] = e.Champs[0];
        e.ClassTable["type"] = e.Champs[1];
        e.ClassTable["size"] = e.Champs[2];
        e.ClassTable["md5"] = e.Champs[3];
        e.ClassTable["total_block"] = e.Champs[4];
      };
    }
  }
}
