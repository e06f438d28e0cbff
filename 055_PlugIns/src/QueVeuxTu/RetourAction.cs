namespace norteRo.QueVeuxTu
{
    /// <summary>Un code d'action (solde, promotion, facteur, règlement automatique ...).</summary>
    public class RetourAction : RetourRecherche
    {
        public TAction Action = TAction.Indeterminer;

        public RetourAction()
        {
            TypeInformation = TypeInformation.Action_;
        }
    }
}
