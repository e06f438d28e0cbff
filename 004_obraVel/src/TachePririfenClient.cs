/*
 * Imports customer files into the customer base. Run first rebuilds the mapping dictionary from
 * the configuration. It then fills a freshly recreated temp folder, either from FTP or from a
 * local folder, taking only files whose names match a mapping. Next it decompresses the folder and
 * reads every file there line by line, skipping a header. Each line finds an existing member by
 * card code or creates a new one, sets its fields, and saves it. Any exception stops the whole
 * run, sets OutArgs.IsError, and reports the last line read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using LoadResources;
using RepClient;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using RepMetier;
using TemplateObjet;
using TemplateObjet.API;
using NetworkLayer;
using NetworkLayer.Utilitaires;
using ralrifen_Referencier.EDI;
using ralrifen_Referencier.Common;
using norroZo.Utilitaire;
using PlugIns;
using IOLicence;
using System.Xml.Serialization;
using torbeZo;
using ralrifen_Referencier.Utilitaire;
using obraVel;

namespace obraVel
{
  public class TachePririfenClient : CronTacheWithArgs<CronArgsPririfenClient>
  {
    /// <summary>
    /// Keyed by trimmed Mapping and rebuilt at the start of every Run.
    /// </summary>
    private Dictionary<string, CronArgsPririfen.MapMagasin> _DicMapp = new Dictionary<string, CronArgsPririfen.MapMagasin>();

    protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
    {
      OutArgs.IsError = false;
      string data="";
      try
      {
        // Add throws on a duplicate key and the empty catch swallows it. When two entries share a
        // trimmed key, the first one is kept.
        _DicMapp.Clear(); foreach (CronArgsPririfen.MapMagasin M in _Configuration.MappingMagasin) { try { _DicMapp.Add(M.Mapping.Trim(), M); } catch { } }
        Dictionary<string, string> fichiers = new Dictionary<string, string>();
        // One folder per licence name under the current directory. It is deleted and recreated so
        // that files from an earlier run are not imported again.
        string tempPath = Environment.CurrentDirectory + @"\TempImport-" + ctx.Daemon.Licence.Name;
        DirectoryInfo dirTemp = null;
        if (Directory.Exists(tempPath))
        {
          dirTemp = new DirectoryInfo(tempPath);
          IOPlus.DeleteDossier(tempPath);
        }
        dirTemp = Directory.CreateDirectory(tempPath);

        // An empty Host means URL.Path is read as a local folder instead of an FTP location.
        if (_Configuration.URL.Host != "")
        {
          FtpClient fc = new FtpClient(ctx.Daemon.Config.Proxy);
          fc.URL = _Configuration.URL;
          fc.Login(ctx.ProgressTraitment);
          try
          {
            foreach (string f in fc.GetFileList(ctx.ProgressTraitment))
            {
              if (!fichiers.ContainsKey(f) && _ControleMapp(f))
              {
                fichiers.Add(f, "");
                fc.Download(ctx.ProgressTraitment, f, tempPath + "\\" + f);
              }
            }
          } finally { fc.Close(); }
        }
        else
        {
          // Forward slashes become backslashes and any trailing separator is dropped, so file
          // paths can be joined with "\\". This rewrites the configuration object in memory.
          _Configuration.URL.Path = _Configuration.URL.Path.Replace('/', '\\').TrimEnd('\\');
          DirectoryInfo di = new DirectoryInfo(_Configuration.URL.Path);
          foreach (FileInfo f in di.GetFiles())
          {
            if (!fichiers.ContainsKey(f.Name) && _ControleMapp(f.Name)) {
              fichiers.Add(f.Name, "");
              f.CopyTo(tempPath + "\\" + f.Name, true);
            }
          }
        }
        Extracteur.DecompressionLocal(tempPath, fichiers, null);
        

        // The list is rebuilt from the folder after extraction, so every non-directory file left
        // there is imported, not only the names matched earlier.
        fichiers.Clear();
        foreach (FileSystemInfo f in dirTemp.GetFileSystemInfos())
        {
          if ((f.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
            fichiers.Add(f.Name, "");
        }

        // Column descriptions are fetched once so ALaBonneTaille can cut each value to its column
        // size.
        InfoTable TMembre = ctx.Pool.BaseSchema.ReturnObject("membre");
        InfoTable TAdresses = ctx.Pool.BaseSchema.ReturnObject("adresses");
        DescriptionChamp DMembreNom = TMembre.Champs.ReturnObject("nom");
        DescriptionChamp DMembrePrenom = TMembre.Champs.ReturnObject("prenom");
        DescriptionChamp DMembreIdent = TMembre.Champs.ReturnObject("ident");
        DescriptionChamp DAdressesAdress1 = TAdresses.Champs.ReturnObject("adresse1");
        DescriptionChamp DAdressesAdress2 = TAdresses.Champs.ReturnObject("adresse2");
        DescriptionChamp DAdressescodePostal = TAdresses.Champs.ReturnObject("code_postal");
        DescriptionChamp DAdressesville = TAdresses.Champs.ReturnObject("ville");

        foreach (string s in fichiers.Keys)
        {
          ctx.Logs.NF525.Audit140_ImportationDonnees(LoadPack.StringFormat("Importation des clients Pririfen du fichier : {0}", s), null);
          StreamReader l_sr = new StreamReader(tempPath + "\\" + s);
          try
          {
            // The first line is treated as a header; an empty file yields no customers.
            if (!l_sr.EndOfStream)
              l_sr.ReadLine();
            while (!l_sr.EndOfStream)
            {
              data = l_sr.ReadLine();
              // Columns used: 1 card code, 2 ident/civility, 3 nom, 4 prenom, 5 birth date, 6 to 9
              // address, 13 points. A short line throws an index error and aborts the run.
              List<string> sp = LecteurFile.AvSplit(data, TSeparateur.pvrg);
              // Leading zeros are removed, so " 000123 " becomes "123". Both the lookup and the
              // new card code use this value.
              sp[1] = sp[1].Trim().TrimStart('0');
              // Single quotes are doubled so the code can sit inside the SQL string literal.
              string findEnseigne = string.Format("SELECT m.no_membre FROM membre AS m LEFT JOIN carte AS c ON(c.no_membre = m.no_membre) LEFT JOIN codecarte AS cc ON(cc.no_carte = c.no_carte) LEFT JOIN code AS co ON(co.no_code = cc.no_code) WHERE co.code = '{0}' AND {1}", sp[1].Replace("'", "''"), ConditionCode.RetourWhereClient("co"));
              long? membre = (long?)ctx.SQLReader(findEnseigne);
              MetierClient client = null;
              if (membre.HasValue)
              {
                client = MetierClient.LoadFromClient(ctx, membre.Value);
              }
              else
              {
                client = MetierClient.CreateClient(ctx);
              }

              client.SetMembreNom(this.ALaBonneTaille(sp[3], DMembreNom));
              client.SetMembrePrenom(this.ALaBonneTaille(sp[4], DMembrePrenom));
              client.SetMembreIdent(this.ALaBonneTaille(sp[2], DMembreIdent));
              // The raw, untrimmed value is compared case-sensitively, so "Mme" falls to Inconnu.
              switch (sp[2])
              {
                case "mme":
                case "mell":
                  client.SetMembreSexe(Sexe.Femme);
                  break;
                case "mr":
                case "m.":
                  client.SetMembreSexe(Sexe.Homme);
                  break;
                default:
                  client.SetMembreSexe(Sexe.Inconnu);
                  break;
              }
              // An unparsable date is swallowed and the birth date fields are left as they were.
              try
              {
                DateTime d = FormatDate.GetDate(sp[5]);
                // Two-digit years are moved into the 1900s. For year 85 the shift is -85 + 85 +
                // 1900 = 1900, giving 1985; year 12 gives 1912.
                if (d.Year < 1900)
                  d = d.AddYears(-d.Year + d.Year % 100 + 1900);
                client.SetMembreJJ1((short)d.Day);
                client.SetMembreMM1((short)d.Month);
                // A year of exactly 1900 is stored as 0.
                if (d.Year <= 1900)
                  client.SetMembreAA1((short)0);
                else
                  client.SetMembreAA1((short)d.Year);
              }
              catch
              {
              }
              client.SetAdressesAdresse1(this.ALaBonneTaille(sp[6], DAdressesAdress1));
              client.SetAdressesAdresse2(this.ALaBonneTaille(sp[7], DAdressesAdress2));
              client.SetAdressesCodePostal(this.ALaBonneTaille(sp[8], DAdressescodePostal));
              client.SetAdressesVille(this.ALaBonneTaille(sp[9], DAdressesville));

              // Commas become dots and an en-GB culture is used for the points parse.
              IFormatProvider culture1 = new CultureInfo("en-GB", true);
              client.SetNPoint(System.Convert.ToInt32(sp[13].Replace(',', '.'), culture1));
              // Store, creation date, card code and country are set only for new customers;
              // existing ones keep theirs.
              if (!membre.HasValue)
              {
                // The store is the one whose mapping matches the file name; when none matches, the
                // first mapping entry is used.
                bool magasinTrouve = false;
                foreach (KeyValuePair<string, CronArgsPririfen.MapMagasin> KM in _DicMapp)
                {
                  // Only the first 11 lowercased characters are compared. For example,
                  // "CLIENT12345_x.csv" gives "client12345", which matches key "12345". The key
                  // itself is not lowercased.
                  if (s.Substring(0, Math.Min(11, s.Length)).ToLower() == "client" + KM.Key)
                  {
                    client.SetFamilleClientNoMagasin(Convert.ToInt64(KM.Value.No_Magasin));
                    magasinTrouve = true;
                    break;
                  }
                }
                if (!magasinTrouve)
                {
                  foreach (CronArgsPririfen.MapMagasin M in _DicMapp.Values)
                  {
                    client.SetFamilleClientNoMagasin(Convert.ToInt64(M.No_Magasin));
                    break;
                  }
                }
                client.SetFamilleClientDateCreate(DateTime.Now);
                client.SetCodeBarre(sp[1]);
                client.SetAdressesNoPays(Convert.ToInt64(ctx.UserParams.Comportement.PaysDefaut));
              }
              client.Sauvegarde(ctx, false);
            }
          }
          finally
          {
            l_sr.Close();
          }
        }
      }
      catch (Exception e)
      {
        OutArgs.IsError = true;
        // Appending data identifies the line being processed when the failure happened.
        OutArgs.Message = e.ToString() + "\n" + data;
      }
    }

    /// <summary>
    /// Applies the same file-name prefix test as the store lookup, but against the configuration
    /// list. It decides which files are downloaded or copied.
    /// </summary>
    private bool _ControleMapp(string fichier)
    {
      bool bRetour = false;
      foreach (CronArgsPririfen.MapMagasin M in _Configuration.MappingMagasin)
      {
        if (fichier.Substring(0, Math.Min(11, fichier.Length)).ToLower() == "client" + M.Mapping.Trim())
        {
          bRetour = true;
          break;
        }
      }
      return bRetour;
    }

    /// <summary>
    /// Cuts the value to the column's Taille. With Taille 5, "Dupontel" becomes "Dupon"; shorter
    /// values pass unchanged.
    /// </summary>
    protected string ALaBonneTaille(string Donnne, DescriptionChamp DChamp)
    {
      return Donnne.Substring(0, Math.Min(Convert.ToInt32(DChamp.Taille), Donnne.Length));
    }
  }
}
