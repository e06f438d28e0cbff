using System;
using System.Collections.Generic;
using System.IO;
using TemplateObjet.API;

namespace norroZo.IMail
{
  /// <summary>
  /// Permet de construire des pièces jointes
  /// </summary>
  public class UMessageAttachment
  {
    public string Name
    {
      set
      {
        // Characters that are not allowed in file names become '_', so a full path given as a name
        // loses its separators, e.g. "C:\a\b.pdf" becomes "C__a_b.pdf".
        _Name = FormatString.Replace(value, Path.GetInvalidFileNameChars(), '_');
        return;
      }
      get { return _Name; }
    }
    public string ContentType
    {
      set { this._ContentType=value; return; }
      get { return _ContentType; }
    }
    public string DataFilename
    {
      set { _DataFilename=value; return; }
      get { return _DataFilename; }
    }
    public long Size
    {
      get
      {
        // -1 means not yet measured; the file is opened once and its length is cached, so later
        // changes to the file are not seen.
        if (_Size < 0)
        {
          using (Stream stream = File.Open(DataFilename, FileMode.Open, FileAccess.Read))
          {
            _Size=stream.Length;
          }
        }
        return _Size;
      }
    }
    public bool DeleteAfterSent
    {
      get { return _DeleteAfterSent; }
    }
    public bool AutoName
    {
      get { return _AutoName; }
    }

    string _Name = "";
    string _ContentType = "";
    string _DataFilename = "";
    bool _DeleteAfterSent = false;
    bool _AutoName = false;
    long _Size = -1;

    public UMessageAttachment() { }

    /// <summary>
    /// The cached size and AutoName are not copied: the clone starts with AutoName false and
    /// measures its size again.
    /// </summary>
    public UMessageAttachment Clone()
    {
      UMessageAttachment attachment = new UMessageAttachment()
      {
        _Name = this._Name,
        _ContentType = this._ContentType,
        _DataFilename = this._DataFilename,
        _DeleteAfterSent = this._DeleteAfterSent
      };

      return attachment;
    }

    /// <summary>
    /// Création d'une pièce jointe depuis un fichier sur le disque.
    /// </summary>
    /// <param name="filename">Chemin absolu du fichier</param>
    /// <param name="attachmentName">Nom de la pièce jointe</param>
    /// <param name="contentType">MIME type</param>
    /// <param name="deleteAfterSent">Supprimer le fichier d'origine après l'envoi du message.</param>
    /// <returns>La pièce jointe</returns>
    public static UMessageAttachment CreateFromFile(string filename, string attachmentName=null, string contentType=null, bool deleteAfterSent=false)
    {
      UMessageAttachment attachment = new UMessageAttachment();

      // With no name given, the file path becomes the name, sanitised by the Name setter.
      if( attachmentName == null || attachmentName == "" ) {
        attachment.Name = filename;
        attachment._AutoName = true;
      } else
        attachment.Name = attachmentName;

      attachment._ContentType = contentType;
      attachment._DeleteAfterSent = deleteAfterSent;

      // The type is guessed from the name after sanitising, so an explicit empty type counts as
      // missing.
      if (attachment._ContentType == null || attachment._ContentType == "")
        attachment._ContentType = attachment.AutodetectContentType();

      attachment._DataFilename = filename;
      return attachment;
    }

    public string AutodetectContentType()
    {
      // The Name getter never returns null because the field starts as "", but a null set through
      // the setter would fail in Replace before reaching here.
      if (this.Name == "" || Name == null) return "application/octet-stream";
      
      // Only the text after the last dot counts, lowercased, so "photo.JPG" gives image/jpeg;
      // names without a dot get the generic type.
      int lastindice = Name.LastIndexOf('.');
      if (lastindice >= 0)
      {
        string extension = Name.Substring(lastindice).ToLower();
        switch (extension)
        {
          case ".pdf": return "application/pdf";
          case ".zip": return "application/zip";
          case ".csv":
          case ".txt":
          case ".text":
            return "text/plain";
          case ".jpg":
          case ".jpeg":
            return "image/jpeg";
          default:
            return "application/octet-stream";
        }
      }
      
      return "application/octet-stream";
    }

    /// <summary>
    /// Création d'une pièce jointe depuis un flux de données.
    /// </summary>
    /// <param name="stream">Flux de données de la pièce jointe</param>
    /// <param name="attachmentName">Nom de la pièce jointe</param>
    /// <param name="contentType">MIME Type</param>
    /// <returns>La pièce jointe</returns>
    public static UMessageAttachment CreateFromStream(Stream stream, string attachmentName, string contentType = null)
    {
      // The stream is copied from its current position into a temporary file, which is marked for
      // deletion after sending, so the caller's stream is not needed afterwards.
      string tmpName = Path.GetTempFileName();
      using( Stream dest = File.OpenWrite(tmpName) )
      {
        stream.CopyTo(dest);
      }

      return CreateFromFile(tmpName, attachmentName, contentType, true);
    }
  }
}
