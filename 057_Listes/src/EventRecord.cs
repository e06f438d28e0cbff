using System;

namespace Listes
{
    /// <summary>
    /// Ce que reçoivent les abonnés aux actions faites par la fenêtre de saisie d'une liste :
    /// CtrlModif est la fenêtre de saisie ouverte (nulle tant qu'aucune ne l'est).
    /// </summary>
    public class EventRecord : EventArgs
    {
        public IBrowseRecordFormTemplate CtrlModif = null;
    }
}
