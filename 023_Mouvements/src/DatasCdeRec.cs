using System.Collections.Generic;
using System.Linq;
using LienSGBDM;
using norteRo.Metier.Mouvement;

namespace Mouvements
{
    /// <summary>
    /// Les données d'une commande fournisseur (Cde) ou d'un bon de réception ou de correction : ses
    /// entêtes par magasin dans MetierEntrer, et les choix de l'entête pour la saisie des prix.
    /// </summary>
    internal partial class DatasCdeRec : DatasContainer
    {
        /// <summary>Les magasins qui doivent rester dans le bon (ceux qui ont des mouvements).</summary>
        public long[] ListeMagasinsMinimum = new long[0];
        /// <summary>La monnaie de chaque magasin choisi.</summary>
        public Dictionary<long, long?> MagMonnaies = new Dictionary<long, long?>();
        /// <summary>Le PA se calcule par le coefficient (sinon il se saisit).</summary>
        public bool ActiveCoefPA = true;
        /// <summary>Le PV se calcule sur le coefficient net (sinon brut).</summary>
        public bool CoefNet = true;
        /// <summary>Les valeurs du calcul de coefficient (CalCulCoef) et leur repère.</summary>
        public decimal[] Values;
        public int TagValeurs;
        /// <summary>Le modèle gardé comme modèle de saisie.</summary>
        public MetierModele SauvegardeModele;

        /// <summary>Un bon neuf du genre Type (MetierEntrer : ses entêtes, null pour un bon vide).</summary>
        public DatasCdeRec(ContexteFrontEnd Contexte, MetierMvt.TypeRealMvt Type, MetierEntrer MetierEntrer)
        {
            _TypeEntete = Type;
            _MetierEntrer = MetierEntrer ?? new MetierEntrer(Type == MetierMvt.TypeRealMvt.Cde);
        }

        /// <summary>Les données d'entêtes de réception déjà lus.</summary>
        public DatasCdeRec(MetierEntrer MetierEntrer)
        {
            _TypeEntete = MetierEntrer.IsCommande ? MetierMvt.TypeRealMvt.Cde : MetierMvt.TypeRealMvt.Reception;
            _MetierEntrer = MetierEntrer;
        }

        /// <summary>Les magasins du bon : les magasins minimum et ceux de ses entêtes.</summary>
        public long[] ListeMagasins
        {
            get { return ListeMagasinsMinimum.Concat(_MetierEntrer.Magasins()).Distinct().OrderBy(n => n).ToArray(); }
        }

        /// <summary>
        /// Lit l'entête No (Multi : tous les entêtes de son numéro multiple) d'une commande (Type Cde)
        /// ou d'un bon de réception.
        /// </summary>
        public void LoadDataEntete(ContexteFrontEnd Contexte, MetierMvt.TypeRealMvt Type, long No, bool Multi, bool ModifFull)
        {
            _TypeEntete = Type;
            bool commande = Type == MetierMvt.TypeRealMvt.Cde;
            if (_MetierEntrer == null || _MetierEntrer.IsCommande != commande) _MetierEntrer = new MetierEntrer(commande);
            _MetierEntrer.Reload(Contexte, No, Multi);
            _MetierEntrer.ModifFull = ModifFull;
        }

        public static DatasCdeRec LoadEntete(ContexteFrontEnd Contexte, MetierMvt.TypeRealMvt Type, long No, bool Multi, bool ModifFull)
        {
            DatasCdeRec d = new DatasCdeRec(Contexte, Type, null);
            d.LoadDataEntete(Contexte, Type, No, Multi, ModifFull);
            return d;
        }
    }
}
