using RepGestionBase;
using System;
using System.Collections.Generic;
using RepMetier;

namespace norteRo.Metier.Vente
{
    /// <summary>
    /// Un article de service (critmod) vendu avec un ticket de service : le titre et le texte que
    /// porte ce ticket (table ticketservice).
    /// </summary>
    public class MetierTicketService
    {
        public long No_Critmod;
        public string Titre = "";
        public string Texte = "";

        /// <summary>Les articles de service que la caisse connaît, lus une fois à l'ouverture de la vente.</summary>
        public class GestionVente
        {
            private readonly Dictionary<long, MetierTicketService> _Services = new Dictionary<long, MetierTicketService>();

            /// <summary>Lit les articles de service de la base du contexte.</summary>
            public void Load(ContexteMetier Contexte)
            {
                Dictionary<long, MetierTicketService> lus = new Dictionary<long, MetierTicketService>();
                Contexte.SQLDirectReader("SELECT no_critmod, titre, texte FROM ticketservice", delegate(RepGestionSQL.SQLReaderResult r)
                {
                    while (r.DataReader.Read())
                    {
                        MetierTicketService s = new MetierTicketService();
                        s.No_Critmod = Convert.ToInt64(r.DataReader.GetValue(0));
                        s.Titre = r.DataReader.IsDBNull(1) ? "" : r.DataReader.GetString(1);
                        s.Texte = r.DataReader.IsDBNull(2) ? "" : r.DataReader.GetString(2);
                        lus[s.No_Critmod] = s;
                    }
                });
                lock (_Services)
                {
                    _Services.Clear();
                    foreach (KeyValuePair<long, MetierTicketService> p in lus) _Services.Add(p.Key, p.Value);
                }
            }

            /// <summary>Vrai si l'article se vend avec un ticket de service.</summary>
            public bool IsService(long No_Critmod)
            {
                lock (_Services) return _Services.ContainsKey(No_Critmod);
            }

            /// <summary>Le service de l'article (null s'il n'en est pas un).</summary>
            public MetierTicketService GetMetierTicketService(long No_Critmod)
            {
                MetierTicketService s;
                lock (_Services) return _Services.TryGetValue(No_Critmod, out s) ? s : null;
            }
        }
    }
}
