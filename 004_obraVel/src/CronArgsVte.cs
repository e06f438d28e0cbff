/*
 * Holds a group of settings as public fields, each starting empty, false or newly constructed, and
 * derives from a generic base type that is parameterized with this class itself.
 */
using static obraVel.CronArgsPririfen;
using NetworkLayer.Utilitaires;
using System.Collections.Generic;
using System.Xml.Serialization;
using TemplateObjet;
namespace obraVel
{
	public class CronArgsVte : SerializableXml<CronArgsVte>
	{
		public VNWURL URL = new VNWURL();
		public string EmailAddress = "";
		/// <summary>
		/// Starts as an empty list rather than null, so entries can be added without a null check.
		/// </summary>
		public List<MapMagasin> MappingMagasin = new List<MapMagasin>();
		public bool ModifVte = false;
		public string No_Vendeur = "";
		public bool SansModifStock = false;
		public string No_Sous_Famille = "";
		public bool ForceMAJ = false;
		public bool Suppression = false;
		public bool Archive = false;
		public string CheminArchive = "";
	}
}
