/*
 * Writes one journal line per collection, a formatted header plus the Plage text, each time the
 * collection number changes; Finish flushes the last group.
 */
namespace solreVo
{
    public class PlagesParCollection : RepCommon.Utilitaires.PlagesText
    {
        RepGestionBase.Utilitaire.LogWriter _Journal;
        string lastCollection = "";
        string headerTxt = "";
        public PlagesParCollection(RepGestionBase.Utilitaire.LogWriter Journal, string HeaderTxt)
        {      
            _Journal = Journal;
            headerTxt = HeaderTxt;
        }

        public void AddCode(string NoCollection, long Code)
        {
            // Codes must arrive grouped by collection; a collection that returns after another one
            // gets a second line.
            if (NoCollection != lastCollection)
            {
                // Plage is empty on the first call, so nothing is logged.
                if (Plage != "") _Journal.Add(LoadResources.LoadPack.StringFormat(headerTxt, lastCollection) + Plage);
                lastCollection = NoCollection;
                Clear();
            }

            base.AddCode(Code);
        }
        public void Finish()
        {
            if (Plage != "") _Journal.Add(LoadResources.LoadPack.StringFormat(headerTxt, lastCollection) + Plage);
        }
    }
}
