/*
 * Holds the settings for the Pririfen scheduled tasks and registers those tasks with the plugin
 * host. Both argument classes carry a connection URL, email settings and store mappings, and the
 * client one reuses the nested MapMagasin type. PlugInfos exposes three cron entries that share
 * one menu path and one right.
 */
using System.Collections.Generic;
using IOLicence;
using System.Xml.Serialization;
using TemplateObjet;
using NetworkLayer.Utilitaires;
using PlugIns;
using LoadResources;

namespace obraVel
{
  public class CronArgsPririfen : SerializableXml<CronArgsPririfen>
  {
    public VNWURL URL = new VNWURL();
    public bool ExportArticle = false;
    public bool ExportMagasin = false;
    public bool ExportVente = false;
    public string No_Fournisseur = "";
    public int NbJours = 10;
    public string Date = "<TODAY>";
    public List<string> ListeMagasin = new List<string>();
    public List<MapMagasin> MappingMagasin = new List<MapMagasin>();
    public string EmailAddress = "";
    public string EmailSubject = "";


    /// <summary>
    /// Pairs a store number with a mapping key. The client import trims the key and matches it
    /// against the start of file names, after the text "client".
    /// </summary>
    public class MapMagasin
    {
      public string No_Magasin = "";
      public string Mapping = "";
    }
  }

  public class CronArgsPririfenClient : SerializableXml<CronArgsPririfenClient>
  {
    public VNWURL URL = new VNWURL();
    public string EmailAddress = "";
    public string EmailSubject = "";
    /// <summary>
    /// Reuses the export's nested MapMagasin type, so mapping entries have the same shape in both
    /// configurations.
    /// </summary>
    public List<CronArgsPririfen.MapMagasin> MappingMagasin = new List<CronArgsPririfen.MapMagasin>();  
  }

  public class PlugInfos : Plugin
  {
    protected override string GetName()
    {
      return "ralrifen-Pririfen";
    }
    protected override string GetSpecificsNeed()
    {
      return "Pririfen";
    }

    protected override PluginEntry[] GetEntries()
    {
      // The third entry, TacheVte, receives an empty string where the other two receive an
      // argument name.
      return new PluginEntry[] {
        new PluginCronTache(LoadPack.Translate("Pririfen exportation"), typeof(TachePririfen), "Pririfen.ArgsPririfen"   , LoadPack.Translate(@"Import - Export/Pririfen"), CSTRights.GestionNF525_Admin_Auditeur),
        new PluginCronTache(LoadPack.Translate("Pririfen importation client"), typeof(TachePririfenClient), "Pririfen.ArgsPririfenClient"   , LoadPack.Translate(@"Import - Export/Pririfen"), CSTRights.GestionNF525_Admin_Auditeur),
        new PluginCronTache(LoadPack.Translate("Pririfen importation ventes"), typeof(TacheVte), "", LoadPack.Translate(@"Import - Export/Pririfen"), CSTRights.GestionNF525_Admin_Auditeur)
      };
    }
  }
}
