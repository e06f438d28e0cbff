/*
 * Writes timestamped information, warning and error lines through UTF-8 into a gzip-compressed
 * temporary file, and counts lines and errors even when no file is kept. Callers add entries, then
 * call GetLogFile, which closes the writer and returns the path. That call must come last, because
 * later Add calls would write to a closed stream.
 */
using System;
using System.Text;

namespace sydaZo.PrestaShop {
  public class PrestaShopLog {
    private string _LogFileName = null;
    private System.IO.StreamWriter _OutStream = null;
    private object _VLog = null;
    private int _Errors = 0;
    private int _Lines = 0;

    public int NbErrors { get { return _Errors; } }
    /// <summary>
    /// True when no file was created, even if entries were counted.
    /// </summary>
    public bool Empty { get { return (_OutStream == null || (_Lines == 0 && _Errors == 0)); } }

    /// <summary>
    /// When disabled, no file is created and the Add methods only update the counters.
    /// </summary>
    public PrestaShopLog(bool disabled = false, object vlog = null) {
      if (vlog != null) _VLog = vlog;
      if (!disabled) { 
        _LogFileName = System.IO.Path.GetTempFileName();
        _OutStream = new System.IO.StreamWriter(
          new System.IO.Compression.GZipStream(
            System.IO.File.Create(_LogFileName),
            System.IO.Compression.CompressionMode.Compress),
          Encoding.UTF8);
      }
    }

    /// <summary>
    /// Warnings count as information lines, not errors.
    /// </summary>
    public void AddWarn(string warnMsg) { AddInfo("Attention : " + warnMsg); }

    public void AddError(string errMsg, Exception ex = null) {
      _Errors++;
      if (_OutStream != null) {
        _OutStream.Write("*** Erreur *** ");
        if (ex != null) {
          _OutStream.WriteLine(errMsg);
          _OutStream.WriteLine("---");
          _OutStream.WriteLine(ex.Message);
          _OutStream.WriteLine("***");
        } else _OutStream.WriteLine(errMsg);
        // Walks the InnerException chain to the first DbException, which may be ex itself, and
        // writes its message as extra detail.
        var dbEx = ex;
        while (dbEx != null && !(dbEx is System.Data.Common.DbException))
          dbEx = dbEx.InnerException;
        if (dbEx != null) {
          _OutStream.WriteLine("Erreur comp. : ");
          _OutStream.WriteLine(dbEx.Message);
          _OutStream.WriteLine("***");
          _OutStream.WriteLine();
        }
      }
    }

    public void AddInfo(string infoMsg) {
      _Lines++;
      if (_OutStream != null) {
        // The stamp is UTC hour, minute and second only, with no date.
        _OutStream.Write(DateTime.UtcNow.ToString("HH:mm:ss"));
        _OutStream.Write(" - ");
        _OutStream.WriteLine(infoMsg);
      }
    }

    public string GetLogFile() {
      if (_OutStream == null) return null;
      // Closing flushes the gzip trailer, so the file is only complete after this call; it returns
      // null when disabled.
      _OutStream.Close(); return _LogFileName;
    }
  }
}
